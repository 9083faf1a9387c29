/*
 * Drives a cannon planet that picks a target every aimingInterval seconds from the
 * ShootingController's cannonableToShootTask table. It fires by completing an order on the
 * target's orderArrow, with this cannon as the only source. Neutral cannons never aim, and
 * own-side cannons aim only when automatic is set.
 */
using UnityEngine;
using System.Collections;

public class BigCannon : Planet {

	public float aimingInterval = 1f;
	
	public bool automatic = false;
	
	private float nextAiming = 0;
	
	private ShootingController shootCtrl;

	public bool prefferShootingLeech = false;

	private Cannonable lastTarget = null;

	// Use this for initialization
	void Start () {
		base.Start ();

		shootCtrl = (ShootingController) FindObjectOfType (typeof (ShootingController));
	}
	
	// Update is called once per frame
	public void Update () {
		base.Update ();

		if (fraction == Fraction.NEUTRAL) {
			return;
		}

		if (fraction == Fraction.OWN && !automatic) {
			return;
		}

		// nextAiming starts at 0, so the first aim happens on the first Update that passes the
		// fraction checks.
		if (nextAiming < Time.time) {
			aim ();
			nextAiming = Time.time + aimingInterval;
		}
	}
	
	private void aim() {
		int units = 0;
		Cannonable target = null;

		Hashtable ht = shootCtrl.cannonableToShootTask;
		foreach (DictionaryEntry currentTask in ht) {
			Cannonable potentialTarget = (Cannonable)currentTask.Key;
			int targetUnits = potentialTarget.getUnits();

			if (prefferShootingLeech) {
				// ignore recently shoot leech
				if(potentialTarget == lastTarget) {
					lastTarget = null;
					continue;
				}

				// An enemy, non-neutral Leech with more than 12 units ends the scan at once,
				// replacing any fleet picked earlier in the table's iteration order.
				if (potentialTarget is Leech && potentialTarget.getFraction() != fraction && potentialTarget.getFraction() != Fraction.NEUTRAL && targetUnits > 12) {
					target = potentialTarget;
					break;
				}

			}
			if (potentialTarget is folowObject && potentialTarget.getFraction() != fraction) {
				folowObject objToShoot = (folowObject)potentialTarget;

				// Fleets already marked as hit by a big cannon shot are never picked.
				if(objToShoot.afterBigCannonShoot) {
					continue;
				}

				// Otherwise keep the other sides' fleet with the most units; with units starting at
				// 0, empty fleets are never chosen.
				if (targetUnits > units) {
					target = objToShoot;
					units = objToShoot.unitsNumber;
				}
			}
		}
		
		if (target == null) {
			return;
		}

		ArrayList src = new ArrayList();
		src.Add (gameObject);

		orderArrow arrow = (orderArrow) target.getGameObject ().GetComponent (typeof (orderArrow));
		
		// A target without an orderArrow is dropped with no shot, and lastTarget stays unchanged.
		if (arrow == null) {
			return;
		}

		lastTarget = target;
		arrow.orderCompleted(src, target.getGameObject());
	}
}
