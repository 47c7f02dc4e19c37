/*
 * Mirrors player input onto the car's light objects and its reversing sound. Turn lights follow
 * the sign of the horizontal axis while the vertical axis is non-zero, brake lights stay on while
 * Jump is held, and a repeating reverse sound plays while the car backs up.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarLightsCtrl : MonoBehaviour {
    public GameObject[] breakLight;
    public GameObject[] rightLight;
    public GameObject[] leftLight;

    private bool isBackPlaying = false;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame

    void Update()
    {
        if (CrossPlatformInputManager.GetAxis("Horizontal")>0 && CrossPlatformInputManager.GetAxis("Vertical")!=0)
        {
            SetLightsOn(rightLight);
        }
        else
        {
            SetLightsOn(rightLight,false);
        }

        if (CrossPlatformInputManager.GetAxis("Horizontal") <0&& CrossPlatformInputManager.GetAxis("Vertical") != 0)
        {
            SetLightsOn(leftLight);
        }
        else
        {
            SetLightsOn(leftLight,false);
        }

        if (CrossPlatformInputManager.GetButton("Jump"))
        {
            SetLightsOn(breakLight);
        }
        else
        {
            SetLightsOn(breakLight, false);
        }
        // InverseTransformVector gives the velocity in the car's local frame, so a z below -2
        // means moving backward faster than 2 units per second.
        if (CrossPlatformInputManager.GetAxis("Vertical")<0 && transform.InverseTransformVector(GetComponent<Rigidbody>().velocity).z< -2)
        {
           // isBackPlaying stops InvokeRepeating from being started again every frame; the sound
           // starts after 0.1 s and repeats once per second until CancelInvoke.
           if(!isBackPlaying)
            {
                isBackPlaying = true;

                InvokeRepeating("PlayBackSound", 0.1f, 1);
            }
        }
        else
        {
            if(isBackPlaying)
            {
                isBackPlaying = false;
                CancelInvoke("PlayBackSound");
            }
        }

    }
    void PlayBackSound()
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySound3DAtVector3("CarBackSound", transform.position, 1, null, 0, null);
    }
    public void SetLightsOn(GameObject[] array ,bool isOn = true)
    {
        for (int i =0;i<array.Length;i++)
        {
            array[i].SetActive(isOn);
        }
    }
}
