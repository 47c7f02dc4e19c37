using DG.Tweening;
using UnityEngine;

public static class Loading
{
    // The loading screen's own scene is art and is not built: the scene loads on the next frame,
    // after the objects made this frame have started.
    public static void LoadScene(string scene, string loadingScene)
    {
        DOVirtual.DelayedCall(0, () => Application.LoadLevel(scene));
    }
}
