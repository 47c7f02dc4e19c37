/*
 * Test hooks for the daily bonus: OnOpen spawns the DailyBonusCanvas prefab, and OneDayLater
 * clears HasGotReward and stores a NowDay d days back, incrementing d each call.
 */
using UnityEngine;

public class DailyBonusExample : MonoBehaviour
{
	public int d;
	public void OnOpen()
    {
		GameObject.Instantiate (Resources.Load ("DailyBonusCanvas"));
    }

	public void OneDayLater()
    {
		System.DateTime today = System.DateTime.Now;
		System.DateTime oneDayLater = today.AddDays (-d++);
		PlayerPrefs.SetInt ("HasGotReward",0);
		PlayerPrefs.SetInt ("NowDay", oneDayLater.DayOfYear);
		Debug.Log ("OneDayLater");
	}
}
