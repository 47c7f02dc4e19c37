/*
 * Drives one bus stop in the mission chain. It clones hidden get-on and get-off node prefabs when
 * asked and starts them after a short delay. Their completion updates the saved mission progress
 * in BusMissionManage and the current SceneItem. The usual order is WaitStartGetOn to spawn the
 * boarding node, then StartGetOn to arm its completion, and later StartGetOff on the destination
 * stop. The clones are kept in fields so MissionReset can destroy them.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class BusMissionItem : MissionItem
{
    public GameObject getOnBusNodePrefab;
    public GameObject getOffBusNodePrefab;
    public string stationName;
    /// <summary>
    /// Live clones of the prefabs, created by WaitStartGetOn and StartGetOff and destroyed in
    /// MissionReset.
    /// </summary>
    MissionNode getOnBusNode;
    MissionNode getOffBusNode;
    public GameObject busStation;
    public bool haveBusStation = true;
    public Transform bestCarPosition;
    /// <summary>
    /// Passenger count for the pending boarding; SetGetOnPeopleNumber sets it to 1.
    /// </summary>
    int getOnPeopleNumber;
    public Transform inSceneUIPosition;
    public bool isHotel;

    public override void GetExData()
    {
        base.GetExData();
        this.RegisterValue<bool>(haveBusStation, "haveBusStation");
        this.RegisterValue<string>(stationName, "stationName");
        this.RegisterValue<bool>(isHotel, "isHotel");
    }

    public void SaveCarPosition()
    {
        Debug.Log("------------------SaveCarPosition");
        // With no spot assigned it falls back to the player's car and keeps that transform, so
        // later calls save wherever the car is at that moment.
        if (bestCarPosition == null)
        {
            bestCarPosition = CarParkGameRule.single.userCar.transform;
        }
        MultiSceneManage.GetSingle().nowScene.StoreCarPosition(bestCarPosition.position, bestCarPosition.eulerAngles);
    }


    public override void MissionInit()
    {
        base.MissionInit();
        if (busStation != null)
        {
            busStation.SetActive(haveBusStation);
        }
        // The settings are written onto the prefab itself, so every clone CopyObj makes from it
        // carries them.
        if (getOnBusNodePrefab.GetComponent<GetOnBusNode>() != null)
        {
            getOnBusNodePrefab.GetComponent<GetOnBusNode>().haveBusStation = haveBusStation;
            getOnBusNodePrefab.GetComponent<GetOnBusNode>().isHotel = isHotel;
        }
        // The prefabs stay inactive as templates; only the clones that CopyObj activates appear in
        // play.
        getOnBusNodePrefab.SetActive(false);
        getOffBusNodePrefab.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
    }

    public void WaitStartGetOn()
    {
        if (isHotel)
        {
            CelePeopleControlCenter._instance.RandomPeople();
        }
        this.name = nodeName + "--WaitStartGetOn...";
        // The assignment also works as a test: the body runs only when the clone has a
        // MissionNode.
        if (getOnBusNode=CopyObj(getOnBusNodePrefab, getOnBusNodePrefab.transform.parent).GetComponent<MissionNode>())
        {
            Debug.Log("WaitStartGetOn if ======>true");
            // Waits 0.2 s before setting the passenger count and starting the node. StartGetOn's
            // longer 0.25 s delay lets this run first, so getOnPeopleNumber is already set when
            // StartGetOn reads it.
            DOVirtual.DelayedCall(0.2f, () =>
            {
                SetGetOnPeopleNumber();
                Debug.Log("WaitStartGetOn SetGetOnPeopleNumber ===> OK");
                getOnBusNode.MissionStart();
                getOnBusNode.GetComponent<GetOnBusNode>().parkAre.gameObject.SetActive(false);
            });
        }
    }

    /// <summary>
    /// Needs WaitStartGetOn to have run on this item first, because it uses the getOnBusNode clone
    /// created there.
    /// </summary>
    public void StartGetOn(Action _callBack = null , bool _autoParkOK = false)
    {
        DOVirtual.DelayedCall(0.25f, () =>
        {
            Debug.Log("开始上车");
            BusMissionManage.single.FreshNextMission();
            // Saves the boarding count to the scene; a count above 0 makes BusMissionManage report
            // inMission.
            MultiSceneManage.GetSingle().nowScene.nowPeopleNumber = getOnPeopleNumber;
            this.name = nodeName + "--StartGetOn...";

            getOnBusNode.completeEvent = () =>
            {
                if (_callBack != null)
                {
                    _callBack();
                }
            };
            if (_autoParkOK)
            {
                Debug.Log("Start to SetOn OK");
                getOnBusNode.GetComponent<GetOnBusNode>().SetParkOK();
            }
            Debug.Log("Start on event has done");
        });
    }

    public void SetGetOnPeopleNumber()
    {
        if (getOnBusNode == null)
        {
            return;
        }
        // Chained assignment: the node's wait count and the local field both become 1.
        getOnBusNode.GetComponent<GetOnBusNode>().waitPeopleCount = getOnPeopleNumber = 1;
    }

    public void StartGetOff(Action _callBack = null , bool _autoParkOK = false)
    {


        // Marks this stop as a main target; the drop-off completion removes it again.
        CarParkGameRule.single.ingameMission.mainTarget.Add(transform);
        this.name = nodeName + "--StartGetOff...";

        if (getOffBusNode=CopyObj(getOffBusNodePrefab, getOffBusNodePrefab.transform.parent).GetComponent<MissionNode>())
        {

            DOVirtual.DelayedCall(0.2f, () =>
            {
                getOffBusNode.MissionStart();

                // On drop-off it clears the target and records the node's passenger count. It then
                // zeroes the scene's people count (back to chooseMission), moves the current
                // mission forward and saves the car pose. Last it broadcasts DoMissionReset, so
                // finished middle missions reset.
                getOffBusNode.completeEvent = () =>
               {
                   
                   Debug.Log("  //结算事件//结算事件nowMission到达放车位置");
                   CarParkGameRule.single.ingameMission.mainTarget.Remove(transform);
                   BusMissionManage.single.getOffpassengeNumber = getOffBusNode.GetComponent<GetOffBusNode>().peopleNumber;
                   MultiSceneManage.GetSingle().nowScene.nowPeopleNumber = 0;
                   BusMissionManage.single.FreshNowMission();
                   SaveCarPosition();

                   NotificationCenter.DefaultCenter.PostNotification(this, "DoMissionReset");

                   if (_callBack != null)
                   {
                       _callBack();
                   }
               };
                // With _autoParkOK the node is marked parked straight away through SetParkOK.
                if (_autoParkOK)
                {
                    getOffBusNode.GetComponent<GetOffBusNode>().SetParkOK();
                }
            });
        }
    }


    public override void MissionComplete()
    {
        base.MissionComplete();
    }

    public override void ShowMission()
    {
        base.ShowMission();
    }

    public override void HideMission()
    {
        base.HideMission();
    }

    /// <summary>
    /// base.MissionReset reruns MissionInit, which hides the prefabs again, before the clones are
    /// destroyed.
    /// </summary>
    public override void MissionReset()
    {
        base.MissionReset();
        if (getOnBusNode)
        {
            Destroy(getOnBusNode.gameObject);
        }
        if (getOffBusNode)
        {
            Destroy(getOffBusNode.gameObject);
        }
    } 

}
