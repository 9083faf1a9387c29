/*
 * Flies a ship rigidbody toward a target planet using PID controllers for velocity, spin damping
 * and heading, and grows and shrinks it along the way. Start adds it to the ships list of the
 * BattleContext on the "Context" object, caches the explosion prefabs and splits the first
 * distance into thirds for scaling. After steering, FixedUpdate checks the state: arrival hands
 * the units to the planet and destroys the ship after destroyDelay, while explode() leads to
 * effects, a notice to shipLaunchController and destruction after destroyDelay. Kamikaze ships ask
 * btlCtx.powerUp to destroy them near a strong enough enemy planet.
 */
using UnityEngine;
using System.Collections;

public class folowObject : TextedObjectScriptBase, Cannonable, orderArrow {
	
	/// <summary>
	/// Used only as the up vector for the first LookAt in Start.
	/// </summary>
	private static Vector3 worldUp = new Vector3(0, 0, -1);
	private static float destroyDistance = 4f; 
	
	public GameObject folowTarget;
	public Planet targetPlanet;
	private float destroyDelayStartTime;  
	public Vector3 scaleSpeed = new Vector3 (1.0f, 1.0f, 1.0f);
	public float maxSpeed = 10.0f;
	public float destroyDelay = 4.0f;
	public int unitsNumber = 10;
	
	private enum FollowState { Starting, Fying, Hiding, Hided, Destroing, Exploding, Exploded };
	
	
	private Rigidbody rigBody;
	public Fraction fraction;
	
	private float scaleMinFactor = 0.05f;
	private float scaleRangeFactor = 0.3f;
	private int scaleInParts = 3;
	private float shipComesDist = 1.0f;
	private bool isShipComes = false;
	
	private readonly VectorPid angularVelocityController = new VectorPid(33.7766f, 0f, 0.2553191f);
	private readonly VectorPid headingController = new VectorPid(2.244681f, 0.0f, 0.001f);
	private readonly VectorPid velocityController = new VectorPid(2f, 0f, 0.2f);
	private float explodingStartTime;	
	private GameObject explosionTemplate;
	private GameObject kamikazeExplosion;
	public bool infected = false;
	public bool kamikazze = false;
	
	private folowObject.FollowState currentState = FollowState.Starting;
	public ShipLaunchController shipLaunchController;
	
	private BattleContext btlCtx;
	
	public void setFraction (Fraction fraction) {
		this.fraction = fraction;
	}
	
	void Start () {
		GameObject ctxObj = GameObject.Find("Context");
		btlCtx = (BattleContext) ctxObj.GetComponent(typeof(BattleContext));
		btlCtx.ships.Add(this);		
		
		explosionTemplate = btlCtx.explosion;
		kamikazeExplosion = btlCtx.kamikazzeExplosion;
		
		rigBody = (Rigidbody) GetComponent(typeof(Rigidbody));
		
		transform.LookAt (folowTarget.transform.position, worldUp);
		Vector3 pos = transform.position;
		
		// With scaleInParts 3 this is a third of the starting distance; a 12-unit flight gives 4.
		distanceToFlyQuot = (((folowTarget.transform.position - pos).magnitude)/scaleInParts);
		
		target =  folowTarget.transform;
		// The ship starts invisible, and handleScaleByPos sets its first size on the first physics
		// step.
		transform.localScale = Vector3.zero;
		
		targetPlanet = (Planet)folowTarget.GetComponent(typeof(Planet));		
	}
	
	void Awake () {
		// Copies the fraction held at Awake time; setFraction later changes only this component's
		// field, not the Ring's.
		passFractionToRing ();
	}
	
	private bool destroyed = false;
	private bool exploded= false;
	
	private void passFractionToRing () {
		Ring r = (Ring) GetComponent(typeof(Ring));
		r.fraction = fraction;
	}
	
	private float distanceToFlyQuot;	
	public Transform target;
	public bool afterBigCannonShoot = false;
	 
