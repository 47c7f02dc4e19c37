/*
 * Spawns UI particle effects through a static instance that Start stores in single, so callers
 * need Start to have run first. PlayParticle clones the given UiAnimation, places and parents it,
 * then plays it once.
 */
using UnityEngine;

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
        GameObject particle = Instantiate(_particle.gameObject);
        particle.SetActive(true);
        particle.transform.position = _position;
        particle.transform.parent = _parent;

        particle.GetComponent<UiAnimation>().PlayOnce(false);
    }
}
