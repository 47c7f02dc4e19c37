using System;

public class MissionNode : EasyPrefabExData
{
    public Action completeEvent;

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
}