	 private void handleVelocity (Vector3 desiredHeading) {
		
		// The target velocity is maxSpeed toward the target, and the PID force closes the gap to
		// the current velocity.
		Vector3 voa = desiredHeading.normalized * maxSpeed;
		Vector3 crv = rigBody.velocity; 
		Vector3 dr = (voa - crv);
		
		Vector3 pidForce = this.velocityController.Update(dr, Time.deltaTime);	
		rigBody.AddForce(pidForce);		 
	 }
	 
	 private void handleHeading (Vector3 desiredHeading) {
		Vector3 avCorrection = GetComponent<Rigidbody>().angularVelocity * -1f;
		
		Vector3 avForce = angularVelocityController.Update(avCorrection, Time.deltaTime);
		
		GetComponent<Rigidbody>().AddTorque(avForce);
		
		Vector3 wn = transform.forward;
		
		Vector3 headErr = Vector3.Cross(wn, desiredHeading);
		
		Vector3 headForce = headingController.Update(headErr, Time.deltaTime);		
		GetComponent<Rigidbody>().AddTorque(headForce);		 
	}
	
	private void handleScaleByPos (Vector3 desiredHeading) {
		float length = (desiredHeading).magnitude;
		// Length is the distance left. With distanceToFlyQuot 4: 10 left gives 2.5 and scale 0.35
		// × 0.5 = 0.175 (growing from 0 at launch), 6 left gives 0.35 at the middle, and 2 left
		// gives 0.05 + 0.15 = 0.2 (shrinking toward 0.05).
		float fpartLength = (length/distanceToFlyQuot);
		float scale;
			
		if (fpartLength < 1) {
			scale = scaleMinFactor + scaleRangeFactor*fpartLength;
		} else if (fpartLength < (scaleInParts-1)) { 
			scale = scaleMinFactor + scaleRangeFactor;
		} else { //  scaleInParts-1.. scaleInParts			
			scale =  (scaleMinFactor+scaleRangeFactor)*(scaleInParts-fpartLength);
		}
		// A ship launched at its target's own position gives 0/0 = NaN, and its scale is then left
		// unchanged.
		if (float.IsNaN(scale)) return;
		transform.localScale = scale*Vector3.one;
	}
	
	public bool isDisabled () {
		// The ship counts as disabled once it has arrived, is flagged destroyed, or is exploding
		// or exploded.
		if (isShipComes || destroyed || currentState == FollowState.Exploding || currentState == FollowState.Exploded) {
			return true;
		}
		return false;
	}
	
	void handleSelfDestroy (Vector3 desiredHeading) {
		if (exploded) {
			return;
		}
		float length = (desiredHeading).magnitude;
		// Self-destruction happens only when the planet holds at least as many units as the ship
		// carries and the ship is within 4 units.
		if (targetPlanet.units < unitsNumber) {
			return;
		}
		if (length < destroyDistance) {
			btlCtx.powerUp.destroyShip(this);
		}
	}
	
	void FixedUpdate () {
		
		Vector3 desiredHeading = (target.position - transform.position);		
		
		handleVelocity (desiredHeading);		
		handleHeading (desiredHeading);		
		
		// do not scale being destroied
		if (currentState != FollowState.Exploding && !isShipComes) {
			handleScaleByPos (desiredHeading);
		}
		
		// Kamikaze checks apply only against a planet of another fraction.
		if (kamikazze && fraction != targetPlanet.fraction) {
			handleSelfDestroy (desiredHeading);
		}
				
		// Arrival within 1 unit is handled once, because isShipComes blocks any repeat.
		if (!isShipComes && currentState != FollowState.Exploding && desiredHeading.magnitude < shipComesDist) {
			isShipComes = true;
			shipComes();
			hideText ();
			
			currentState = FollowState.Destroing;
			destroyDelayStartTime = Time.time;
			transform.localScale = Vector3.zero;
			
			// At 1% speed the hidden ship keeps drifting while the destroy delay runs.
			maxSpeed /= 100; // slow down ship to see how it proceed to the planet
		}
		
		if (currentState == FollowState.Exploding) {
			// explosionThrown makes the effects, the broadcast and the timer reset run once, even
			// if explode() is called again.
			if (!explosionThrown) {
				maxSpeed = 0;
				explosionThrown = true;
				throwExplosion ();
				broadcastExplosion();
				
				hideText ();
				transform.localScale = Vector3.zero;
				
				destroyDelayStartTime = Time.time;	
			}
			
			if ((Time.time - destroyDelayStartTime) > destroyDelay) {				
				shipExploded ();
			}
		}
		
		// The ship has already left btlCtx.ships in shipComes, so only the object is left to
		// destroy.
		if (currentState == FollowState.Destroing && ((Time.time - destroyDelayStartTime) > destroyDelay)) {
			destroyed = true;
			Object.Destroy (gameObject);
		}
		
	}
	
