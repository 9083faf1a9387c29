/*
 * Models a capturable planet. For its owning fraction it grows units over time, sends ships when
 * ordered, and turns arriving ships into reinforcement, loss or capture. It shows its count and
 * fraction color through the texted base class. Start takes ShipLaunchController, PowerUpsForces
 * and FightGui from the object named "Context", so it must run before Update or any ship arrival.
 * PowerUpsForces then supplies every rule value: recreation time, unit cap, growth, invasion and
 * launch sizes. Growth and changeUnits refresh the text and also report to
 * ShipLaunchController.planetUnitsChanged.
 */
using System.Collections;
using UnityEngine;
using Debug = UnityEngine.Debug;


public class Planet : TextedObjectScriptBase, Cannonable, PowerOpable, orderArrow {
	public float size = 1.0f;
	public int units = 10;
	public Fraction fraction;
	/// <summary>
	/// Base unit cap set in Start from size. The cap actually enforced is this value scaled by the
	/// owner's card in PowerUpsForces.whatIsPlanetMax.
	/// </summary>
	int maxUnits;

	public float createUnitTime = 2.0f;
	/// <summary>
	/// Time of the last growth tick, compared against createUnitTime each frame.
	/// </summary>
	float lastIncreaseTime;
	protected ShipLaunchController shipLaunchController;

	public bool infected = false;


	protected BattleContext btlCtx;
	public bool doNotIncrease;
	protected PowerUpsForces powersUp;

	private FightGui fightGui;

	public virtual void Awake() {
		btlCtx = (BattleContext) FindObjectOfType (typeof(BattleContext));
	}

	public bool isDisabled() {
		return false;
	}


	/// <summary>
	/// Shared by all planets: the growth proposal gains one unit per this much size, e.g. size 7
	/// proposes 1 + (int)(7/3) = 3.
	/// </summary>
	public static float sizeDividerForCreationSpeed = 3;
	public void Start() {
		var ctx = GameObject.Find("Context");
		shipLaunchController = (ShipLaunchController) ctx.GetComponent(typeof(ShipLaunchController));
		shipLaunchController.initializePlanet(gameObject);
		powersUp = (PowerUpsForces) ctx.GetComponent (typeof(PowerUpsForces));
		fightGui = (FightGui) ctx.GetComponent (typeof(FightGui));

		// Replaces the inspector value with the owner card's result (5 minus its recreation
		// level), so the inspector value is only the suggested input.
		createUnitTime = powersUp.getUnitRecreationTime (this, createUnitTime);
		
		lastIncreaseTime = Time.time;
		// For example, size 1 gives 50 + (int)(0.1 * 100) = 60, and size 2.5 gives 75.
		maxUnits = 50 + (int) (size / 10 * 100);
	}

	public override void refreshFractionColor()
	{

		// The fraction's integer value indexes both the color and material arrays, so each needs
		// an entry for every fraction.
		int fractionNumber = (int) fraction;
		var color = shipLaunchController.fractionsColor [fractionNumber];
		var material = shipLaunchController.fractionsMaterial [fractionNumber];
		
		changeTextColor(color, material);
	}


	public virtual void Update() {
		incrementUnits();
	}

	private void incrementUnits() {
		var timeFromPrevIncrease = Time.time - lastIncreaseTime;
		// Growth is gated to one tick per createUnitTime seconds, and neutral planets never grow.
		if (timeFromPrevIncrease < createUnitTime) {
			return;
		}
		if (fraction == Fraction.NEUTRAL) {
			return;
		}
		// The clock resets before the cap test, so a capped planet waits a full interval before
		// testing again.
		lastIncreaseTime = Time.time;
		

		// The strict comparison lets a planet sitting exactly at the cap grow once more,
		// overshooting by one addition.
		if (units > powersUp.whatIsPlanetMax(this, maxUnits)) {
			return;
		}
		var addition = 1 + (int) (size / sizeDividerForCreationSpeed);

		if (!doNotIncrease) {
			// The amount added is whatever powersUp returns, which can be negative for an infected
			// planet; that is why the count is clamped to zero just below.
			units += powersUp.howToIncreasePlanetUnits (this, addition);
		}
	
		
		if (units < 0) {
			units = 0;
		}	
		shipLaunchController.planetUnitsChanged (gameObject);

		refreshUnits ();

	}

