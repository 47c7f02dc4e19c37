/*
 * Runs the in-game interface of a bus driving level. It toggles the driving HUD and moves the
 * follow camera between the player's car and a world-space mission selection panel. It also chains
 * mission callbacks so that boarding, drop-off, the reward display, level rating and a return to
 * mission selection follow one another. Awake publishes the instance through the static _instance
 * field, Start schedules StartGame one second later, and StartGame either plays an opening camera
 * pan or goes straight to OnSkip. The isSkip flag is shared between OnSkip and the pan's delayed
 * callbacks, so the start setup is not repeated after a skip.
 */
using System;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using eeGames.Widget;
using HedgehogTeam.EasyTouch;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Yuzu;
using Object = UnityEngine.Object;
using Random = System.Random;
using Text = UnityEngine.UI.Text;

public class CarParkUICtrl : MonoBehaviour
{
    public CarParkGameRule gameRule;
    public MissionInfoUI missionInfoUI;

    public Text gameTimeText;
    public Text infoText;

    public GameObject pause;
    public GameObject win;
    public GameObject fail;


    public Text starBonue;

    public Text timeBonus;

    public Text goodsBonus;
    public Text totalBonus;

    public Text starInfo;
    public Text timeInfo;
    public Text goodInfo;

    public Text bestTime;

    public GameObject blackmask;
    public bool isShowFail;

    public GameObject[] ctrls;

    public TwoStateButton[] cameraButtons;

    public Button skipWalkingAnimationButton;

    /// <summary>
    /// Assigned in Awake, so it points at whichever CarParkUICtrl woke most recently.
    /// </summary>
    public static CarParkUICtrl _instance;

    /// <summary>
    /// Switched on and off as a group by ShowGameUI and HideGameUI, together with the car's control
    /// UI.
    /// </summary>
    public List<GameObject> gameUIControl = new List<GameObject>();

    public Text passenge;

    public Text cashAnimText;
    public GetRewardAnim cashAnim;

    public MapSelectUIControl missionUiControl;
    public Transform sceneSelectPanel;
    public WidgetManager widgetManager;
    public Blur blurEffect;

    public GameObject tip;
    public OilShowPanel oilShowObj;

    //Op--------
    public Transform opCamera;
    /// <summary>
    /// Distance the opening camera travels along X, relative to where it starts because OPCamera
    /// uses SetRelative; opTime is the tween's duration, and StartGame waits opTime + 1 seconds
    /// before continuing.
    /// </summary>
    public float opEnd;
    public float opTime;
    /// <summary>
    /// Set by OnSkip and checked by StartGame's delayed callbacks, so a skip during the pan
    /// prevents the post-pan setup from running a second time.
    /// </summary>
    public bool isSkip;


    /// <summary>
    /// Cleared by the first changeCameraToScenePanel call; the ad request is made on every call
    /// regardless.
    /// </summary>
    public bool isstart = true;
    public Ease ease = Ease.Flash;

    public ShowRewardInfoFill showReward;
    /// <summary>
    /// Holds only the time bonus passed to SetWinInfo, not the displayed total.
    /// </summary>
    public int nowGameGetMoney;
    public Text OverInfo;
    void Awake()
    {
        _instance = this;
    }



    /// <summary>
    /// Hides the mission UI after 0.3 s, destroys the black mask after 1 s, and starts the game
    /// after 1 s; Invoke finds StartGame by its string name, so renaming that method would silently
    /// stop the game from starting.
    /// </summary>
    void Start()
    {
        DOVirtual.DelayedCall(.3f, () => { missionUiControl.gameObject.SetActive(false); });

        Object.Destroy(blackmask, 1);
        FreashCtrl();
        Invoke("StartGame", 1);
    }

    /// <summary>
    /// Instantiates the "IngameTip" + num prefab only the first time for each num, using a
    /// PlayerPrefs flag that is set before the prefab is created; the instance is kept in tip so
    /// destroyTip can remove it later.
    /// </summary>
    public void showleve1Tip(int num)
    {
        if (PlayerPrefs.GetInt("FristTimeTip" + num, 0) == 0)
        {
            PlayerPrefs.SetInt("FristTimeTip" + num, 1);
            tip = Instantiate(Resources.Load("IngameTip" + num)) as GameObject;
        }
    }

    public void destroyTip()
    {
        if (tip != null)
        {
            Destroy(tip);
        }
    }

