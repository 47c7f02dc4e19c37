/*
 * Mission node that plays the school cutscene. MissionStart calls PlaySchoolAnim, which shows the
 * UIControl tween, removes car control and runs a black effect that starts FinishSchool with this
 * node. When that ends, FinishEvent restores control, hides the tween, resets time and completes
 * the mission.
 */
using LPHintInfo;
using System.Collections.Generic;
using UnityEngine;

public class InitLevelDataNode : MissionNode
{
    [Header("使用的摄像机序列")]
    public int SchoolAnimationIndex;

    public List<Vector3> upPosition = new List<Vector3>();

    public override void GetExData()
    {
        base.GetExData();

        RegisterValue(SchoolAnimationIndex, "SchoolAnimationIndex");
    }

    [ContextMenu("获取点")]
    void GetPos()
    {
        Transform[] posT = this.transform.GetComponentsInChildren<Transform>();

        for (int i = 0; i < posT.Length; i++)
        {
            if (posT[i] != this.transform)
            {
                upPosition.Add(posT[i].position);
            }

        }

    }
	public List<Vector3> GetRandomVector(int num)
	{
		// This is the upPosition list itself, so padding appends to upPosition permanently. New
		// entries are offset from the node by a whole x in -1..0 and z in -3..2.
		List<Vector3> returnList = upPosition;
		while (num > returnList.Count) {
			returnList.Add(new Vector3 (this.transform.position.x + Random.Range (-1, 1), this.transform.position.y, this.transform.position.z+Random.Range(-3,3)));
		}
		return returnList;
	}

    #region 插入动画
    /// <summary>
    /// 插入动画
    /// </summary>
    public void PlaySchoolAnim()
    {

        UITween.ShowTween("UIControl");

        CarParkGameRule.single.CarControl = false;
        HintInfoManage.PlayBlackEffect(() =>
        {
            FinishSchool.single.PlayAnimation(this, FinishEvent);
        }, FinishSchool.single.PlayEvent);
        
    }
    #endregion
    public override void MissionInit()
    {
        base.MissionInit();

    }
    public override void MissionStart()
    {
        base.MissionStart();
        PlaySchoolAnim();


    }
    public void FinishEvent()
    {
        CarParkGameRule.single.CarControl = true;
        UITween.HideTween("UIControl");
        CarParkGameRule.single.ResetTime();
        MissionComplete();
        
    }
    public override void MissionComplete()
    {
        base.MissionComplete();

    }

}
