/*
 * Keeps the object turned toward the first camera found while it spins about its own axis at
 * rayRotationSpeed degrees per second since the level loaded.
 */
using UnityEngine;

public class TurnFaceToCamera : MonoBehaviour {
	private GameObject cameraObj;
	public float rayRotationSpeed = 10;
	private Quaternion transformUp = Quaternion.AngleAxis(90, Vector3.right);
	private Quaternion rot = new Quaternion ();
	
	void Start () {
	
	}
	
	void Awake () {
		Camera cam = (Camera) FindObjectOfType(typeof(Camera));
		cameraObj = cam.gameObject;
	}

	void Update () {
		Quaternion rayRotQu = (Quaternion.AngleAxis (Time.timeSinceLevelLoad*rayRotationSpeed, Vector3.up));		
		rot.SetLookRotation (cameraObj.transform.position - gameObject.transform.position, Vector3.up);
		
		// Read right to left: the spin about Y comes first, then a 90° tilt about X, then the look
		// rotation toward the camera. After 9 s at speed 10, the spin is 90°.
		gameObject.transform.rotation = rot*(transformUp*rayRotQu);
	}
}
