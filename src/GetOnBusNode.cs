using System;
using System.Collections.Generic;
using UnityEngine;

public class GetOnBusNode : MissionNode
{
    public bool haveBusStation;
    public bool isHotel;
    public Transform parkAre;
    public int waitPeopleCount;
    List<CelePeople> walkers;
    bool isDone;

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
        walkers = new List<CelePeople>();
        foreach (CelePeople people in GetComponentsInChildren<CelePeople>(true))
        {
            if (Array.IndexOf(center.peopleIndexs, people.index) >= 0)
            {
                people.isReadyToGo = true;
                walkers.Add(people);
            }
            else
            {
                people.gameObject.SetActive(false);
            }
        }
        Update();
    }

    void Update()
    {
        if (walkers == null || isDone || walkers.Exists(p => !p.hasInCar))
        {
            return;
        }
        isDone = true;
        MissionComplete();
    }
}
