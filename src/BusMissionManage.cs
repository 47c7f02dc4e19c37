/*
 * Singleton that tracks the bus route's previous, current and next mission IDs and maps them to
 * the BusMissionItem children under it. Start loads the IDs from the current SceneItem's saved
 * indices. FillNextMission and FreshNowMission move them forward, and FreshNextMission and
 * FreshNowMission write them back, so progress survives restarts. BusMissionItem calls back into
 * it during boarding and drop-off, and the Now/Next wrapper methods pass calls on to the matching
 * item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BusMissionManage : MonoBehaviour
{
    public enum MissionState
    {
        chooseMission,
        inMission
    }

    public static BusMissionManage single;

    /// <summary>
    /// Per-scene multiplier, saved under the scene name plus "passengeMulti", default 1.
    /// </summary>
    public int passengeMulti
    {
        get { return PlayerPrefs.GetInt(Main.Sington().GetUserData().nowScene + "passengeMulti", 1); }
        set { PlayerPrefs.SetInt(Main.Sington().GetUserData().nowScene + "passengeMulti", value); }
    }

    /// <summary>
    /// Worked out from the saved people count: above 0 means passengers are aboard.
    /// </summary>
    public MissionState nowMissionState
    {
        get
        {
            if (MultiSceneManage.GetSingle().nowScene.nowPeopleNumber > 0)
            {
                return MissionState.inMission;
            }
            else
            {
                return MissionState.chooseMission;
            }
        }
    }

    private List<MissionItem> mission_Items = new List<MissionItem>();

    /// <summary>
    /// Built on first read from the active children that carry a BusMissionItem. If none are found,
    /// the list stays empty and the search repeats on every read.
    /// </summary>
    public List<MissionItem> missionItems
    {
        get
        {
            if (mission_Items.Count == 0)
            {
                MissionItem[] missionChildren = GetComponentsInChildren<MissionItem>();
                for (int i = 0; i < missionChildren.Length; i++)
                {
                    if (missionChildren[i].GetComponent<BusMissionItem>() != null)
                    {
                        mission_Items.Add(missionChildren[i]);
                    }
                }

                for (int i = 0; i < mission_Items.Count; i++)
                {
                    // ID is the sibling index minus one, e.g. the child at sibling index 3 gets ID
                    // 2.
                    mission_Items[i].ID = mission_Items[i].transform.GetSiblingIndex() - 1;

                }

                return mission_Items;
            }

            return mission_Items;
        }
    }

    /// <summary>
    /// A negative previousMissionID means there is no previous stop yet; it returns null without
    /// logging. An unknown ID logs an error and also returns null.
    /// </summary>
    public MissionItem previousMission
    {
        get
        {
            if (previousMissionID < 0)
            {
                return null;
            }
            for (int i = 0; i < missionItems.Count; i++)
            {
                if (missionItems[i].ID == previousMissionID)
                {
                    return missionItems[i];
                }
            }
            Debug.LogError("Don't have MissionID:" + previousMissionID);
            return null;
        } 
    }

    public MissionItem nowMission
    {
        get
        {
            for (int i = 0; i < missionItems.Count; i++)
            {
                if (missionItems[i].ID == nowMissionID)
                {
                    return missionItems[i];
                }
            }
            Debug.LogError("Don't have MissionID:" + nowMissionID);
            return null;
        }
    }

    public MissionItem nextMission
    {
        get
        {
            for (int i = 0; i < missionItems.Count; i++)
            {
                if (missionItems[i].ID == nextMissionID)
                {
                    return missionItems[i];
                }
            }
            Debug.LogError("Don't have MissionID:" + nextMissionID);
            return null;
        }
    }

    public int previousMissionID = -1;
    /// <summary>
    /// Each MiddleMissionItem completion adds one.
    /// </summary>
    public int completedMiddleItemsCount;
    /// <summary>
    /// Passenger count reported by the last drop-off node.
    /// </summary>
    public int getOffpassengeNumber;
    public int nowMissionID;
    public int nextMissionID;



    void Awake()
    {
        single = this;
    }

    // Use this for initialization
    public void Start()
    {
        // Restores progress from PlayerPrefs through the scene; both default to 0.
        nowMissionID = MultiSceneManage.GetSingle().nowScene.nowMissionIndex;
        nextMissionID = MultiSceneManage.GetSingle().nowScene.nextMissionIndex;
        Debug.Log( missionItems);
    }



    /// <summary>
    /// Moves next into now and sets next to the argument. If the argument equals the current next
    /// ID, next becomes that ID plus one instead, e.g. nextMissionID 3 with argument 3 gives now 3
    /// and next 4.
    /// </summary>
    public void FillNextMission(int _NextMissionID = 0)
    {
        if (_NextMissionID == nextMissionID)
        {
            Debug.LogError("_NextMissionID == nextMissionID!!!");
            nowMissionID = nextMissionID;
            nextMissionID = _NextMissionID+1;
        }
        else
        {
            nowMissionID = nextMissionID;
            nextMissionID = _NextMissionID;
        }
    }

    /// <summary>
    /// Only saves the next ID; the IDs held in memory do not move.
    /// </summary>
    public void FreshNextMission()
    {
        MultiSceneManage.GetSingle().nowScene.nextMissionIndex = nextMissionID;
        Debug.Log("================FreshNextMission");
    }

    /// <summary>
    /// Moves the chain one step: previous takes now, now takes next, and the new current ID is
    /// saved to the scene.
    /// </summary>
    public void FreshNowMission()
    {
        previousMissionID = nowMissionID;
        nowMissionID = nextMissionID;
        MultiSceneManage.GetSingle().nowScene.nowMissionIndex = nowMissionID;
        Debug.Log("================FreshNowMission");
    }

    public void NowMissionStartWaitGetOn()
    {
        nowMission.GetComponent<BusMissionItem>().WaitStartGetOn();
    }

    public void NowMissionStartGetOn(System.Action _callback = null, bool _autoParkOK = false)
    {
        nowMission.GetComponent<BusMissionItem>().StartGetOn(_callback, _autoParkOK);
    }

    public void nextMissionStartWaitGetOn()
    {
        nextMission.GetComponent<BusMissionItem>().WaitStartGetOn();
    }

    public void NextMissionStartGetOff(System.Action _callback = null , bool _autoParkOK = false)
    {
        nextMission.GetComponent<BusMissionItem>().StartGetOff(_callback , _autoParkOK);
    }
}
