/*
 * Links one road point to the following one.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
}
