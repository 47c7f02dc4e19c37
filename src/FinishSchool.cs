/*
 * Plays the end-of-school cutscene. The data-node overload picks the school point nearest the
 * node, and the index overload freezes game time and music, hides the game UI, spawns students,
 * scatters them over that point's spots with its camera on, and starts each walking after a random
 * delay. PlayEvent then plays the second sound and runs the point's camera tween with AnimationEnd
 * as its callback. AnimationEnd turns the camera off, destroys the students and restores UI,
 * playlist and time before invoking the stored callback. nowPlayIndex and AnimationNode carry
 * state between these stages, so PlayEvent must follow PlayAnimation.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FinishSchool : MonoBehaviour
{
    public static FinishSchool single;

    public PeoplePrefabLoader peopleload;
    public List<DancePeople> nowStudents = new List<DancePeople>();

    public List<FinishSchoolAnimationPoint> schoolPoints = new List<FinishSchoolAnimationPoint>();

    public float durationTime = 5;

    /// <summary>
    /// Half-width in degrees of the random yaw given to each placed student; 10 allows -10 to +10.
    /// RandomRotationAngle uses its own fixed 10.
    /// </summary>
    public float randomRotationValue = 10;

    public float GetOndurationTime = 5;
    private bool isPlay;
    private bool isInit;

    public System.Action AnimationNode;

    public int animationStudentCount = 15;

    public int nowPlayIndex;

    private void Awake()
    {
        single = this;

    }

    // Use this for initialization
    void Start()
    {

    }

    #region 实例化所有角色
    /// <summary>
    /// 实例化所有角色
    /// </summary>
    public void InitLoadStudent()
    {
        // isInit limits spawning to one pass per instance, and each prefab comes from
        // peopleload.RandomDancePeoplePrefab.
        if (isInit)
        {
            return;
        }
        isInit = true;
        
        for (int i = 0; i < animationStudentCount; i++)
        {
            DancePeople nowPeople = GameObject.Instantiate(peopleload.RandomDancePeoplePrefab());
            nowStudents.Add(nowPeople);
        }
    }
    #endregion
    public Vector3 RandomRotationAngle(Vector3 rota)
    {
        // Keeps x and z and picks y within 10 of rota.y, so y 90 gives 80 to 100.
        return new Vector3(rota.x, UnityEngine.Random.Range(rota.y - 10, rota.y + 10), rota.z);
    }

    #region 外部接口
    /// <summary>
    /// 外部接口
    /// </summary>
    /// <param name="data"></param>
    /// <param name="posNode"></param>
    public void PlayAnimation(InitLevelDataNode data,Action posNode = null)
    {
        // With null data or no school points nothing happens, and posNode is never called.
        if (data != null && schoolPoints.Count > 0)
        {
            int nearIndex = -1;
            float distance = float.MaxValue;
            Vector3 nodePos = Vector3.zero;
            for (int i = 0; i < schoolPoints.Count; i++)
            {
                // Only horizontal distance counts because y is zeroed. A point 1 m away and 50 m
                // up beats one 2 m away at the same height.
                nodePos = schoolPoints[i].transform.position - data.transform.position;
                nodePos.y = 0;
                if (nodePos.magnitude < distance)
                {
                    nearIndex = i;
                    distance = nodePos.magnitude;
                }
            }
            PlayAnimation(nearIndex,posNode);
        }
    }

    public void PlayAnimation(int playindex, Action posNode = null)
    {
        // Once isPlay is set, calls return immediately without storing or calling posNode.
        if (isPlay)
        {
            return;
        }
        isPlay = true;
        nowPlayIndex = playindex;
        CarParkGameRule.single.StopTime();
        MasterAudio.StopPlaylist();
        AnimationNode = posNode;
        InitLoadStudent();
        CarParkGameRule.single.uiCtrl.HideGameUI();

        schoolPoints[nowPlayIndex].targetCamera.enabled = true;

        List<Transform> spawnPoint = new List<Transform>();
        spawnPoint.AddRange(schoolPoints[nowPlayIndex].studentPosition);
        for (int i = 0; i < nowStudents.Count; i++)
        {

            Transform nowSpawnPoint = null;
            // With more students than spots, the spots are handed out again once all are taken.
            if (spawnPoint.Count == 0)
            {
                spawnPoint.AddRange(schoolPoints[nowPlayIndex].studentPosition);
            }
            if (spawnPoint.Count > 0)
            {
                // Range(0, n * 100) % n gives an index in 0..n-1. Removing the chosen spot keeps
                // students apart until the list is refilled.
                nowSpawnPoint = spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Count * 100) % spawnPoint.Count];
                spawnPoint.Remove(nowSpawnPoint);
            }
            //放到指定位置.
            nowStudents[i].transform.position = nowStudents[i].GetGroundPosition(nowSpawnPoint.position);
            nowStudents[i].transform.rotation = nowSpawnPoint.rotation;
            nowStudents[i].transform.Rotate(0, UnityEngine.Random.Range(-randomRotationValue, randomRotationValue), 0);


        }
        MasterAudio.PlaySound("FinishSound");
        //前进.
        for (int i = 0; i < nowStudents.Count; i++)
        {
            // Student i waits between a random whole number in [0, i) and i + 1.5 seconds. Student
            // 0 waits 0 to 1.5 s, and student 3 starts from 0, 1 or 2 up to 4.5 s, so later
            // students tend to start later.
            float delayTime = UnityEngine.Random.Range(UnityEngine.Random.Range(0, i), i+1.5f);
            DOVirtual.DelayedCall(delayTime, nowStudents[i].WalkToForward);
        }

        Debug.Log("播放走路动画  ==");
    }
    #endregion
    /// <summary>
    /// 当脚步声后
    /// </summary>
    public void PlayEvent()
    {
        MasterAudio.PlaySound("FinishSound2");
        schoolPoints[nowPlayIndex].cameraTween.Play(AnimationEnd);
    }

    #region 当动画结束后
    /// <summary>
    /// 当动画结束后
    /// </summary>
    void AnimationEnd()
    {
        schoolPoints[nowPlayIndex].targetCamera.enabled = false;
        schoolPoints[nowPlayIndex].cameraTween.enabled = false;
        //销毁学生
        while (nowStudents.Count > 0)
        {
            // Always removes the head, so the loop ends when every student is destroyed and the
            // list is empty.
            Destroy(nowStudents[0].gameObject);
            nowStudents.Remove(nowStudents[0]);
        }
        
        CarParkGameRule.single.uiCtrl.ShowGameUI();
        MasterAudio.StartPlaylist("InGame");
        CarParkGameRule.single.StartTime();

        // The callback runs last, after UI, music and time are back. InitLevelDataNode passes
        // FinishEvent here.
        if (AnimationNode != null)
        {
            AnimationNode();
        }


    }
    #endregion
    void CheckAnimationEnd()
    {
    }
    
}
