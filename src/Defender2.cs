/*
 * Planet that turns garrison units into bullets. Each time units exceed unitsNumberToReload, that
 * many units are spent to add bulletsToReload bullets. Its label shows units, progress toward the
 * next reload, and the bullet count.
 */
using UnityEngine;

public class Defender2 : Planet {

	public int bullets;
	public float shootTime;
	public int shootPower;
	public int unitsNumberToReload;
	public int bulletsToReload;

	public override string getText() {
		// Progress uses integer math: 30 units with a reload cost of 40 shows 30*100/40 = 75%.
		// unitsNumberToReload must be nonzero here.
		return "   " + units + " (" + units * 100 / unitsNumberToReload + "%)\n       " + bullets;
	}

	public override void refreshUnits() {
		// The check is strictly greater, so holding exactly unitsNumberToReload units does not
		// reload. Each call reloads at most once, even if units would cover several reloads.
		if(units > unitsNumberToReload) {
			units = units - unitsNumberToReload;
			bullets += bulletsToReload;
			powersUp.updatePlanetAfterUnitsChange(this);
			base.refreshUnits();
			shipLaunchController.updatePlanetAfterUnitsChanged(gameObject);
		} else {
			base.refreshUnits();
		}
	}

	public override void shipComes(GameObject ship, Fraction fraction, int unitsNumber) {
		Fraction before = this.fraction;
		base.shipComes(ship, fraction, unitsNumber);
		// Capture by another fraction empties the bullets; either way the label is refreshed and
		// a reload may follow.
		if(this.fraction != before) {
			bullets = 0;
		}
		refreshUnits();
	}
}
