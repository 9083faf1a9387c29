/*
 * Moves a projectile along its own axes at speed each frame, after Start turns it to face the
 * target. Without finishAtTarget, it is destroyed once timeToLive seconds have passed. With
 * finishAtTarget, it is destroyed within one unit of the target or once the target object is gone.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public Vector3 speed;
	public GameObject target;
	
	public float timeToLive;
	
	public bool finishAtTarget = false;
	
	float killafter;

	static Vector3 worldUp = new Vector3(0,0,-1);
	
	// Use this for initialization
	void Start () {
		killafter = Time.time + timeToLive;

		transform.LookAt(target.transform.position, worldUp);

	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate(speed * Time.deltaTime);

		if (!finishAtTarget) {
			if (Time.time > killafter) {
				GameObject.Destroy(gameObject);
			}
		} else {
			Vector3 distance;
			try {
				distance = transform.position - target.transform.position;
			} catch (MissingReferenceException) {
				GameObject.Destroy(gameObject);
				return;
			}
			if (distance.magnitude < 1) {
				GameObject.Destroy(gameObject);
			}
		}
		
	}
}
