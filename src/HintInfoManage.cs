/*
 * Runs a black screen transition with DOTween. It fades in over half a second and runs the
 * caller's work while the screen is black. It then fades out over half a second, removes the panel
 * and calls the end callback.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace LPHintInfo
{
    public static class HintInfoManage
    {
        const float FadeTime = 0.5f;

        // Fades a full-screen black panel in, calls onBlack, fades it out, calls onEnd.
        public static void PlayBlackEffect(Action onBlack, Action onEnd)
        {
            GameObject black = new GameObject("BlackEffect");
            black.AddComponent<Image>().color = Color.black;
            CanvasGroup group = black.AddComponent<CanvasGroup>();
            group.alpha = 0;
            // SetUpdate(true) runs on unscaled time, so the fade also plays while the time scale
            // is 0.
            group.DOFade(1, FadeTime).SetUpdate(true).OnComplete(() =>
            {
                onBlack();
                group.DOFade(0, FadeTime).SetUpdate(true).OnComplete(() =>
                {
                    // The panel is destroyed before onEnd runs.
                    UnityEngine.Object.Destroy(black);
                    onEnd();
                });
            });
        }
    }
}