    /// <summary>
    /// Stops the car, hides the HUD and places the selection panel at the next mission's in-scene
    /// anchor, then points the follow camera at the panel through the "UiCamera" view.
    /// </summary>
    public void changeCameraToScenePanel()
    {
        if (isstart == false) CarParkGameRule.single.ShowAD();
        else
        {
            CarParkGameRule.single.ShowAD();
            isstart = false;
        }


        // If hasGetReward is stored as 1, this also stores isfirstmission as 1.
        if (PlayerPrefs.GetInt("hasGetReward") == 1)
        {
            PlayerPrefs.SetInt("isfirstmission", 1);
        }
        stopCar();
        HideGameUI();
        sceneSelectPanel.transform.gameObject.SetActive(true);
        // Reparenting followed by a zero local position and rotation puts the panel exactly on the
        // anchor; nextMission must carry a BusMissionItem component.
        sceneSelectPanel.transform.parent = BusMissionManage.single.nextMission.GetComponent<BusMissionItem>().inSceneUIPosition;
        sceneSelectPanel.transform.localPosition = Vector3.zero;
        sceneSelectPanel.transform.localRotation = Quaternion.Euler(Vector3.zero);

        gameRule.followCamera.target = sceneSelectPanel;
        gameRule.followCamera.ChangeCameraByName("UiCamera", true);
        GetComponent<GarageRedShow>().FreshState();
    }

    /// <summary>
    /// Reverses changeCameraToScenePanel: hides the panel and follows userCar using the first name
    /// in cameraList.
    /// </summary>
    public void changeCameraToCar()
    {
        sceneSelectPanel.transform.gameObject.SetActive(false);
        gameRule.followCamera.target = gameRule.userCar.transform;
        gameRule.followCamera.ChangeCameraByName(gameRule.cameraList[0], true);
    }

    /// <summary>
    /// Both the rigidbody velocity and the car's own speed field are zeroed, so the car does not
    /// keep moving while the UI camera is shown.
    /// </summary>
    public void stopCar()
    {
        CarParkGameRule.single.userCar.GetComponent<Rigidbody>().velocity = Vector3.zero;

        CarParkGameRule.single.userCar.speed = 0;
    }

    public void openMissionMapPanel()
    {
        destroyTip(); 
        HideGameUI();
        missionUiControl.gameObject.SetActive(true);
        missionUiControl.bgObj.SetActive(false);
        UITween.HideTween("next");
        blurEffect.enabled = true;
        // While the map is open, widgets managed by widgetManager are parented under the mission
        // UI; closeMissionMapPanel restores this transform as their parent.
        widgetManager.m_parent = missionUiControl.transform;
        missionUiControl.bgObj.SetActive(true);
        MapSelectCreater.single.openInitMissionPanel();
    }

    /// <summary>
    /// Reverses openMissionMapPanel; bgObj is switched off before the panel is hidden and back on
    /// afterwards, so it is active the next time the panel opens.
    /// </summary>
    public void closeMissionMapPanel()
    {
        missionUiControl.bgObj.SetActive(false);
        widgetManager.m_parent = transform;
        destroyTip();
        missionUiControl.gameObject.SetActive(false);
        missionUiControl.bgObj.SetActive(true);
        blurEffect.enabled = false;
    }

    public void showtip2()
    {
        if (PlayerPrefs.GetInt("Tip2show", 0) == 0)
        {
            PlayerPrefs.SetInt("Tip2show", 1);
            tip = Instantiate(Resources.Load("Tip2")) as GameObject;
        }
    }

    /// <summary>
    /// Runs when the player leaves for the next station. It clears the mini-map point, fills the
    /// next mission from currentMissionNum and returns the camera to the car. The nested callbacks
    /// then show the HUD, wait for boarding at the next stop, and on drop-off reset the previous
    /// mission, hide the HUD, show the reward, ask for a rating and finally return to mission
    /// selection.
    /// </summary>
    public void goNextSationEvent()
    {
        closeMissionMapPanel();

        destroyTip();
        MapSelectCreater.single.refreshMiniMapPoint(false);
        BusMissionManage.single.FillNextMission(MapSelectCreater.single.currentMissionNum);
        Debug.Log("isReady to change camera");
        changeCameraToCar();

        BusMissionManage.single.NowMissionStartGetOn(() =>
        {
            Debug.Log("isReadytoShowUI");

            ShowGameUI();
            BusMissionManage.single.nextMissionStartWaitGetOn();

            BusMissionManage.single.NextMissionStartGetOff(() =>     //车门关闭的时候.所有东西消失
            {
                if (BusMissionManage.single.previousMission != null)
                {
                    BusMissionManage.single.previousMission.MissionReset();
                }

                HideGameUI();
                showReward.ShowInfo(() =>
                {
                    showLevelRate(ShowChooseMission);
                });
            }, false);

        },true); //车门打开的时候. ：显示新场景.加载新场景的物体.显示游戏UI
    }

