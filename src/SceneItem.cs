/*
 * Root of a loaded city scene. It registers itself as the manager's current scene, links its
 * traffic system to the game rule, and saves per-scene progress in PlayerPrefs. Mission indices
 * and the people count use keys of scene name plus suffix; the car pose uses prefix plus scene
 * name, e.g. carPosition_X plus "scene1".
 */
using UnityEngine;

public class SceneItem : MonoBehaviour
{
    public string sceneName = "scene1";
    public bool dontDestoy =true;
    string carPosition_X = "carPosition_X";
    string carPosition_Y = "carPosition_Y";
    string carPosition_Z = "carPosition_Z";
    string carAngle_X = "carAngle_X";
    string carAngle_Y = "carAngle_Y";
    string carAngle_Z = "carAngle_Z";

    void Awake()
    {
        // Becomes the manager's current scene as soon as it wakes; GetSingle creates the manager
        // if none exists.
        MultiSceneManage.GetSingle().nowScene = this;
    }

    void Start()
    {
        FillInfo();
        // Kept across level loads when dontDestoy is set.
        if (dontDestoy)
            DontDestroyOnLoad(gameObject);
    }

    public Transform directLight;

    public void hideDirectLight()
    {
        directLight.gameObject.SetActive(false);
    }

    public void showDirectLight()
    {
        directLight.gameObject.SetActive(true);
    }

    public void FillInfo()
    {
        // Acts only once a CarParkGameRule exists; otherwise nothing is linked.
        if (CarParkGameRule.single != null)
        {

            CarParkGameRule.single.trafficSystem = GetComponentInChildren<EasyTrafficSystem>();
            showDirectLight();
        }
    }

    public int nowMissionIndex
    {
        // 0 when nothing has been saved.
        get { return PlayerPrefs.GetInt(sceneName + "_NowMission", 0); }
        set { PlayerPrefs.SetInt(sceneName + "_NowMission",value);}
    }

    public int nextMissionIndex
    {
        get { return PlayerPrefs.GetInt(sceneName + "_NextMission", 0); }
        set { PlayerPrefs.SetInt(sceneName + "_NextMission", value); }
    }

    public int nowPeopleNumber
    {
        get { return PlayerPrefs.GetInt(sceneName + "_nowPeopleNumber", 0); }
        set { PlayerPrefs.SetInt(sceneName + "_nowPeopleNumber", value); }
    }

    /// <summary>
    /// Saves position and Euler angles as six floats.
    /// </summary>
    public void StoreCarPosition(Vector3 position, Vector3 angle)
    {
        PlayerPrefs.SetFloat(carPosition_X + sceneName, position.x);
        PlayerPrefs.SetFloat(carPosition_Y + sceneName, position.y);
        PlayerPrefs.SetFloat(carPosition_Z + sceneName, position.z);
        PlayerPrefs.SetFloat(carAngle_X + sceneName, angle.x);
        PlayerPrefs.SetFloat(carAngle_Y + sceneName, angle.y);
        PlayerPrefs.SetFloat(carAngle_Z + sceneName, angle.z);
    }

    /// <summary>
    /// Returns a zero vector when no pose has been saved, since GetFloat defaults to 0.
    /// </summary>
    public Vector3 oldCarPosition()
    {
        return new Vector3(PlayerPrefs.GetFloat(carPosition_X + sceneName), PlayerPrefs.GetFloat(carPosition_Y + sceneName),
            PlayerPrefs.GetFloat(carPosition_Z + sceneName));
    }

    public Vector3 oldCarAngle()
    {
        return new Vector3(PlayerPrefs.GetFloat(carAngle_X + sceneName), PlayerPrefs.GetFloat(carAngle_Y + sceneName),
            PlayerPrefs.GetFloat(carAngle_Z + sceneName));
    }

}
