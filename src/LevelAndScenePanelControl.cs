/*
 * Shows or hides a panel through its UITween components when any are assigned, otherwise by
 * scaling the object to one or zero; isShow records the last call.
 */
using eeGames.Widget;
using UnityEngine;

public class LevelAndScenePanelControl : MonoBehaviour
{
    private static LevelAndScenePanelControl _instance;
    public UITween[] uitween;
    public bool isShow;

    /// <summary>
    /// Set in Start, so it stays null until that object's Start has run.
    /// </summary>
    public static LevelAndScenePanelControl instance
    {
        get
        {
            return _instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        _instance = this;
        isShow = false;
    }
    /// <summary>
    /// ContextMenu lets Show and Hide be run from the Inspector's component menu.
    /// </summary>
    [ContextMenu("Show")]
    public void Show()
    {
        isShow = true;
        if (uitween.Length>0)
        {
            for (int i = 0; i < uitween.Length; i++)
            {
                uitween[i].Show();
            }
            // When tweens are assigned, the scale is left as it is.
            return;
        }
        transform.localScale=Vector3.one;
    }
    [ContextMenu("Hide")]
    public void Hide()
    {
        isShow = false;
        if (uitween.Length>0)
        {
            for (int i = 0; i < uitween.Length; i++)
            {
                uitween[i].Hide();
            }
            return;
        }
        transform.localScale = Vector3.zero;
    }
}
