/*
 * Exposes a player's upgrade levels for ships, units, planet cannons and other options, plus two
 * calls about planet shots.
 */
using UnityEngine;

public interface PlayerCard {

	int getShipLevel();
	int getShipUpgradeLevel();
	int getAtackCostLevel();
	
	int getUnitRecreationTimeLevel();
	int getUnitsIncreaseLevel();
	int getPlayerMaxPlanetUnitsLevel();

	int getCanonPowerLevel();
	int getCanonDistanceLevel();
	int getCanonReloadLevel();

	bool canPlanetsCanShoot();
	bool decreaseShoots(int required);

	int getBigCanonLevel();
	int getDisiseProtectionLevel();
	int getDisiseTimeLevel();
}
