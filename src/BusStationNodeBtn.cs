/*
 * Map marker for one station with three looks (selected, unselected and minimap-selected). Each
 * method activates exactly one of the three objects. Start begins unselected. stationNum is read
 * by BusStationMappingButton.initBtn as the station id.
 */
using UnityEngine;

[System.Serializable]
public class BusStationNodeBtn : MonoBehaviour
{

    public bool isSelect;
    public GameObject selectState;
    public GameObject noSelectState;
    public GameObject miniPointSelect;

    public int stationNum;

    // Use this for initialization
    void Start()
    {
        noSelectClick();
    }
    public void selectClick()
    {
        selectState.SetActive(true);
        noSelectState.SetActive(false);
        miniPointSelect.SetActive(false);
    }
    public void noSelectClick()
    {
        selectState.SetActive(false);
        noSelectState.SetActive(true);
        miniPointSelect.SetActive(false);
    }

    public void miniMapPointSelect()
    {
        selectState.SetActive(false);
        noSelectState.SetActive(false);
        miniPointSelect.SetActive(true);
    }

    public void setBusStationNum(int num)
    {
        stationNum = num;
    }
}
