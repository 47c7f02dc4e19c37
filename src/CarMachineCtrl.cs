/*
 * Drives the bus's rigidbody from the cross-platform axes on every physics step. The vertical axis
 * scales the speed up to topSpeed and the horizontal axis turns. An engine toggle and
 * CarParkGameRule's CarControl flag both gate the input.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarMachineCtrl : MonoBehaviour
{
    public float speed;
    public float topSpeed = 15;
    public float turnSpeed = 60;
    public GameObject carControlUi;
    bool engineOn;

    public void KillOrStartEngine()
    {
        // The engine starts off, so the first call starts it and the next stops it.
        engineOn = !engineOn;
    }

    void FixedUpdate()
    {
        // With the engine off or control taken away the input reads as released, so the bus stops.
        bool drive = engineOn && CarParkGameRule.single.CarControl;
        speed = drive ? CrossPlatformInputManager.GetAxis("Vertical") * topSpeed : 0;
        if (drive && speed != 0)
        {
            // Sign(speed) flips steering in reverse. The turn is scaled per second, e.g. 60
            // degrees per second at full lock.
            transform.Rotate(0, CrossPlatformInputManager.GetAxis("Horizontal") * turnSpeed * Time.deltaTime * Mathf.Sign(speed), 0);
        }
        Rigidbody body = GetComponent<Rigidbody>();
        Vector3 velocity = transform.forward * speed;
        // The vertical velocity is kept so gravity still acts.
        velocity.y = body.velocity.y;
        body.velocity = velocity;
    }
}
