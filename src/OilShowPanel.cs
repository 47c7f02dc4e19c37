/*
 * Destroys the linked oil panel, doing nothing when it is unset.
 */
using UnityEngine;

public class OilShowPanel : MonoBehaviour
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
