/*
 * Base class for missions. It keeps ID, active and complete flags, and renames its GameObject with
 * a status suffix at each stage so the state shows in the hierarchy. Start runs MissionInit and,
 * when isAutoStart is set, MissionStart. Subclasses override the virtual steps and use CopyObj to
 * spawn node clones.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class MissionItem : EasyPrefabExData
{
    public int ID;
    public bool isAutoStart;

    public bool isActive;
    public bool isComplete;

    public string nodeName = string.Empty;
    public float waitResetTime = 10;


    public override void GetExData()
    {
        base.GetExData();
        // nodeName is taken from the GameObject name here, and the status names are built from it.
        this.nodeName = this.gameObject.name;
        this.RegisterValue<string>(nodeName, "nodeName");
    }

    public override void SetExData(List<EasyPrefabsStringData> list)
    {
        base.SetExData(list);
    }

    // Use this for initialization
    public void Start()
    {
        MissionInit();
        if (isAutoStart)
        {
            MissionStart();
        }
    }

    public virtual void MissionInit()
    {
        this.name = nodeName;
    }

    public virtual void MissionStart()
    {
        isActive = true;
        this.name = nodeName + "--Running...";
    }

    public virtual void MissionComplete()
    {
        this.name = nodeName + "--Done";
        isActive = false;
        isComplete = true;
    }

    /// <summary>
    /// Resetting only reruns MissionInit, which restores the plain name; the flags are left to
    /// subclasses.
    /// </summary>
    public virtual void MissionReset()
    {
        MissionInit();

    }

    public virtual void HideMission()
    {
    }

    public virtual void ShowMission()
    {
    }

    /// <summary>
    /// Spawns an active copy under _parent with local position and rotation zeroed and scale one.
    /// </summary>
    public GameObject CopyObj(GameObject _obj, Transform _parent)
    {
        GameObject gameobject = GameObject.Instantiate(_obj);
        gameobject.transform.SetParent(_parent);
        gameobject.SetActive(true);
        gameobject.transform.localScale = Vector3.one;
        gameobject.transform.localPosition = Vector3.zero;
        gameobject.transform.localEulerAngles = Vector3.zero;
        return gameobject;
    }

}
