/*
 * Animates a clone of targetText in three chained stages on unscaled time. It rises by
 * moveUpDistance, flies to the scene's FinalPosition, then fades out through a CanvasGroup and is
 * destroyed. Setting playAnim2 false, or having no FinalPosition in the scene, skips the flight,
 * so the fade follows the rise directly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GetRewardAnim : MonoBehaviour
{
    public Transform targetText;
    private Transform _targetObj;
    public float animTime=2;
    public float moveUpDistance=40;
    public float moveUpTimePecent=0.5f;
    private float disappearTimepesent=0.1f;

    public Ease loopType = Ease.OutExpo;
    public bool playAnim2=true;
	// Use this for initialization
	void Start ()
    {
    }
	[ContextMenu("PlayAnim")]
	public void PlayAnim()
    {


        if (targetText)
        {
            _targetObj = Instantiate(targetText,targetText.position,targetText.rotation);
            _targetObj.gameObject.SetActive(true);
            // Setting parent keeps the world position, and localScale is then reset so the clone
            // shows at unit scale under that parent.
            _targetObj.parent = targetText.parent;
            _targetObj.localScale = Vector3.one;
            _targetObj.DOMoveY(_targetObj.position.y + moveUpDistance, animTime * moveUpTimePecent).SetUpdate(true).OnComplete(Anim2);
        }
	}

    public void Anim2()
    {
        // With the defaults 2 and 0.5 the rise takes 1.0 s, the flight 0.8 s and the fade 0.2 s,
        // together making up animTime.
        var targetTime = animTime * (1-moveUpTimePecent- disappearTimepesent);

        if (FindObjectOfType<FinalPosition>() != null&& playAnim2)
        {
            var finalPosition = FindObjectOfType<FinalPosition>().transform;
            Debug.Log("//////finalPosition:" + finalPosition.name);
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
