/*
 * Shows one of two objects depending on whether the promotion game list has loaded. While the
 * loaded one is active, it plays yoAnimation every timeDuration seconds of unscaled time and shows
 * the "yojoShake" tween as each play ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using PromotSystem;
public class MoreGameAnimation : MonoBehaviour {

    // Use this for initialization
    public bool hasPromote = false;
    public GameObject hasObject;
    public GameObject noObject;
    public float timeDuration;
    public UiAnimation yoAnimation;
    float timer;
    bool isPlaying;
    void Start () {
        // Starting the timer at timeDuration lets the first play begin on the first frame
        // hasObject is active.
        timer = timeDuration;

    }
	
	// Update is called once per frame
	void Update () {

        hasObject.SetActive(PromotSystemManagers.Instance().hasLoadPromotGameList);
        noObject.SetActive(!PromotSystemManagers.Instance().hasLoadPromotGameList);

        if (hasObject.activeInHierarchy||hasObject.activeSelf)
        {
            timer += Time.unscaledDeltaTime;
            if (!isPlaying && timer > timeDuration)
            {
                isPlaying = true;
                UnityAction acion = null;
                // With loop 0, the animation's completion callback ends the cycle; otherwise a 0.5
                // s delayed call ends it.
                if (yoAnimation.loop ==0 )
                {
                    acion = delegate ()
                      {
                          EndPlayAnimation();
                      };
                }
                
                yoAnimation.PlayOnce(acion,true);
                if (yoAnimation.loop != 0)
                {
                    DOVirtual.DelayedCall(0.5f, EndPlayAnimation);
                }
                
            }

        }
     
    }

    public void EndPlayAnimation()
    {
        timer = 0;
        isPlaying = false;
        UITween.ShowTween("yojoShake");
    }
}
