/*
 * Fills the end-of-run reward texts from BusMissionManage and pays rewards into the user's money.
 * ShowInfo reads the completed middle-station and drop-off counts, zeroes both counters, then
 * starts the reward panel animation with the caller's callback. The two reward methods add cash
 * through CashReward and play the Buy sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using UnityEngine.UI;
using System;

public class ShowRewardInfoFill : MonoBehaviour
{

    int middleStationNumber;
    public int passengeNumber;

    public InGameRewardPanel inGameRewardPanel;

    public Text middleStationNumberText;
    public Text middleStationRewardText;
    public Text totalPassengesText;
    public Text titalFareText;

    public float middleStationRewardMult = 100;
    public float passengeRewardMuli = 100;
   


    // Use this for initialization
    void Start()
    {

    }

    [ContextMenu("ShowInfo")]
    public void TestShow()
    {
        ShowInfo();
    }

    public void ShowInfo(Action _callBack = null)
    {
        FillData(BusMissionManage.single.completedMiddleItemsCount, BusMissionManage.single.getOffpassengeNumber);
        BusMissionManage.single.completedMiddleItemsCount = 0;
        BusMissionManage.single.getOffpassengeNumber = 0;
        inGameRewardPanel.ShowInfos(_callBack);

    }

    public void FillData(int _middleNumber = 0, int _totalGetOffPassenge = 0)
    {
        middleStationNumber = _middleNumber;
        this.passengeNumber = _totalGetOffPassenge;
        totalPassengesText.text = _totalGetOffPassenge.ToString();


        // The fare text shows passengeMulti, the same amount PassengeReward pays.
        titalFareText.text = BusMissionManage.single.passengeMulti.ToString();

        middleStationNumberText.text = _middleNumber.ToString();
        // Reward shown is count times middleStationRewardMult: 3 stations at 100 show 300.
        middleStationRewardText.text = (_middleNumber * middleStationRewardMult).ToString();

    }

    public void PassengeReward()
    {
        CashReward(BusMissionManage.single.passengeMulti);
        PlayerPrefs.SetInt("hasGetReward", 1);



    }

    public void MiddleStationReward()
    {
        // The multiplier is cast to int before multiplying, so 1.5 pays 1 per station here while
        // the text shows 1.5 per station.
        CashReward((int)middleStationRewardMult* middleStationNumber);
    }


    void CashReward(int _cash)
    {
        Main.Sington().GetUserData().money += _cash;

        DarkTonic.MasterAudio.MasterAudio.PlaySound("Buy");
    }

}
