using UnityEngine;

public class CarParkGameRule : MonoBehaviour
{
    public static CarParkGameRule single;

    public CarParkUICtrl uiCtrl;
    public SmoothFollow followCamera;
    public CarMachineCtrl userCar;
    public CarMachineCtrl carControl;
    public IngameMission ingameMission;
    public BusRoadInfo busRoadInfo;
    public EasyTrafficSystem trafficSystem;
    public float time;
    public bool CarControl = true;
    bool isTiming = true;

    // Names of camera views; [0] is the car view.
    public string[] cameraList
    {
        get { return GetComponent<CameraSpcData>().list; }
    }

    void Awake()
    {
        single = this;
    }

    void Start()
    {
        // The bus goes back where the last arrival on this map left it; nothing saved reads the origin.
        SceneItem scene = MultiSceneManage.GetSingle().nowScene;
        userCar.transform.position = scene.oldCarPosition();
        userCar.transform.eulerAngles = scene.oldCarAngle();
        scene.FillInfo();
    }

    void Update()
    {
        if (isTiming)
        {
            time += Time.deltaTime;
        }
    }

    public void StopTime()
    {
        isTiming = false;
    }

    public void StartTime()
    {
        isTiming = true;
    }

    public void ResetTime()
    {
        time = 0;
    }

    public void ShowAD()
    {
        SDKManager.Instance().ShowInterstitial();
    }
}
