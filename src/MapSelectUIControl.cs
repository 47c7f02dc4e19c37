/*
 * Holds only a serialized background object reference; no behaviour.
 */
using UnityEngine;

public class MapSelectUIControl : MonoBehaviour
{
    public GameObject bgObj;
}