    [ContextMenu("OPCamera")]
    public void OPCamera()
    {
        // Tweens opCamera by opEnd along X over opTime, using the configured ease (Flash by
        // default).
        opCamera.DOMoveX(opEnd, opTime).SetRelative().SetEase(ease);
    }

    [ContextMenu("Skip")]
    public void OnSkip()
    {
        isSkip = true;
        if(BusMissionManage.single.nowMissionState ==BusMissionManage.MissionState.chooseMission)
        {
            opCamera.gameObject.SetActive(false);
            openMissionMapPanel();
            MapSelectCreater.single.initMapPosition();
            showleve1Tip(2);
             BusMissionManage.single.NowMissionStartWaitGetOn();
            CarParkGameRule.single.userCar.KillOrStartEngine();
        }
        else
        {
            opCamera.gameObject.SetActive(false);
            HideChooseMission();
            ShowGameUI();
            CarParkGameRule.single.userCar.KillOrStartEngine();
            BusMissionManage.single.nextMissionStartWaitGetOn();

            MapSelectCreater.single.refreshMiniMapPoint(true);
            BusMissionManage.single.NextMissionStartGetOff(() =>     //车门关闭的时候.所有东西消失
            {
                showReward.ShowInfo(() =>
                {
                    showLevelRate(ShowChooseMission);
                });
                
                if (BusMissionManage.single.previousMission != null)
                {
                    BusMissionManage.single.previousMission.MissionReset();
                }
            }, false);
            
        }
    }


    /// <summary>
    /// The opening pan plays only when the saved scene is "scene3"; any other scene goes straight
    /// to OnSkip. In the choose-mission state, the camera first moves to the selection panel and
    /// the mission map opens after the pan. Otherwise the pan leads back to the car and into the
    /// drive-and-drop-off loop.
    /// </summary>
    public void StartGame()
    {
        if (Main.Sington().GetUserData().nowScene=="scene3")  ///我也不知道为什么，不加这个 会报一个空指针
        {
           
            Debug.Log("has op camera");
            if (BusMissionManage.single.nowMissionState ==BusMissionManage.MissionState.chooseMission)
            {
                changeCameraToScenePanel();
                OPCamera();
                DOVirtual.DelayedCall(opTime+1, () =>
                {
                    if (!isSkip)
                    {
                        opCamera.gameObject.SetActive(false);
                        openMissionMapPanel();
                        MapSelectCreater.single.initMapPosition();
                        showleve1Tip(2);
                        BusMissionManage.single.NowMissionStartWaitGetOn();
                        CarParkGameRule.single.userCar.KillOrStartEngine();
                    }
                });
            }
            else
            {
                OPCamera();
                DOVirtual.DelayedCall(opTime + 1, () =>
                {
                    if (!isSkip)
                    {
                        opCamera.gameObject.SetActive(false);
                        HideChooseMission();
                        ShowGameUI();
                        CarParkGameRule.single.userCar.KillOrStartEngine();
                        BusMissionManage.single.nextMissionStartWaitGetOn();

                        MapSelectCreater.single.refreshMiniMapPoint(true);
                        BusMissionManage.single.NextMissionStartGetOff(() =>     //车门关闭的时候.所有东西消失
                        {
                            showReward.ShowInfo(() =>
                            {
                                showLevelRate(ShowChooseMission);
                            });
                            if (BusMissionManage.single.previousMission != null)
                            {
                                BusMissionManage.single.previousMission.MissionReset();
                            }
                        }, false);
                    }
                });
            }
        }
        else
        {
            OnSkip();

        }



    }

    /// <summary>
    /// Reports the next level number to the rating handler: if PlayedLevelCount returns 4, it
    /// passes "5", along with the callback to run afterwards.
    /// </summary>
    public void showLevelRate(UnityEngine.Events.UnityAction callback)
    {
        RatemeLevelHandler.GetInstance().CompleteLevel((RatemeLevelHandler.PlayedLevelCount() + 1).ToString(), callback);
    }

    public void ShowChooseMission()
    {
        changeCameraToScenePanel();
    }

