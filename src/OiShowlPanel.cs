using UnityEngine;

public class OiShowlPanel : MonoBehaviour
{
    public GameObject oilPanel;

    public void destroyOilShowPanel()
    {
        if (oilPanel != null)
        {
            Destroy(oilPanel);
        }
    }
}
