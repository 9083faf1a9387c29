/*
 * Each frame, points this object at target, using wordUpVect as up.
 */
using UnityEngine;

public class LookAtTest : MonoBehaviour {

	public GameObject target;
	
	public Vector3 wordUpVect;
	
	void Start () {
		
	}
	void Update () {
		this.transform.LookAt(target.transform.position, wordUpVect);
	}
}
