// Stand-in for the Easy Traffic System plug-in, plain: the traffic asset's component (no members used).
using UnityEngine;

public class EasyTrafficSystem : MonoBehaviour
{
}
