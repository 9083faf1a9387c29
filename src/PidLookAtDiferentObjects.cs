/*
 * Turns a rigidbody toward a point with two PID controllers: one brakes its spin, the other
 * applies torque from the cross product of its forward axis and the direction to the target. Awake
 * collects the objects tagged "LookAt" and builds both controllers from the velPID and headPID
 * gains, which replace the field initializers. FixedUpdate picks a new random target every
 * objectUpdateFreq seconds.
 */
using UnityEngine;

public class PidLookAtDiferentObjects : MonoBehaviour {
	public Vector3 target;
	public Vector3 velPID;
	public Vector3 headPID;
	private VectorPid angularVelocityController = new VectorPid (0.005f, 0.005f, 0.005f);
	private VectorPid headingController = new VectorPid (0.005f, 0.005f, 0.005f);
	public float objectUpdateFreq = 4f;
	
	private GameObject[] objectsToLook;
	private float nextObjectUpdateTime;
	
	void Awake () {
		objectsToLook = GameObject.FindGameObjectsWithTag ("LookAt");
		updateLookTarget ();	
		
		angularVelocityController = new VectorPid (velPID.x, velPID.y, velPID.z);
		headingController = new VectorPid (headPID.x, headPID.y, headPID.z);
	}

	void FixedUpdate () {
		// nextObjectUpdateTime starts at 0, so the first FixedUpdate picks a target at once.
		if (nextObjectUpdateTime < Time.time)
		{
			nextObjectUpdateTime = Time.time + objectUpdateFreq;
			updateLookTarget();
		}		
		
		handleLook ();
	}	
	
	private void handleFollowPressed () {
		if (!Input.GetMouseButton(0)) {
			return;
		}
		Ray r = Camera.main.ScreenPointToRay(Input.mousePosition);
		target = r.GetPoint(50);
	}
	
	private void updateLookTarget() {
		// Random.value can return 1.0, so the index is kept below Length; with no "LookAt" object
		// the target stays as it is.
		if (objectsToLook.Length == 0) {
			return;
		}
		// With 3 objects, Random.value 0.5 gives index 1, and 1.0 gives 3, which is clamped to 2.
		int tg = System.Math.Min((int) (objectsToLook.Length*Random.value), objectsToLook.Length - 1);
		target = objectsToLook[tg].transform.position;
	}
	
	private void handleLook () {		
		Vector3 desiredHeading = target - transform.position;

		// The error is the negated spin, so this controller always pushes the angular velocity
		// toward zero.
		Vector3 avCorrection = GetComponent<Rigidbody>().angularVelocity * -1f;
		
		Vector3 avForce = angularVelocityController.Update(avCorrection, Time.deltaTime);
		
		GetComponent<Rigidbody>().AddTorque(avForce);
		
		Vector3 wn = transform.forward;
		
		// desiredHeading is not normalized, so the torque grows with both the angle off target and
		// the distance; the cross product's direction gives the turning axis.
		Vector3 headErr = Vector3.Cross(wn, desiredHeading);
		
		Vector3 headForce = headingController.Update(headErr, Time.deltaTime);		
		
		GetComponent<Rigidbody>().AddTorque(headForce);
	}
	
}
