/*
 * Optional side mission between bus stops. Starting it clones a hidden node prefab. The node's
 * completion marks the item done, fires compeleteEvent and adds one to the manager's completed
 * counter. A finished item stays done until a drop-off broadcasts DoMissionReset, which resets it
 * so it can run again.
 */
using UnityEngine;
using DG.Tweening;

public class MiddleMissionItem : MissionItem
{
    public GameObject NodePrefab;
    MissionNode missionNode;
    public GameObject busStation;
    public UnityEngine.Events.UnityEvent compeleteEvent;
    public bool haveBusStation = true;

    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(haveBusStation, "haveBusStation");
    }

    public override void MissionInit()
    {
        base.MissionInit();
        if (busStation != null)
        {
            busStation.SetActive(haveBusStation);
        }
        NodePrefab.SetActive(false);

    }

    public void Updata()
    {

    }

    public void Start()
    {
        base.Start();
        // After MissionItem's init and auto-start, subscribes to the DoMissionReset notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "DoMissionReset");
    }

    public void DoMissionReset()
    {
        if (isComplete)
        {
            MissionReset();
        }
    }

    /// <summary>
    /// Three cases: a finished item ignores the call, an active one is just shown again, and an
    /// idle one is reset and gets a new node clone.
    /// </summary>
    public override void MissionStart()
    {
        if (isComplete)
        {
            return; 
        }
        if (isActive && !isComplete)
        {
            ShowMission();
        }
        else
        {
            MissionReset();
            if (missionNode = CopyObj(NodePrefab, NodePrefab.transform.parent).GetComponent<MissionNode>())
            {
                // The node starts, and the item is marked active, only after a 0.2 s delay.
                DOVirtual.DelayedCall(0.2f, () =>
                {
                    missionNode.MissionStart();
                    missionNode.completeEvent = () =>
                    {
                        MissionComplete();
                    };
                    base.MissionStart();
                });
            }
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
        if (compeleteEvent != null)
        {
            compeleteEvent.Invoke();
        }
        BusMissionManage.single.completedMiddleItemsCount++;
    }

    public override void ShowMission()
    {
        base.ShowMission();
        if (missionNode != null)
        {
            missionNode.gameObject.SetActive(true);
        }
    }

    public override void HideMission()
    {
        base.HideMission();
        if (missionNode != null)
        {
            missionNode.gameObject.SetActive(false);
        }
    }

    public override void MissionReset()
    {
        base.MissionReset();
        // isComplete is cleared only when there is a clone to destroy.
        if (missionNode)
        {
            isComplete = false;
            Destroy(missionNode.gameObject);
        }

    }

}
