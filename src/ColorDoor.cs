/*
 * Loops the object's material color through half-intensity red, green and yellow, 0.3 s per step,
 * with no end.
 */
using DG.Tweening;
using UnityEngine;

public class ColorDoor : MonoBehaviour {
    Material mat;

    void Start()
    {
        mat = GetComponent<Renderer>().material;
        var se=DOTween.Sequence();
        se.Append(mat.DOColor(Color.red*.5f, .3f));
        se.Append(mat.DOColor(Color.green * .5f, .3f));
        se.Append(mat.DOColor(Color.yellow * .5f, .3f));
        se.SetLoops(-1).SetEase(Ease.Linear);
    }

   


}
