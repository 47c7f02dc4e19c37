/*
 * Adds a non-looping AudioSource to its own object at Start, loads the click clip into it, and
 * receives pointer-down events through IPointerDownHandler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

 
 
public class ButtonSoundOnClick : MonoBehaviour, IPointerDownHandler
{
    public AudioClip click;
    AudioSource source;
    // Use this for initialization
    void Start()
    {
        source = gameObject.AddComponent<AudioSource>();
        source.clip = click;
        source.loop = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
    }
}
