/*
 * Walks a passenger between targetPoint and targetPoint2 with a CharacterController: into a
 * vehicle when isOut is false, out of it when isOut is true. While isReadyToGo is set, Update
 * schedules another delayed ReadyToWalk every frame. Each call moves the passenger along
 * transform.forward, then faces targetPosition. Once within 0.2 units of the first point it
 * latches isDoorOpen and heads for the second point. Soon after, it sets hasInCar and deactivates
 * itself.
 */
using UnityEngine;
using DG.Tweening;

public class CelePeople : MonoBehaviour {

    public float speed = 1;
    public float distance = 100;
    public int index;
    public Transform targetPoint;
    public Transform targetPoint2;
    public Vector3 targetPosition;

    public bool isReadyToGo = false;
    public bool isDoorOpen = false;
    public Rigidbody rigidbody;
    public CharacterController cc;
    public Animator anim;
    public Vector3 oldScaleRate;
    public bool hasInCar = false;
    public float delatDestory = 0.5f;
    public float delatDestory2 = 2.5f;
    public bool isOut =false;
    public SkinnedMeshRenderer skin;
    public Vector3 scaleRate = new Vector3(0.058f,0.058f,0.058f);
    private bool doonce = true;
    public float delayWalk = 0.1f;
    // Use this for initialization
    void Awake () {
        // Captured before any scaling, so the exit path can restore the original size after
        // scaleRate has been applied.
        oldScaleRate = gameObject.transform.localScale;
    }
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if (isReadyToGo)
        {
            if (!isOut)
            {
                DOVirtual.DelayedCall(delayWalk, () =>
                {
                    ReadyToWalk();
                });
               
            }
            else
            {
                DOVirtual.DelayedCall(delayWalk*1.2f, () =>
                {
                    skin.enabled = true;
                    ReadyToWalk();
                });
            }
        
        }
        
    }


    public void ReadyToWalk()
    {
        // Steps scheduled before the passenger was hidden are dropped.
        if (!gameObject.activeSelf)
        {
            return;
        }
        // The distance is measured to the targetPosition left by the previous call (or its initial
        // value), before this call updates it.
        distance = Vector3.Distance(targetPosition, transform.position);

        if (!isOut)
        {
            // On the way in, the passenger walks toward targetPoint at full speed. Once within 0.2
            // units, isDoorOpen latches, so every later call stays on the second leg.
            if (distance >= 0.2f && !isDoorOpen)
            {
                targetPosition = new Vector3(targetPoint.position.x, transform.position.y, targetPoint.position.z);
                anim.SetInteger("Walk", 1);
                cc.SimpleMove(transform.forward * speed);
            }
            else
            {
                isDoorOpen = true;

                targetPosition = new Vector3(targetPoint2.position.x, transform.position.y, targetPoint2.position.z);
                anim.SetInteger("Walk", 2);
                transform.localScale = scaleRate;
                cc.SimpleMove(transform.forward * speed * 0.5f);
                // doonce limits the "opendoor" tween to one show per passenger, and only the
                // passenger with index 1 triggers it.
                if(index==1&&doonce)
                {
                    doonce = false;
                    UITween.ShowTween("opendoor");
                }
                // hasInCar is set 0.1 s before deactivation; every call on this leg schedules
                // another such pair of delayed calls.
                DOVirtual.DelayedCall(delatDestory - 0.1f, () =>
                {
                    hasInCar = true;

                });
                DOVirtual.DelayedCall(delatDestory, () =>
                {

                    gameObject.SetActive(false);
                });
            }

        }
        else
        {
            // On the way out, the door tween is shown at the start of the walk. The passenger
            // moves at 0.6 of speed with scaleRate, then at 1.2 with its original scale after
            // reaching targetPoint.
            if (distance >= 0.2f && !isDoorOpen)
            {
                if (index == 1 && doonce)
                {
                    doonce = false;
                    UITween.ShowTween("opendoor");
                }
                transform.localScale = scaleRate;
                targetPosition = new Vector3(targetPoint.position.x, transform.position.y, targetPoint.position.z);
                anim.SetInteger("Walk", 2);
             
                cc.SimpleMove(transform.forward * speed*0.6f);
            }
            else
            {
                isDoorOpen = true;
                transform.localScale = oldScaleRate;
                targetPosition = new Vector3(targetPoint2.position.x, transform.position.y, targetPoint2.position.z);
                anim.SetInteger("Walk", 3);
                cc.SimpleMove(transform.forward * speed * 1.2f);
                DOVirtual.DelayedCall(delatDestory2 - 0.1f, () =>
                {
                    hasInCar = true;

                });
                DOVirtual.DelayedCall(delatDestory2, () =>
                {

                    gameObject.SetActive(false);
                });
            }

        }
        transform.LookAt(targetPosition);
    }
}
