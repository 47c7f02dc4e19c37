/*
 * Cycles an Image through tipsSprite, one sprite every changetime seconds, fading each new sprite
 * in from transparent over 0.5 s. Change reschedules itself with Invoke, so the loop repeats
 * without end.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ChangeTips : MonoBehaviour
{
    public string[] strs;

    public int nowIndex;

    public Image tipsImage;

    public Sprite[] tipsSprite;


    public float changetime=2f;

    // Use this for initialization
    void Start ()
    {
        nowIndex = Random.Range(0, strs.Length);

        Change();

	}

    void Change()
    {
        // Index is incremented before use and wraps to 0 at tipsSprite.Length, so the first sprite
        // shown follows the random start.
        nowIndex++;
        if (nowIndex >= tipsSprite.Length)
        {
            nowIndex = 0;
        }


        tipsImage.sprite = tipsSprite[nowIndex];
        Invoke("Change", changetime);

        tipsImage.color = new Color(tipsImage.color.r, tipsImage.color.g, tipsImage.color.b,0);
        tipsImage.DOFade(1, 0.5f);
    }

}