    public void HideChooseMission()
    {
        missionUiControl.gameObject.SetActive(false);
        changeCameraToCar();
    }

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }

    /// <summary>
    /// Posts FreashCtrl before hiding the panel, and delays deactivation by 0.5 s so the hide tween
    /// can play.
    /// </summary>
    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        DOVirtual.DelayedCall(0.5f, () => { pause.SetActive(false); });
    }

    /// <summary>
    /// isShowFail is never reset in this class, so after the fail panel has been shown once,
    /// further calls have no effect.
    /// </summary>
    public void OpenFail()
    {
        if (!isShowFail)
        {
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }

    /// <summary>
    /// Broadcasts "FreashCtrl" through NotificationCenter with this controller as the sender;
    /// anything listening for that name reacts to it.
    /// </summary>
    public void FreashCtrl()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashCtrl");
    }

    public void OpenWin()
    {
        Debug.Log(">>>>>>>>>OpenWin");
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    /// <summary>
    /// Fractions are truncated: 125.7 gives minutes 2 and seconds 5, so "02:05"; the minutes grow
    /// past two digits, so 6000 gives "100:00".
    /// </summary>
    public string GetTimeString(float mtime)
    {
        var minutes = (int) (mtime/60);
        var seconds = (int) (mtime - minutes*60);
        return minutes.ToString("00")+ ":" + seconds.ToString("00");
    }

    /// <summary>
    /// The total is the sum of three bonuses, e.g. 3 + 50 + 20 = 73. Each info string must contain
    /// a comma: the part before it goes on the main label and the part after it on the first Text
    /// under that label's first child. A string without a comma throws IndexOutOfRangeException.
    /// </summary>
    public void SetWinInfo(int starB,int timeB,string starsinfoB,string timeinfoB,int Personbonus)
    {
        nowGameGetMoney = timeB;
        starBonue.text = starB.ToString();
        timeBonus.text = timeB.ToString();
        totalBonus.text = (starB + timeB + Personbonus).ToString();

        var starinfo = starsinfoB.Split(',');
        starInfo.text = starinfo[0];
        starInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = starinfo[1];


        timeInfo.text = timeinfoB;
        var timeinfo = timeinfoB.Split(',');
        timeInfo.text = timeinfo[0];
        timeInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = timeinfo[1];
    }


    /// <summary>
    /// goodInfo_ follows the same comma rule as the info strings in SetWinInfo.
    /// </summary>
    public void SetGoodInfo(int goodNumber_, string goodInfo_)
    {
        goodsBonus.text = goodNumber_.ToString();
        var goodinfo = goodInfo_.Split(',');
        goodInfo.text = goodinfo[0];
        goodInfo.transform.GetChild(0).GetComponentInChildren<Text>().text = goodinfo[1];

    }

    void Update()
    {
        FreashTime();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info; 
        OverInfo.text = info;
        UITween.ShowTween("ShowInfo");
    }

    public void ShowMissionInfo(string info,bool issuccess)
    {
        missionInfoUI.ShowInfo(info,issuccess);
    }

    /// <summary>
    /// Formats gameRule.time the same way as GetTimeString, every frame; the passenger text is
    /// updated only while busRoadInfo exists.
    /// </summary>
    private void FreashTime()
    {
        var minutes = (int)  (gameRule.time / 60);
        var seconds = (int) (gameRule.time - minutes*60);
        gameTimeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        if (CarParkGameRule.single.busRoadInfo != null)
        {
            passenge.text = CarParkGameRule.single.busRoadInfo.PeopleInfoStr;
        }
    }

    public void ShowGameUI()
    {
        print("showgameui***************");
        // The control UI is found through the CarMachineCtrl on userCar here, while HideGameUI
        // reaches it through CarParkGameRule.single.carControl.
        CarParkGameRule.single.userCar.GetComponent<CarMachineCtrl>().carControlUi.gameObject.SetActive(true);
        for (var i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(true);
        }
    }

    public void HideGameUI()
    {
        print("hidegameui***************");
        // Hiding the HUD also removes the oil display panel.
        oilShowObj.destroyOilShowPanel();
        CarParkGameRule.single.carControl.carControlUi.gameObject.SetActive(false);
        for (var i = 0; i < gameUIControl.Count; i++)
        {
            gameUIControl[i].SetActive(false);
        }
    }

    /// <summary>
    /// The "+reward" text appears immediately, while the money is added and the "Buy" sound plays
    /// after cashAnim.animTime seconds.
    /// </summary>
    public void ShowReward(int reward)
    {
        cashAnimText.text = "+" + reward;
        cashAnim.PlayAnim();
        DOVirtual.DelayedCall(cashAnim.animTime, () =>
        {
            Main.Sington().GetUserData().money += reward;
            MasterAudio.PlaySound("Buy");
        });//等点动画播完后再。writedata：
    }



}
