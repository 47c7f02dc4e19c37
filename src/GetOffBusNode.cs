using System;
using System.Collections.Generic;
using UnityEngine;

public class GetOffBusNode : MissionNode
{
    public int peopleNumber;
    List<CelePeople> walkers;
    bool isDone;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            SetParkOK();
        }
    }

    public void SetParkOK()
    {
        if (walkers != null)
        {
            return;
        }
        peopleNumber = MultiSceneManage.GetSingle().nowScene.nowPeopleNumber;
        // With no group saved aboard (oncarindex 0) nobody walks out.
        int[] aboard = CelePeopleControlCenter._instance.uesdPeopleIndexs ?? new int[0];
        walkers = new List<CelePeople>();
        foreach (CelePeople people in GetComponentsInChildren<CelePeople>(true))
        {
            if (Array.IndexOf(aboard, people.index) >= 0)
            {
                people.isOut = true;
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
