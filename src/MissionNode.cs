using System;
using System.Collections.Generic;

public class MissionNode : EasyPrefabExData
{
    public Action completeEvent;
    protected List<CelePeople> walkers;
    bool isDone;

    void Start()
    {
        MissionInit();
    }

    public virtual void MissionInit()
    {
    }

    public virtual void MissionStart()
    {
        gameObject.SetActive(true);
    }

    public virtual void MissionComplete()
    {
        if (completeEvent != null)
        {
            completeEvent();
        }
    }

    // The passengers of the group under this node walk (in, or out of the bus); the others are
    // hidden. The node completes once they are all through, at once when there are none.
    protected void WalkPeople(int[] group, bool isOut)
    {
        walkers = new List<CelePeople>();
        foreach (CelePeople people in GetComponentsInChildren<CelePeople>(true))
        {
            if (Array.IndexOf(group, people.index) >= 0)
            {
                people.isOut = isOut;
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
