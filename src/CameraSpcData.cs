using UnityEngine;

public class CameraSpcData : MonoBehaviour {

    /// <summary>
    /// Names of camera views.
    /// </summary>
    public string[] list;
	// Use this for initialization
	void Awake () {
	
	}
}
