/*
 * Map-select screen. It shows the chosen scene name and keeps the user's selected scene in user
 * data. On play it loads that scene's content, then moves to the "ingame 3" level through a
 * loading screen.
 */
using UnityEngine;
using BaseData;
using DG.Tweening;
using UnityEngine.UI;

public class MapSelect_Test : MonoBehaviour
{
    public Text nowMap;
    // Use this for initialization
    void Start()
    {
        nowMap.text = Main.Sington().GetUserData().nowScene;
        MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
    }

    /// <summary>
    /// Only records the choice; nothing loads until OnPlay.
    /// </summary>
    public void ChoosedScene(string _scene= "scene1")
    {
        Main.Sington().GetUserData().nowScene = _scene;
        nowMap.text = _scene;
    }

    public void CheckDestroyScene()
    {
        MultiSceneManage.GetSingle().CheckDestroyScene(Main.Sington().GetUserData().nowScene);
    }

    public void OnPlay()
    {
        // When a different scene's SceneItem was just destroyed, it waits 0.1 s. Unity destroys
        // objects at the end of the frame, so LoadScene would otherwise still find the old one.
        if (MultiSceneManage.GetSingle().CheckDestroyScene(Main.Sington().GetUserData().nowScene))
        {
            DOVirtual.DelayedCall(0.1f, () =>
            {
                MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
                Loading.LoadScene("ingame 3", "Loading");
            });
        }
        else
        {
            MultiSceneManage.GetSingle().LoadScene(Main.Sington().GetUserData().nowScene);
            Loading.LoadScene("ingame 3", "Loading");
        }
    }
}
