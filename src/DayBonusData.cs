/*
 * Holds per-day reward settings and copies them into a DailyBonusControl's day entries. Start
 * finds a DailyBonusControl in the scene if none is assigned. FreshData, also on the context menu,
 * sets each entry's icon at native size and writes its normal and ad rewards with a plus sign, so
 * a money of 50 shows as "+50".
 */
using UnityEngine;

public class DayBonusData : MonoBehaviour
{
    public DailyBonusControl dailyBonusControl;
    [System.Serializable]
    public class dayData
    {
        public string dayname="DAY1";
        public Sprite moneyicon;
        public int money;
        public int aDMoney;
    }

    public dayData[] datDatas;

    // Use this for initialization
    void Start ()
    {
		if (dailyBonusControl == null) {
			dailyBonusControl = GameObject.FindObjectOfType<DailyBonusControl> ();
		}

    }

    [ContextMenu("FreshData")]
    public void FreshData()
    {

        // datDatas needs at least as many entries as dayList.
        for (int i = 0; i < dailyBonusControl.dayList.Count; i++)
        {
            var temp = dailyBonusControl.dayList[i];
            temp.icon.sprite = datDatas[i].moneyicon;
            temp.icon.SetNativeSize();
            temp.nomalReward.text ="+"+datDatas[i].money;
            temp.ADReward.text = "+" + datDatas[i].aDMoney;
        }
    }
}
