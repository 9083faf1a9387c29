/*
 * Steers a rigidbody toward a randomly chosen target on each physics step. FixedUpdate picks a new
 * target once the object is close to the current one. One PID then turns the vector to the target
 * into a force toward maxSpeed, and two more PIDs apply torque: one damps spin and one turns the
 * forward axis toward the target. New targets lie roughly ahead of the current velocity, between
 * half and one maxDistFromCenter from the world origin.
 */
using UnityEngine;

public class GoThere : MonoBehaviour
{
    public Vector3 taretPlace;

    private Rigidbody rigBody;
    public float distToChangeDestination;
    public float maxDistFromCenter;
    public float maxSpeed = 5;


    /// <summary>
    /// Each controller keeps its own integral and last error, so each must be fed only one kind of
    /// error.
    /// </summary>
    readonly VectorPid angularVelocityController = new VectorPid(0.005f, 0.0f, 0.005f);
    readonly VectorPid headingController = new VectorPid(0.005f,  0.0f, 0.005f);
    /// <summary>
    /// Only the velocity controller has an integral term, which works off steady drift away from
    /// the target speed.
    /// </summary>
    readonly VectorPid velocityController = new VectorPid(0.1f, 0.0005f, 0.02f);

    // Use this for initialization
    void Start()
    {
        rigBody = (Rigidbody)GetComponent(typeof(Rigidbody));
        randomizePlace();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void handleVelocity(Vector3 desiredHeading)
    {
        var normalizeDesiredHeading = desiredHeading.normalized;
        var desiredVelocity = normalizeDesiredHeading * maxSpeed;
        var currentVelocity = rigBody.velocity;
        // The error is desired minus current velocity; for example, heading (3,0,4) with maxSpeed
        // 5 and a body at rest gives the whole (3,0,4) as error.
        var error = desiredVelocity - currentVelocity;
        var velocityCorrection = velocityController.Update(error, Time.deltaTime);
        rigBody.AddForce(velocityCorrection);
    }

    void handleHeading(Vector3 desiredHeading)
    {
        // The negated angular velocity is used as the error, so this first torque only damps
        // spinning.
        var currentHeading = GetComponent<Rigidbody>().angularVelocity * -1;
        var angularErrorCorrection = angularVelocityController.Update(currentHeading, Time.deltaTime);
        GetComponent<Rigidbody>().AddTorque(angularErrorCorrection);
        var myHeading = transform.forward;
        // The cross product points along the axis that turns forward toward the target;
        // desiredHeading is not normalized, so this error also grows with distance to the target.
        var headingError = Vector3.Cross(myHeading, desiredHeading);
        var errorCorrection = headingController.Update(headingError, Time.deltaTime);
        GetComponent<Rigidbody>().AddTorque(errorCorrection);
    }

    void randomizePlace()
    {
        Vector3 preferedDirection;
        Vector3 vel = GetComponent<Rigidbody>().velocity;
        // Doubling the velocity direction before adding a random point in the unit sphere biases
        // the new direction forward; at rest the normalized velocity is zero and the direction is
        // purely random.
        preferedDirection = (vel.normalized *2 + UnityEngine.Random.insideUnitSphere).normalized;
        // The factor (1 + value) * 0.5 ranges from 0.5 to 1 times maxDistFromCenter, measured from
        // the world origin rather than from the object.
        taretPlace = preferedDirection * (1 + UnityEngine.Random.value) * maxDistFromCenter * 0.5f;
    }

    void handleDestinationChange()
    {
        // Squared distance is compared with distToChangeDestination, so that field is in squared
        // units: 4 means within 2 units.
        if ((transform.position - taretPlace).sqrMagnitude > distToChangeDestination)
        {
            return;
        }
        randomizePlace();
    }

    void FixedUpdate()
    {
        handleDestinationChange();
        var desiredHeading = taretPlace - transform.position;
        handleVelocity(desiredHeading);
        handleHeading(desiredHeading);
    }
}
