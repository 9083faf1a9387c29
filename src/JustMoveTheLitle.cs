/*
 * Makes the object wander around its starting position. Every inTime seconds, or when it reaches
 * its target, it picks a random point within randomSphereSize of the start and moves there
 * linearly from where it is.
 */
using UnityEngine;

public class JustMoveTheLitle : MonoBehaviour {

	private Vector3 target = Vector3.zero;
	private Vector3 startPosition;
	public float randomSphereSize;
	private Vector3 currentPositionCorrect;
	private float inTime = 2f;
	private float startTime;
	private Vector3 fromPosition;
	// Use this for initialization
	void Start () {
		startPosition = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		// target starts at zero, which forces the first pick. The Lerp factor runs from 0 to 1
		// over the 2 seconds, so the time check picks a new target just as the old one is reached.
		if(target == Vector3.zero || gameObject.transform.position == target || startTime + inTime < Time.time) {
			target = startPosition + Random.insideUnitSphere * randomSphereSize;
			startTime = Time.time;
			fromPosition = gameObject.transform.position;
		}
		
		Vector3 transformTo = Vector3.Lerp(fromPosition, target, (Time.time - startTime) / inTime);
		
		gameObject.transform.position = transformTo;
	}
	
}
