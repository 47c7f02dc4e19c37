// Stand-in for the Standard Assets ImageEffects plug-in, plain: the Blur effect, only switched on and off (nothing is drawn).
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : MonoBehaviour
    {
    }
}
