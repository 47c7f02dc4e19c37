/*
 * Moves its own object through points in list order with one DOTween sequence, then calls back
 * once when the last move ends.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class CameraTween : MonoBehaviour
{
    public List<Transform> points = new List<Transform>();
    public float duration = 5;

    // Each point takes an equal share of the duration.
    public void Play(Action onEnd)
    {
        enabled = true;
        Sequence sequence = DOTween.Sequence();
        foreach (Transform point in points)
        {
            // Every leg gets duration / count seconds, e.g. 2 seconds over 2 points is 1 second
            // each.
            sequence.Append(transform.DOMove(point.position, duration / points.Count));
        }
        sequence.OnComplete(() => onEnd());
    }
}
