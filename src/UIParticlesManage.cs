using UnityEngine;

/// <summary>
/// single is set in Start, so callers during the first frame's Awake or before this Start will see
/// null.
/// </summary>
public class UIParticlesManage : MonoBehaviour
{
    public UiAnimation congratulationParticle;

    public static UIParticlesManage single;

    // Use this for initialization
    void Start()
    {
        single = this;
    }


    public void PlayParticle(Vector3 _position, UiAnimation _particle,Transform _parent=null)
    {
        GameObject guoshou = Instantiate(_particle.gameObject);
        guoshou.SetActive(true);
        guoshou.transform.position = _position;
        // The position is set before parenting, so the copy keeps the given world position under
        // _parent.
        guoshou.transform.parent = _parent;

        guoshou.GetComponent<UiAnimation>().PlayOnce(false);
    }
}
