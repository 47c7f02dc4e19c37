/*
 * Scales a UI object in from zero, or out to zero, over 0.3 s. SetUpdate(true) runs both tweens on
 * unscaled time, so they still play while the game's time scale is 0. The static helpers apply
 * Show or Hide to every UITween whose GameObject has the given name, inactive ones included.
 * isShow and isHide hold the last request; the hide tween's end checks isHide before deactivating.
 */
using DG.Tweening;
using UnityEngine;

public class UITween : MonoBehaviour
{
    const float Duration = 0.3f;

    public bool isShow;
    public bool isHide;

    public static void ShowTween(string name)
    {
        foreach (UITween tween in Resources.FindObjectsOfTypeAll<UITween>())
        {
            if (tween.gameObject.name == name)
            {
                tween.Show();
            }
        }
    }

    public static void HideTween(string name)
    {
        foreach (UITween tween in Resources.FindObjectsOfTypeAll<UITween>())
        {
            if (tween.gameObject.name == name)
            {
                tween.Hide();
            }
        }
    }

    public void Show()
    {
        isShow = true;
        isHide = false;
        gameObject.SetActive(true);
        // Every Show restarts from zero, so showing an object already on screen replays the
        // pop-in.
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, Duration).SetUpdate(true);
    }

    public void Hide()
    {
        isShow = false;
        isHide = true;
        transform.DOScale(Vector3.zero, Duration).SetUpdate(true).OnComplete(() =>
        {
            // A Show made while hiding keeps the object on.
            if (isHide)
            {
                gameObject.SetActive(false);
            }
        });
    }
}
