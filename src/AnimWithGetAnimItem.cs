/*
 * Shows a reward item with a fly-in and a popping label. Show moves the item to the target with an
 * overshoot ease while scaling it up from zero. When the move ends, the label (hidden and set to
 * scale 100 at start) shrinks to normal size in 0.2 s, a particle plays at it, and the callback
 * and completeEvent fire. Hide moves linearly while shrinking to zero. All tweens use
 * SetUpdate(true), so they run on unscaled time.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class AnimWithGetAnimItem : RewardAnimItem
{
    public Text getAnimText;

    public override void FillInfo(string _info = "")
    {
        base.FillInfo(_info);
    }

    public override Tween Show(Transform _showPosition, float _time = 0.5f, Action _callBack = null)
    {

        var tween = transform.DOMove(_showPosition.position, _time)
            .SetEase(Ease.OutBack).SetUpdate(true).OnComplete(delegate
            {
                getAnimText.gameObject.SetActive(true);
                getAnimText.transform.localScale = new Vector3(100, 100, 100);
                getAnimText.transform.DOScale(Vector3.one, 0.2f).SetUpdate(true).OnComplete(delegate
                {

                    UIParticlesManage.single.PlayParticle(getAnimText.transform.position, UIParticlesManage.single.congratulationParticle, getAnimText.transform);

                    if (_callBack != null)
                    {
                        _callBack();
                    }
                    if (completeEvent!=null)
                    {
                        completeEvent.Invoke();
                    }        
                });

            }).OnStart(delegate
            {

                getAnimText.gameObject.SetActive(false);
                getAnimText.transform.localScale = new Vector3(100, 100, 100);


                transform.localScale = Vector3.zero;
                // This scale tween and the later label pop are not part of the returned move
                // tween, so a sequence that appends Show moves on before the pop ends.
                transform.DOScale(Vector3.one, _time).SetUpdate(true);

            });

        return tween;
    }

    public override Tween Hide(Transform _hidePosition, float _time = 0.5f, Action _callBack = null)
    {

        var tween = transform.DOMove(_hidePosition.position, _time)
            .SetEase(Ease.Linear).SetUpdate(true).OnComplete(delegate
            {
                if (_callBack != null)
                {
                    _callBack();
                }


            })
            .OnStart(delegate
            {
                transform.DOScale(Vector3.zero, _time).SetUpdate(true);
            });

        return tween;
    }

}
