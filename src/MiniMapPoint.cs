using UnityEngine;

// A station's marker on the mini map.
public class MiniMapPoint : MonoBehaviour
{
}
