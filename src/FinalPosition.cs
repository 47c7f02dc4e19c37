/*
 * Empty marker component; the reward fly animations search the scene for it as their destination.
 */
using UnityEngine;

public class FinalPosition : MonoBehaviour
{
}
