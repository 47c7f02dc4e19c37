// Stand-in for the ads SDK plug-in, plain: the base of components that receive ad results.
using UnityEngine;

public class SDKComponent : MonoBehaviour
{
    public virtual void OnRewardAdCompleted()
    {
    }
}
