using DG.Tweening;
using UnityEngine;

public static class FadeEffect
{
    // The screen fade is art; the message marks the fade's middle, after time.
    public static void DoFade(float time, GameObject target, string message, float keepTime)
    {
        DOVirtual.DelayedCall(time, () =>
        {
            if (target != null)
            {
                target.SendMessage(message);
            }
        });
    }
}
