/*
 * Money counter: DoUpdate passes the user's money to FreashCoins on enable and then every 0.5 s.
 * It waits on real time when TimeManager.scale is 0 and on scaled time otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moneyShow : NumberShowWithAnim
{

    public moneyType _moneyType;

    public enum moneyType
    {
        money
    };

    public override void OnEnable()
    {
        base.OnEnable();
    }

    public override void OnDisable()
    {
        base.OnDisable();
    }

    public override IEnumerator DoUpdate()
    {

        FreashCoins(Main.Sington().GetUserData().money);


        while (true)
        {
            if (TimeManager.scale == 0)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }

            FreashCoins(Main.Sington().GetUserData().money);
        }
    }

}
