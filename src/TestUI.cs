/*
 * Test driver for bus missions: it shows or hides a choose-mission button with a black backdrop
 * and calls mission steps on BusMissionManage. OnPlay, wired to the button, fills mission
 * newMissionID and calls NowMissionStartGetOn. Its callback calls nextMissionStartWaitGetOn and
 * NextMissionStartGetOff, whose own callback resets previousMission if set and shows the chooser
 * again. StartGame runs one second after Start and picks its path from nowMissionState.
 */
using UnityEngine.UI;
using UnityEngine;

public class TestUI : MonoBehaviour
{
    public Button newMissionButton;
    public int newMissionID = 0;
    public GameObject black;
    // Use this for initialization
    void Start ()
    {
        newMissionButton.onClick.AddListener(OnPlay);
        Invoke("StartGame", 1f);
    }

    public void StartGame()
    {
        // chooseMission is taken as the fresh-start case; any other state first finishes the next
        // mission's drop-off before the chooser returns.
        if (BusMissionManage.single.nowMissionState == BusMissionManage.MissionState.chooseMission)
        {
            ShowChooseMission();
            BusMissionManage.single.NowMissionStartWaitGetOn();
        }
        else
        {
            HideChooseMission();

            BusMissionManage.single.nextMissionStartWaitGetOn();
            BusMissionManage.single.NextMissionStartGetOff(delegate ()
            {
                ShowChooseMission();
                if (BusMissionManage.single.previousMission != null)
                {
                    BusMissionManage.single.previousMission.MissionReset();
                }

            },false);
        }
    }

    public void OnPlay()
    {
        // The chooser stays hidden during the whole chain, so it cannot be pressed again until the
        // final callback shows it.
        HideChooseMission();


        BusMissionManage.single.FillNextMission(newMissionID);
        BusMissionManage.single.NowMissionStartGetOn(delegate
        {
            BusMissionManage.single.nextMissionStartWaitGetOn();
            BusMissionManage.single.NextMissionStartGetOff(delegate
            {
                if(BusMissionManage.single.previousMission!=null)
                BusMissionManage.single.previousMission.MissionReset();
                ShowChooseMission();
             
            },false);

        },true);
    }

    public void ShowChooseMission()
    {
        newMissionButton.gameObject.SetActive(true);
        black.SetActive(true);
    }

    public void HideChooseMission()
    {
        newMissionButton.gameObject.SetActive(false);
        black.SetActive(false);
    }

    public void OnBack()
    {
        // OnBack passes SceneSelect_Test and Loading to Loading.LoadScene.
        Loading.LoadScene("SceneSelect_Test", "Loading");
    }
}
