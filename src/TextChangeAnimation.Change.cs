using DarkTonic.MasterAudio;
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class TextChangeAnimation
{
    // The number the last run ends on; ResetData clears currentNum, so runs start from here.
    private int reachedNum;

    public void ChangeNum(int num, Action eve = null, bool isspeed = false, float time = -1)
    {
        if (text == null)
        {
            text = GetComponent<Text>();
        }
        // A run started while another is counting starts from the number shown now.
        startNum = isStartChange ? currentNum : reachedNum;
        currentNum = startNum;
        targetNum = num;
        reachedNum = num;
        EndEvent = eve;
        isSpeedIncrease = isspeed;
        if (time > 0)
        {
            changeTime = time;
        }
        nowTime = ignoreTimeScale ? Time.unscaledTime : Time.time;
        addNum = 0;
        upChange = num > startNum;
        downChange = num < startNum;
        if (num == startNum)
        {
            text.text = prefix + num;
            ResetData();
            return;
        }
        isStartChange = true;
        if (soundName != string.Empty)
        {
            MasterAudio.PlaySound(soundName);
        }
    }
}
