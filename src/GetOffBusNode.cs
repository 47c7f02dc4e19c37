/*
 * Once the bus's ParkCube enters its trigger, lets the saved passenger group walk off the bus.
 */
using UnityEngine;

public class GetOffBusNode : MissionNode
{
    public int peopleNumber;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            SetParkOK();
        }
    }

    public void SetParkOK()
    {
        // Once a walk has started, walkers is no longer null, so later entries are ignored.
        if (walkers != null)
        {
            return;
        }
        // Takes the passenger count saved for the current map.
        peopleNumber = MultiSceneManage.GetSingle().nowScene.nowPeopleNumber;
        // With no group saved aboard (oncarindex 0) nobody walks out.
        WalkPeople(CelePeopleControlCenter._instance.uesdPeopleIndexs ?? new int[0], true);
    }
}
