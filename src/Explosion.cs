/*
 * Timed particle effect. Emission stops halfway through explosionTime, and the object is destroyed
 * once the full time has passed, both counted from Start.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public float explosionTime;
	private float planedExplosionTime;
	private float planedEmiterTurnOff;
	
	ParticleSystem ps;
	
	private bool turnedOff;
	void Start () {
		ps = (ParticleSystem) GetComponent(typeof(ParticleSystem));
		
		planedExplosionTime = Time.time + 	explosionTime;
		planedEmiterTurnOff = Time.time + explosionTime / 2;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time > planedExplosionTime) {
			Destroy(gameObject);
		}
		
		if(Time.time > planedEmiterTurnOff && !turnedOff) {
			// The flag makes sure emission is turned off only once. Example: with explosionTime 2
			// started at t = 10, emission stops after 11 and the object is destroyed after 12.
			turnedOff = true;
			turnOff();
		}
	}
	
	void turnOff() {
		ps.enableEmission = false;
	}
}
