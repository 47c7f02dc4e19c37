/*
 * Walks a dancer forward along its facing with a tween and can find the ground point under a
 * position.
 */
using DG.Tweening;
using UnityEngine;

public class DancePeople : MonoBehaviour
{
    public float walkDistance = 5;
    public float walkTime = 5;

    public Vector3 GetGroundPosition(Vector3 p)
    {
        RaycastHit hit;
        // The line runs from 10 above to 50 below. If it hits nothing, the point comes back
        // unchanged.
        if (Physics.Linecast(p + Vector3.up * 10, p - Vector3.up * 50, out hit))
        {
            return hit.point;
        }
        return p;
    }

    public void WalkToForward()
    {
        Animator animator = GetComponent<Animator>();
        if (animator != null)
        {
            animator.SetInteger("Walk", 1);
        }
        // The target is walkDistance along the forward direction in world space, reached in
        // walkTime seconds.
        transform.DOMove(transform.position + transform.forward * walkDistance, walkTime);
    }
}
