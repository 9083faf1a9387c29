/*
 * Shows a big cannon shot that turns to face its target and plays the animation found in its
 * children. When that animation stops, it reports the target and shootUnits to the listener and
 * destroys itself.
 */
using UnityEngine;

public class BigCannonShoot : MonoBehaviour {

	public GameObject target;
	public int shootUnits;

	public interface BigCannonListener {
		void onShootCompleted(BigCannonShoot shoot, GameObject target, int shootUnits);
	}

	private BigCannonListener listener = null;
	
	private Animation anim;



	/// <summary>
	/// Only one listener is held; registering again replaces the previous one.
	/// </summary>
	public void registerListener(BigCannonListener listener) {
		this.listener = listener;
	}


	// Use this for initialization
	void Start () {
		transform.LookAt (target.transform.position, BattleContext.worldUp);
		anim = (Animation)GetComponentInChildren (typeof(Animation));
		anim.Play ();
	}
	
	// Update is called once per frame
	void Update () {

		if (!anim.isPlaying) {

			if (listener != null) {
				listener.onShootCompleted(this, target, shootUnits);
			}
			GameObject.Destroy (gameObject);
		}
	}
}
