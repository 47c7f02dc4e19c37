/*
 * Shows a message on its Text, green for success, red otherwise, activating itself first.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoUI : MonoBehaviour
{
    public Text infoText;

    public void ShowInfo(string info, bool issuccess)
    {
        gameObject.SetActive(true);
        infoText.text = info;
        infoText.color = issuccess ? Color.green : Color.red;
    }
}
