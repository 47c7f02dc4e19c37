/*
 * Decides whether the garage's buy-car marker shows. Start loads every Car-schema record in the
 * order of its keys and notes the index of the user's current car. FreshState reads the user's
 * money and turns buyCarAvailable on when any locked car costs no more than that. FreshState
 * indexes cars[nowCar], so it depends on Start having filled the list.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;

public class GarageRedShow : MonoBehaviour
{
    public GameObject buyCarAvailable;
    public List<GDECarData> cars = new List<GDECarData>();

    public GDEUserDataData userData;

    public GDECarData preCarData;
    public int nowCar;

    /// <summary>
    /// Holds -1 until FreshState copies the user's money.
    /// </summary>
    public int preCoinCount = -1;

    public void FreshState()
    {
        userData = Main.Sington().GetUserData();

        preCarData = cars[nowCar];
        preCoinCount = userData.money;

        //Car Available
        buyCarAvailable.SetActive(CheckBuyCar(cars, preCoinCount));
    }

    #region 检查升级车
    /// <summary>
    /// 检查升级车
    /// </summary>
    /// <param name="targetCar"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    public bool CheckUpgrade( GDECarData targetCar, int coinCount)
    {

        bool isShow = false;
        // A car at nowLevel 5 never shows. Any other level shows once coinCount reaches
        // upDateMoney, so 300 coins against a 300 cost qualifies.
        if (targetCar.nowLevel != 5  && coinCount >= targetCar.upDateMoney)
        {
            isShow = true;
        }
        return isShow;
    }
    #endregion
    #region 检查是否买车
    /// <summary>
    /// 检查是否买车
    /// </summary>
    /// <param name="carList"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    public bool CheckBuyCar(List<GDECarData> carList, int coinCount)
    {
        bool isShow = false;
        // Doesn't stop at the first match. The result is true if any locked car is affordable, and
        // an empty list gives false.
        for (int i = 0; i < carList.Count; i++)
        {
            if (!carList[i].isunlcok && coinCount >= carList[i].money)
            {
                isShow = true;
            }
        }

        return isShow;
    }
    #endregion
    #region 检查道具
    /// <summary>
    /// 检查道具
    /// </summary>
    /// <param name="itemList"></param>
    /// <param name="coinCount"></param>
    /// <returns></returns>
    private bool CheckItemUnlock(List<GDEItemData> itemList, int coinCount)
    {
        bool isShow = false;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (!itemList[i].isunlcok && coinCount >= itemList[i].money)
            {
                isShow = true;
            }
        }
        return isShow;
    }
    #endregion

    void Start ()
    {
        List<string> carStringList = Main.Sington().GetKeysBySchema("Car");


        for (int i = 0; i < carStringList.Count; i++)
        {
            GDECarData carData;
            GDEDataManager.DataDictionary.TryGetCustom(carStringList[i], out carData);

            // If no key matches the user's nowcar, nowCar keeps its previous value, 0 by default.
            if (carData.Key == Main.Sington().GetUserData().nowcar)
            {
                nowCar = i;
            }

            cars.Add(carData);
        }
    }
}
