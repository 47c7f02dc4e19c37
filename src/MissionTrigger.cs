/*
 * Trigger volume that starts its mission when an object named ParkCube enters. It hides the
 * mission delayInvokeTime seconds after that object leaves, unless it came back in the meantime.
 */
using UnityEngine;
using DG.Tweening;

public class MissionTrigger : MonoBehaviour
{
    public MissionItem targetMissionItem;
    public bool isPlayerIn;
    public float delayInvokeTime = 10;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            // Entering again cancels a pending hide, e.g. leaving at 0 s and returning at 4 s with
            // the 10 s default keeps the mission shown.
            CancelInvoke("DelayHideMission");
            isPlayerIn = true;
            StartMission();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            isPlayerIn = false;
            HideMission();
        }
    }

    public void StartMission()
    {
        targetMissionItem.MissionStart(); 
    }

    public void HideMission()
    {
        CancelInvoke("DelayHideMission");
        Invoke("DelayHideMission", delayInvokeTime);
    }

    void DelayHideMission()
    {
        // Checked again because the player may have come back during the wait.
        if (!isPlayerIn)
        {
            targetMissionItem.HideMission();
        }
    }
}