	public virtual void refreshUnits() {
		changeText(getText());
	}

	public bool checkIfCanBeOrdered() {
		return fraction == Fraction.OWN;
	}

	public bool canBeOrderTarget ()
	{
		return true;
	}

	public bool canBeAddedToOrder ()
	{
		return fraction == Fraction.OWN;
	}

	public bool isKamikazze() {
		return false;
	}

	public void orderCompleted(ArrayList soruces, GameObject target) {
		// Launches one ship toward this planet from each ordered source.
		foreach(GameObject source in soruces) {
			if (source == gameObject) { // orders doesn't work for targeted planet
				continue;
			}
			shipLaunchController.launchShip(source, gameObject);
		}
		Debug.Log("platen receives order");
	}

	public virtual void shipComes(GameObject ship, Fraction fraction, int unitsNumber) {
		Debug.Log("ship comes");
		// The invading count passes through powersUp before combat is resolved.
		unitsNumber = powersUp.getRealInvasionUnits (this, ship, fraction, unitsNumber);
		var prevFraction = this.fraction;
		lock (this) {
			// Friendly ships add their units. A larger hostile force captures the planet and keeps
			// the surplus: 10 defenders hit by 15 leave 5 under the attacker. An equal or smaller
			// force only subtracts, so 10 against 10 leaves 0 with the owner unchanged.
			if (this.fraction == fraction) {
				units += unitsNumber;
			} else if (unitsNumber > units) {
				setFraction (fraction);
				units = unitsNumber - units;
			} else {
				units -= unitsNumber; 
			}
			// prevFraction lets powersUp detect a change of owner and re-register the planet.
			powersUp.updatePlanetAfterAtack (this, ship, prevFraction, fraction, unitsNumber);
			refreshUnits ();
			shipLaunchController.shipComes (ship, gameObject, unitsNumber, fraction);
		}
	}


	public void setFraction(Fraction fraction) {
		this.fraction = fraction;
		refreshFractionColor();
	}

	public override string getText ()
	{
		return "" + units;
	}





	/// <summary>
	/// Sends half of what remains after the attack cost. With 21 units and cost 0, 10 are sent and
	/// 11 stay; with 1 unit the half rounds to 0 and nothing is sent or taken.
	/// </summary>
	public int takeShipUnits(int atackCost) {
		var decreaseUnits = (units - atackCost) / 2;
		if (decreaseUnits == 0) {
			return 0;
		}
		
		powersUp.getAtackCount (this, decreaseUnits);
		var remains = units - decreaseUnits;
		// powersUp may adjust the remaining count; the attack cost is then subtracted from the
		// adjusted value.
		remains = powersUp.getPlanetUnitsAfterLaunch (this, decreaseUnits, remains);
		units = remains;
		units -= atackCost;
		refreshUnits();
		return decreaseUnits;
	}



	public GameObject getGameObject ()
	{
		return gameObject;
	}

	public int getUnits ()
	{
		return units;
	}

	/// <summary>
	/// Adds a signed modifier and clamps the result at zero, e.g. 3 units with -5 leaves 0.
	/// </summary>
	public void changeUnits (int modifier)
	{
		units += modifier;
		if (units < 0) {
			units = 0; 
		}
		refreshUnits();
		shipLaunchController.planetUnitsChanged (gameObject);
	}



	public Fraction getFraction ()
	{
		return fraction;
	}


	public bool explode() {
		return false;
	}

}
