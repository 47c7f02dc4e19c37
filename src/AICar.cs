/*
 * Follows a linked chain of RoadPoint waypoints, turning toward the current one and moving on to
 * point.next within 3 units, while each physics step sets the forward velocity to 10 and pushes
 * the car down.
 */
using UnityEngine;

public class AICar : MonoBehaviour {
    public RoadPoint point;
    Vector3 oldRotation;
    Vector3 saveangle;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    if(point==null)
        {
            return;
        }
        // LookAt only supplies the target yaw; restoring the rotation lets RotateTowards turn the
        // car at most 100 degrees per second.
        oldRotation = transform.eulerAngles;
       
        transform.LookAt(point.transform);
        saveangle = transform.eulerAngles;

        transform.eulerAngles = oldRotation;
        saveangle.x = 0;
        saveangle.z = 0;
        
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler(saveangle), 100 * Time.deltaTime);
       
        if (Vector3.Distance(transform.position,point.transform.position)<3)
        {
            point = point.next;
        }


    }

    void FixedUpdate()
    {
        GetComponent<Rigidbody>().velocity = transform.forward*10;
        GetComponent<Rigidbody>().AddForce(-transform.up * 10000);

    }
}
