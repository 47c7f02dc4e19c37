/*
 * Shows a text for a given number of seconds through one static instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeModHit : MonoBehaviour
{
    static FreeModHit single;
    public Text hitText;

    void Awake()
    {
        single = this;
    }

    public static void ShowHit(string text, float time)
    {
        single.hitText.text = text;
        single.hitText.gameObject.SetActive(true);
        // Cancelling first restarts the timer, so only the latest call's hide time applies.
        single.CancelInvoke("HideHit");
        single.Invoke("HideHit", time);
    }

    void HideHit()
    {
        hitText.gameObject.SetActive(false);
    }
}
