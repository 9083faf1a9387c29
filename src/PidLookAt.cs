/*
 * Turns a rigidbody toward target with two torques each physics step: one PID damps the current
 * spin, and the other pushes the forward axis toward the target.
 */
using UnityEngine;

public class PidLookAt : MonoBehaviour {
    public Transform target;
    private readonly VectorPid angularVelocityController = new VectorPid(33.7766f, 0f, 0.2553191f);
    private readonly VectorPid headingController = new VectorPid(2.244681f, 0f, 0.001f);
    void FixedUpdate() {
        handleLook();
    }
    private void handleLook() {
        Vector3 heading = (this.target.position - transform.position);
        Vector3 currentAngVelocity = GetComponent<Rigidbody>().angularVelocity * (-1);
        Vector3 ang_error = currentAngVelocity;
        Vector3 ang_correction = angularVelocityController.Update(ang_error, Time.deltaTime);
        GetComponent<Rigidbody>().AddTorque(ang_correction);
        Vector3 locSpaceHeading = transform.forward;
        // The cross product points along the axis that rotates forward toward heading; its length
        // grows with the angle and with distance, since heading is not normalized, and is zero
        // when the two are parallel.
        Vector3 diff = Vector3.Cross(locSpaceHeading, heading);
        Vector3 dir_errors = headingController.Update(diff, Time.deltaTime);
        GetComponent<Rigidbody>().AddTorque(dir_errors);
    }
    void Start() {
    }
    void Update() {
    }
}
