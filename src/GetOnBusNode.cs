using UnityEngine;

public class GetOnBusNode : MissionNode
{
    public bool haveBusStation;
    public bool isHotel;
    public Transform parkAre;
    public int waitPeopleCount;

    public void SetParkOK()
    {
        if (walkers != null)
        {
            return;
        }
        // The waiting group boards and is kept as the group aboard, also for the next load.
        CelePeopleControlCenter center = CelePeopleControlCenter._instance;
        center.GetUsedCelePeopleGroup(center.index);
        PlayerPrefs.SetInt("oncarindex", center.index);
        WalkPeople(center.peopleIndexs, false);
    }
}
