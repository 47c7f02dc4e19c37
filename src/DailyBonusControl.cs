/*
 * Advances the daily bonus by one item on each new day and pays that item's money at most once per
 * day, keeping its state in PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyBonusControl : MonoBehaviour
{
    public List<CoinItem> dayList = new List<CoinItem>();
    // Index of today's item in dayList.
    int day;

    void Start()
    {
        // Only the day of year is compared, so any change, including 365 to 1, counts as a new
        // day.
        int today = DateTime.Now.DayOfYear;
        day = PlayerPrefs.GetInt("BonusDay", 0);
        if (PlayerPrefs.GetInt("NowDay", -1) != today)
        {
            // The first day ever stays on the first item.
            if (PlayerPrefs.HasKey("NowDay"))
            {
                // Wraps around the list, e.g. with 7 items, day 6 becomes day 0.
                day = (day + 1) % dayList.Count;
            }
            PlayerPrefs.SetInt("HasGotReward", 0);
            PlayerPrefs.SetInt("NowDay", today);
            PlayerPrefs.SetInt("BonusDay", day);
        }
    }

    public void GetReward()
    {
        if (PlayerPrefs.GetInt("HasGotReward", 0) == 1)
        {
            return;
        }
        PlayerPrefs.SetInt("HasGotReward", 1);
        // The payment comes from the DayBonusData entry at today's index.
        Main.Sington().GetUserData().money += GetComponent<DayBonusData>().datDatas[day].money;
    }
}
