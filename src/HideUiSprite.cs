/*
 * Adds this GameObject to uiCtrl.gameUIControl at Start if CarParkGameRule.single exists.
 */
using UnityEngine;

public class HideUiSprite : MonoBehaviour
{

	void Start ()
	{
	    if (CarParkGameRule.single)
	    {
            CarParkGameRule.single.uiCtrl.gameUIControl.Add(this.gameObject);
	    }

	}
}
