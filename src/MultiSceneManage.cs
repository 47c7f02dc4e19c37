/*
 * Singleton, created on first use and kept across loads, that owns the current SceneItem.
 * LoadScene reuses the loaded scene when its name matches; otherwise it destroys it and loads the
 * named scene additively. CheckDestroyScene does only the destroy step and reports whether it
 * happened. The loaded scene's SceneItem also registers itself through the nowScene setter in its
 * Awake.
 */
using GameDataEditor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiSceneManage : MonoBehaviour
{

    public List<GDESceneDataData> sceneDataDatas;


    static MultiSceneManage single;

    public static string nowSceneName = "scene1";

    SceneItem now_Scene;
    /// <summary>
    /// Falls back to searching the scene when no SceneItem has been assigned.
    /// </summary>
    public SceneItem nowScene
    {
        get
        {
            if (now_Scene == null)
            {
                now_Scene = FindObjectOfType<SceneItem>();
            }
            return now_Scene;
        }
        set { now_Scene = value; }
    }

    void Start()
    {

    }

    public void LoadScene(string _sceneName = "scene1")
    {
        // Reading nowScene first fills now_Scene, which the next lines use.
        if (nowScene != null)
        {
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                LoadOneScene(_sceneName);
            }
            else
            {
                // Same scene: only refreshes its links to the game rule.
                now_Scene.FillInfo();
            }
            return;
        }
        LoadOneScene(_sceneName);
    }

    public bool CheckDestroyScene(string _sceneName = "scene1")
    {
        // Assignment inside the condition: now_Scene is refreshed from a search, and the body runs
        // only if one exists.
        if (now_Scene = FindObjectOfType<SceneItem>())
        {
            if (now_Scene.sceneName != _sceneName)
            {
                Destroy(now_Scene.gameObject);
                return true;
            }
            return false;
        }
        return false;
    }

    void LoadOneScene(string _sceneName = "scene1")
    {
        nowSceneName = _sceneName;
        Application.LoadLevelAdditive(_sceneName);
        now_Scene = FindObjectOfType<SceneItem>();
    }

    /// <summary>
    /// The first call creates a GameObject kept across loads, adds the manager to it, and loads the
    /// scene data and current scene name from Main.
    /// </summary>
    public static MultiSceneManage GetSingle()
    {
        if (single == null)
        {
            GameObject manager = new GameObject();
            manager.name = "MultiSceneManage";
            DontDestroyOnLoad(manager);
            single = manager.AddComponent<MultiSceneManage>();
            single.sceneDataDatas = Main.Sington().GetAnyData<GDESceneDataData>("SceneData");
            nowSceneName = Main.Sington().GetUserData().nowScene;
            return single;
        }
        return single;   
    }

    public IEnumerator DestroyObj(Transform _target)
    {
        List<GameObject> childen = new List<GameObject>();
        yield return new WaitForFixedUpdate();
        for (int i = 0; i < _target.childCount; i++)
        {
            childen.Add(_target.GetChild(i).gameObject);
        }
    }
}
