/*
 * Holds a rigidbody near a target point by applying a VectorPid's output as force each physics
 * step, and from time to time moves that target to a random point within maxDist of the captured
 * origin.
 */
using UnityEngine;
using System;

public class PidKeepPos : MonoBehaviour {
	public float pfactor = 10.7766f;
	public float dfactor = 2.553191f;
	public float ifactor;
	
	VectorPid posPid;
	
	public float minFreq ;
	public float maxFreq ;
	public float maxDist ;
	
	private Vector3 posToKeep;
	
	public Vector3 originalPosToKeep;
	
	
	private float nextPosChange;
	
	public bool pidEnabled = true;
	
	private bool hasFixedPos;
	
	/// <summary>
	/// Only the first call captures the position; later calls just re-enable the PID with the
	/// earlier target. The capture in Start does not set hasFixedPos.
	/// </summary>
	public void fixPrevPos() {
		if (!hasFixedPos) {
			hasFixedPos=true;
			fixCurrentPos();
		}

		pidEnabled = true;
	}
	
	public void fixCurrentPos() {
		posToKeep = gameObject.transform.position;
		originalPosToKeep = posToKeep;
		pidEnabled = true;
	}
	
	public void turnOffPid() {
		pidEnabled = false;
	}
	
	void Start () {
		// Gains are read once here, so inspector changes made after Start do not reach the PID.
		posPid = new VectorPid(pfactor, ifactor, dfactor);		
	
		nextPosChange = Time.time;
		
		
		if (pidEnabled) {
			fixCurrentPos();
		}
	}
	
	void FixedUpdate () {
		
		
		if (!pidEnabled) {
			return;
		}
		
		handlePosRandomize();
		
		Vector3 error = posToKeep - gameObject.transform.position;
		Vector3 acceleration = posPid.Update(error, Time.deltaTime);

		
		
		gameObject.GetComponent<Rigidbody>().AddForce(acceleration);
	}

	
	private void handlePosRandomize() {
		if (Time.time > nextPosChange) {
			
			// Interval in seconds, uniform between minFreq and maxFreq; 1 and 3 with Random.value
			// 0.5 give 2.
			float nextInter = (maxFreq - minFreq)*UnityEngine.Random.value + minFreq;
			
			
			nextPosChange = Time.time + nextInter;
			
			Vector3 newRandomDiff = UnityEngine.Random.insideUnitSphere * maxDist;
			
			posToKeep = originalPosToKeep + newRandomDiff;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
