/*
 * Ring effect attached to a planet. Once a deadline passes, it destroys itself and reports the
 * target planet to a listener. initializeForParent parents and places the ring, initializeDisize
 * arms the deadline, and updateTime pushes the deadline forward.
 */
using UnityEngine;

public class DisRing : MonoBehaviour {	
	
	private DisiseListener listener;
	
	/// <summary>
	/// A negative value means the ring is not armed, so Update leaves a ring that was only parented
	/// alone.
	/// </summary>
	private float timeToLive = -1;
	
	private Planet target;
	
	public Vector3 corection = new Vector3(-4, -4, 0);
	
	public interface DisiseListener {
		void onDisiseFinish(Planet planet);
	}
	
	public void initializeForParent(GameObject parent) {
		this.gameObject.transform.parent = parent.transform;		
		// Places the ring at the parent's origin, shifted by corection in local space, at unit
		// local scale.
		this.gameObject.transform.localPosition = Vector3.zero + corection;
		this.gameObject.transform.localScale = Vector3.one;
	}
	
	public void initializeDisize(float liveTime, Planet target, DisiseListener listener) {
		this.listener = listener;
		this.timeToLive = Time.time + liveTime;
		this.target = target;
	}

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
		if(timeToLive > 0 && Time.time > timeToLive) {
			// Destroy takes effect at the end of the frame, so the listener call that follows
			// still runs this frame.
			Destroy(gameObject);		
			if(listener != null) {
				listener.onDisiseFinish(target);
			}
		}
	}
	
	public void updateTime(float liveTine) {
		timeToLive = Time.time + liveTine;
	}
}
