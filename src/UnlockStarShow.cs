/*
 * Shows progress toward unlocking free mode at Start. If ModeInfo reports free mode unlocked, the
 * panel hides. Otherwise it hides when GameConfiguration reports the mode unlocked, or else sets a
 * hint and shows the child UITween once enough stars are reached, and CalculateStar then places
 * the progress image and writes the counts. ShowHint repeats the threshold test through
 * FreeModHit.
 */
using UnityEngine;
using UnityEngine.UI;
public class UnlockStarShow : MonoBehaviour
{

    public Image scheduleImage;
    public RectTransform mask;
    public Text nowNum;
    public Text needNum;

    public Vector2 minMaskPos;
    public Vector2 maskPos;

    public Text ShowHintInfo;

    public Text Tip;
    // Use this for initialization
    void Start()
    {

      
        if(ModeInfo.GetSington().UnlockFreeMode())
        {
            gameObject.SetActive(false);
            // SetActive(false) doesn't stop Start, so the Tip text is still written.
            Tip.text = "FREE MODE has been unlocked.";
        }
        else
        {
            if (GameConfiguration.GetModeUnlockState())
            {
                gameObject.SetActive(false);
            }
            else
            {
                // The comparison is strictly greater, so with NeedUnlockStar 30, exactly 30 stars
                // still gets the "won't be unlocked" text.
                if (GameConfiguration.GetNowUnLockStar()  > GameConfiguration.NeedUnlockStar)
                {
                    GetComponentInChildren<UITween>().Show();
                    ShowHintInfo.text = "New mode has been unlocked.";
                }
                else
                {
                    ShowHintInfo.text = "Free Mode won't be unlocked until you get " + GameConfiguration.NeedUnlockStar.ToString() + " stars";
                }

            }

            CalculateStar();
        }

    

    }


    public void ShowHint()
    {
        if (GameConfiguration.GetNowUnLockStar() > GameConfiguration.NeedUnlockStar)
        {
            FreeModHit.ShowHit("New mode has been unlocked.",2);
        }
        else
        {
            FreeModHit.ShowHit("Free Mode won't be unlocked until you get " + GameConfiguration.NeedUnlockStar.ToString() + " stars", 2);
        }
    }
    void CalculateStar()
    {

        int nowValue = GameConfiguration.GetNowUnLockStar();

        // Clamped to 0..1, so 15 of 30 stars gives 0.5 and 45 of 30 gives 1.
        float fraction = Mathf.Clamp((float)nowValue / GameConfiguration.NeedUnlockStar,0,1);
        Vector2 pos = mask.anchoredPosition;
        // The blended x is applied to scheduleImage's anchored position. mask is read but not
        // changed.
        pos.x = GetRealValue(minMaskPos.x, maskPos.x, fraction);
        Vector2 scheduleImagePos = scheduleImage.GetComponent<RectTransform>().anchoredPosition;
        scheduleImagePos.x = pos.x ;
        scheduleImage.GetComponent<RectTransform>().anchoredPosition = scheduleImagePos;
        // Counts are split across two labels, such as "12/" and "30".
        nowNum.text = nowValue + "/";
        needNum.text = GameConfiguration.NeedUnlockStar.ToString();
    }

    float GetRealValue(float p1, float p2, float fraction)
    {
        // Unclamped linear blend. p1 -200, p2 0 and fraction 0.25 give -150.
        return p1 + (p2 - p1) * fraction;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
