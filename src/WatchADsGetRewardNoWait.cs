/*
 * Shows a watch-ad button when SDKManager reports a rewarded ad ready, and a no-ad button
 * otherwise. Start sets the first state, and Update polls readiness while no ad is marked ready. A
 * click asks SDKManager to play the ad for this component. OnRewardAdCompleted switches back to
 * the no-ad button and invokes OnReward.
 */
using UnityEngine;
using System;
using UnityEngine.Events;
using UnityEngine.UI;


public class WatchADsGetRewardNoWait : SDKComponent
{
    [System.Serializable]
    public class WatchAdEvent : UnityEvent
    {
    }

    [Header("观看广告的按钮.")]
    public Button watchAdButton;
    [Header("没广告的按钮.")]
    public Button noAdButton;

    private bool nowAdState;

    private float keepTime;

    public string keyWord = string.Empty;

    public WatchAdEvent OnReward = new WatchAdEvent();

    // Use this for initialization
    void Start()
    {
        watchAdButton.onClick.AddListener(OnWatchVideo);

        nowAdState = SDKManager.Instance().IsRewardAdReady();
        if (nowAdState)
        {
            watchAdButton.gameObject.SetActive(true);
            noAdButton.gameObject.SetActive(false);
        }
        else
        {
            watchAdButton.gameObject.SetActive(false);
            noAdButton.gameObject.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        //随时检测是否不同状态.
        if (!nowAdState)
        {
            // Polling runs only while nowAdState is false. Once it is true, the buttons stay as
            // they are until OnRewardAdCompleted clears it.
            if (SDKManager.Instance().IsRewardAdReady())
            {
                nowAdState = true;
                watchAdButton.gameObject.SetActive(true);
                noAdButton.gameObject.SetActive(false);
            }
            else
            {
                watchAdButton.gameObject.SetActive(false);
                noAdButton.gameObject.SetActive(true);
            }
        }

        if (keepTime > 0)
        {
            keepTime -= Time.unscaledDeltaTime;
        }
    }
    /// <summary>
    /// 观看视频
    /// </summary>
    public void OnWatchVideo()
    {

        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        if (keepTime > 0)
        {
            return;
        }

        // keepTime counts down in unscaled time in Update, so a second completion within 0.5 s is
        // dropped and OnReward fires once.
        keepTime = 0.5f;
        nowAdState = false;

        //观看成果


        watchAdButton.gameObject.SetActive(false);
        noAdButton.gameObject.SetActive(true);
        if (OnReward != null)
        {
            OnReward.Invoke();
        }
        
    }
}