	void Update () {
	}
	
	public bool isKamikazze () {
		return kamikazze;
	}
	
	private bool explosionThrown = false;
	
	public override void refreshFractionColor () {
		if (shipLaunchController == null) {
			return;
		}
		// The enum value is used as an index, so both arrays need an entry for every fraction
		// value.
		int fracInd = (int)fraction;
		Color tc = shipLaunchController.fractionsColor[fracInd];
		Material tm = shipLaunchController.fractionsMaterial[fracInd];		
		changeTextColor (tc, tm);
	}

	private void throwExplosion () {
		
		GameObject _explosion =  Object.Instantiate(explosionTemplate) as GameObject;
		_explosion.transform.position = transform.position;	
		
		if (kamikazze) {
			GameObject _explosion2 =  Object.Instantiate(kamikazeExplosion) as GameObject;
			_explosion2.transform.position = transform.position;
		}
	}	
	
	private void broadcastExplosion () {
		shipLaunchController.shipExploded(gameObject, folowTarget);
		btlCtx.ships.Remove (this);
	}
	
	private void shipExploded () {
		destroyed = true;
		Object.Destroy (gameObject);
	}
	
	private void shipComes () {
		Planet planet = (Planet) folowTarget.GetComponent(typeof(Planet));

		if (planet != null) {
			planet.shipComes (gameObject, fraction, unitsNumber);
		}
		btlCtx.ships.Remove (this);

	}
	
	public override string getText () {
		return unitsNumber.ToString ();
	}
	
	public GameObject getGameObject () {
		// Returns null once the ship is flagged destroyed, so callers do not keep using a ship
		// that is being removed.
		return destroyed ? null: gameObject;
	}

	public int getUnits() {
		return unitsNumber;
	}
	
	public void changeUnits(int modifier){
		unitsNumber += modifier;
		// Clamped at zero, so 3 units changed by −5 gives 0; the label and the controller receive
		// the clamped value.
		if (unitsNumber < 0) {
			unitsNumber = 0;
		}
		changeText (unitsNumber.ToString());
		shipLaunchController.shipUnitsChanged(gameObject, unitsNumber);
	}
	
	public Fraction getFraction () {
		return fraction;
	}
	
	/// <summary>
	/// Returns true only on the first call; later calls still set the Exploding state again.
	/// </summary>
	public bool explode () {
		bool first;
		
		if (!exploded) {
			first = true;
			exploded = true;
		} else {
			first = false;
		}
		
		explodingStartTime = Time.time;
		currentState = FollowState.Exploding;
		return first;
	}
	
	public bool checkIfCanBeOrdered () {
		// impossible to select/order ship 
		return false;
	}
	public bool canBeOrderTarget () {
		return true;
	}
	
	public bool canBeAddedToOrder () {
		return false;
	}
	
	public void orderCompleted(ArrayList soruces, GameObject target) {		
		// can be only shot
		foreach (GameObject p in soruces) {
			// Sources without a BigCannon are skipped; each one that has it makes the controller
			// fire that cannon at this ship.
			BigCannon pb = (BigCannon) p.GetComponent(typeof(BigCannon));
			if (pb != null) {
				shipLaunchController.bigCannonShootToTheShip (pb, this);	
			}			
		}
	}
}
