/*
 * Base for reward items: it keeps an info string, a value text and a completion event. Its virtual
 * Show and Hide return null for subclasses to override with their own tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.Events;

public class RewardAnimItem : MonoBehaviour
{
    public string info;
    public Text valueText;
    public UnityEvent completeEvent;
  

    public virtual void FillInfo(string _info="")
    {
        info = _info;
    }

    public virtual Tween Show(Transform _showPosition,float _time=0.5f, Action _callBack = null)
    {
  
        return null;
    }


    public virtual Tween Hide(Transform _hidePosition, float _time = 0.5f, Action _callBack = null)
    {

        return null;
    }

}
