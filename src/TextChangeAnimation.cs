/*
 * Animates a Text label toward a target integer in Update while isStartChange is set. In timed
 * mode the value is interpolated from startNum to targetNum over changeTime seconds. In speed mode
 * a growing step is added or subtracted each frame until the target is reached or passed. Both
 * modes end by writing the exact target and calling ResetData, which clears run state, stops
 * soundName and fires EndEvent. ignoreTimeScale picks unscaled or scaled time for both modes.
 */
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using System;

[RequireComponent(typeof(Text))]
public partial class TextChangeAnimation : MonoBehaviour
{
    private Text text;
    public float changeTime = 1;

    public float speed = 1;
    public bool isSpeedIncrease;

    public Action EndEvent;
    public bool ignoreTimeScale = true;
    public bool isStartChange;

    public string soundName = string.Empty;
    
    private int targetNum;
    private int currentNum;
    private int startNum;
    
    private bool upChange;
    private bool downChange;
    private float addNum;
    private string prefix;

    private bool isEnd;

    private float nowTime;

    #region 获取改变的数量

    //获取改变的数量
    float GetTargetNum()
    {
        // This is the signed total change, so start 200 and target 50 give -150 and timed mode
        // counts down.
        return targetNum - startNum;
    }

    #endregion
    public void ChangeNum(string prefix, int num, Action eve = null,bool isspeed = false, float time = -1)
    {
        // prefix is stored first so the delegated run prints it before each number. ResetData
        // empties it when the run ends.
        this.prefix = prefix;
        ChangeNum(num,eve,isspeed,time);
    }
    #region 重置数据
    /// <summary>
    /// 重置数据
    /// </summary>
    void ResetData()
    {

        // The end callback fires once, after the state is cleared, so it may start the next run.
        Action endEvent = EndEvent;
        EndEvent = null;
        addNum = 0;
        currentNum = 0;
        prefix = string.Empty;
        isEnd = false;
        upChange = false;
        downChange = false;
        isStartChange = false;

        if (soundName != string.Empty)
        {
            MasterAudio.StopAllOfSound(soundName);
        }
        if (endEvent != null)
        {
            endEvent();
        }
    }
    #endregion

    public int GetNume()
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        // Parses the whole label, so a prefixed or non-numeric text throws FormatException.
        return int.Parse(text.text);
    }


    // Use this for initialization
     void Start()
    {
        text = GetComponent<Text>();
    }

    [ContextMenu("测试转换")]
    void TestChange()
    {
        ChangeNum(1000);
    }
    #region 数字改变逻辑
    /// <summary>
    /// 数字改变逻辑
    /// </summary>
    // Update is called once per frame
    void Update()
    {
      
        if (!isStartChange)
        {
            return;
        }
        if (!isSpeedIncrease)
        {

            TimerChange();
        }
        else
        {
            SpeedChange();
        }
    }
    #endregion
    #region 加速度改变数量
    /// <summary>
    /// 加速度改变数量
    /// </summary>
    void SpeedChange()
    {

        if (upChange)
        {
            // addNum accumulates speed times time, and each frame adds its truncated value. At
            // speed 100 and 60 fps the steps go 1, 3, 5, and frames where addNum is below 1 add
            // nothing.
            currentNum += (int)GetAddNum();
            text.text = prefix + currentNum;

            // Any overshoot is replaced by the exact target before ResetData.
            if (currentNum >= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }

        }
        else if (downChange)
        {
            currentNum -= (int)GetAddNum();
            text.text = prefix + currentNum;

            if (currentNum <= targetNum)
            {
                text.text = prefix + targetNum;
                ResetData();
            }
        }
    }
    #endregion
    #region 底层函数
    /// <summary>
    /// 底层函数
    /// </summary>
    void TimerChange()
    {
        // Here GetAddNum is the elapsed share of changeTime. With start 0, target 1000 and
        // changeTime 2, 0.5 s in gives 0.25 and shows 250.
        float fraction = GetAddNum();
        currentNum = startNum + (int)(GetTargetNum() * fraction);

        // From fraction 1 on, the exact target is forced so truncation can't leave the label
        // short.
        if (fraction >= 1)
        {
            currentNum = targetNum;
            isEnd = true;
        }

        text.text = prefix + currentNum;

        if (isEnd)
        {
            ResetData();
        }
    }


    private float GetAddNum()
    {
        if (!isSpeedIncrease)
        {
            if (ignoreTimeScale)
            {
                return (Time.unscaledTime - nowTime) / changeTime;
            }
            else
            {
                return (Time.time - nowTime) / changeTime;
            }
        }
        else
        {
            if (ignoreTimeScale)
            {
                // addNum keeps growing across frames until ResetData zeroes it.
                addNum += speed * Time.unscaledDeltaTime;
            }
            else
            {
                addNum += speed * Time.deltaTime;
            }
            return addNum;
        }
    }
    #endregion
}
