/*
 * Spins each wheel about its local x axis by the angle that rolling at the body's forward speed
 * covers this frame.
 */
using UnityEngine;

public class WheelsAnimator : MonoBehaviour
{
    public Rigidbody body;
    public Transform[] wheels;
    public float wheelRadius = 0.5f;

    void Update()
    {
        // Negative when moving backwards, which turns the wheels the other way.
        float speed = transform.InverseTransformDirection(body.velocity).z;
        float angle = speed / wheelRadius * Mathf.Rad2Deg * Time.deltaTime;
        foreach (Transform wheel in wheels)
        {
            wheel.Rotate(angle, 0f, 0f);
        }
    }
}
