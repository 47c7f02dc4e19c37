/*
 * Plays a three-stage fly animation on a clone of targetText. PlayAnim clones it under the same
 * parent and lifts it by moveUpDistance. Anim2 reparents it to the scene's FinalPosition and moves
 * it there. Anim3 fades it out and destroys it. Each stage starts the next from OnComplete, all on
 * unscaled time, and Anim2 goes straight to Anim3 when no FinalPosition exists.
 */
using UnityEngine;
using DG.Tweening;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

public class FlyingMoney : MonoBehaviour
{
    public Transform targetText;
    private Transform _targetObj;
    public float animTime = 2;
    public float moveUpDistance = 20;
    public float moveUpTimePecent = 0.4f;
    private float disappearTimepesent = 0.1f;
    
    public Ease loopType = Ease.OutExpo;


    // Use this for initialization
    void Start()
    {
    }
    [ContextMenu("PlayAnim")]
    public void PlayAnim()
    {


        if (targetText)
        {
            _targetObj = Instantiate(targetText, targetText.position, targetText.rotation);
            _targetObj.gameObject.SetActive(true);
            _targetObj.parent = targetText.parent;
            _targetObj.localScale = Vector3.one;
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime * moveUpTimePecent).SetUpdate(true).OnComplete(Anim2);
        }
    }

    public void Anim2()
    {
        // Stages share animTime: with 2, 0.4 and 0.1 the rise takes 0.8 s, the flight 1.0 s and
        // the fade 0.2 s.
        var targetTime = animTime * (1 - moveUpTimePecent - disappearTimepesent);
        if (FindObjectOfType<FinalPosition>() != null)
        {
            var finalPosition = FindObjectOfType<FinalPosition>().transform;
            _targetObj.SetParent(finalPosition);
            _targetObj.DOMove(finalPosition.position, targetTime).SetUpdate(true).OnComplete(Anim3).SetEase(loopType);
        }
        else
        {
            Anim3();
        }
    }

    public void Anim3()
    {

        // DOFade needs a CanvasGroup, so one is added when the clone has none.
        if (_targetObj.GetComponent<CanvasGroup>())
        {
            _targetObj.GetComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent).SetUpdate(true).OnComplete(delegate
            {
                Destroy(_targetObj.gameObject);
            });
        }
        else
        {
            _targetObj.gameObject.AddComponent<CanvasGroup>().DOFade(0, animTime * disappearTimepesent).SetUpdate(true).OnComplete(delegate
            {
                Destroy(_targetObj.gameObject);
            });
        }
    }

}
