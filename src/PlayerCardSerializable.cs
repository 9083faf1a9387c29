/*
 * Holds the player's upgrade levels, cash, shoot points and mission-unlock progress, and stores
 * each of these fields in PlayerPrefs under a key equal to its name. createForLevel builds a card
 * with every upgrade set to one level. deserialize treats the "shipLevel" key as the marker that a
 * save exists. unlockNextLevel reads the chosen group and mission from PlayerPrefs, advances the
 * progress fields and saves the card at once.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCardSerializable : PlayerCard {
	public int shipLevel;
	public int shipUpgradeLevel;
	public int atackCostLevel;
	public int unitRecreationTimeLevel;
	public int unitIncreaselevel;
	public int maxPlanetLevel;
	
	public int canonPowerLevel;
	public int canonDistanceLevel;
	public int canonReloadLevel;
	public bool planetsCanShoot;
	public int shootPoints;
	
	public int bigCanonLevel;
	public int disiseProtectionLevel;
	public int disiseTimeLevel;
	
	public float cash;
	
	public int currentLevGroup;
	/// <summary>
	/// unlockNextLevel increments this, and it is reset when progress moves to the next group.
	/// </summary>
	public int maxLevInGroup = 1; // equal to number mission in group 1. Why? It's just debug value for opening new stuff

	/// <summary>
	/// Sets every upgrade level and shootPoints to 0 on the given card; cash, planetsCanShoot and
	/// unlock progress keep their values.
	/// </summary>
	public static void setDebugValue (PlayerCardSerializable res) {
		int lev = 0;
		
		res.shipLevel = lev;
		res.shipUpgradeLevel = lev;
		res.atackCostLevel = lev;
		res.unitRecreationTimeLevel = lev;
		res.unitIncreaselevel = lev;
		res.maxPlanetLevel = lev;
		
		res.canonPowerLevel = lev;
		res.canonDistanceLevel = lev;
		res.canonReloadLevel = lev;
		res.shootPoints = lev*500;
		
		res.bigCanonLevel = lev;
		res.disiseProtectionLevel = lev;
		res.disiseTimeLevel = lev;		
	}
	
	/// <summary>
	/// For level 2, every level becomes 2 and shootPoints becomes 1000; cash stays 0,
	/// planetsCanShoot stays false and progress stays at group 0 with maxLevInGroup 1.
	/// </summary>
	public static PlayerCardSerializable createForLevel (int level) {
		PlayerCardSerializable res = new PlayerCardSerializable();
		
		res.shipLevel = level;
		res.shipUpgradeLevel = level;
		res.atackCostLevel = level;
		res.unitRecreationTimeLevel = level;
		res.unitIncreaselevel = level;
		res.maxPlanetLevel = level;
		
		res.canonPowerLevel = level;
		res.canonDistanceLevel = level;
		res.canonReloadLevel = level;
		res.shootPoints = level*500;
		
		res.bigCanonLevel = level;
		res.disiseProtectionLevel = level;
		res.disiseTimeLevel = level;
		return res;
	}
	
	public static PlayerCardSerializable deserialize() {
		PlayerCardSerializable res = new PlayerCardSerializable ();
		
		// Without the marker a default card is returned. With it, each key is read with the
		// field's default as a fallback, so a single missing key keeps its default.
		if (!PlayerPrefs.HasKey("shipLevel")) {
			return res;
		}
		
		res.shipLevel = PlayerPrefs.GetInt("shipLevel", res.shipLevel);
		res.shipUpgradeLevel = PlayerPrefs.GetInt("shipUpgradeLevel", res.shipUpgradeLevel);
		res.atackCostLevel = PlayerPrefs.GetInt("atackCostLevel", res.atackCostLevel);
		res.unitRecreationTimeLevel = PlayerPrefs.GetInt("unitRecreationTimeLevel", res.unitRecreationTimeLevel);
		res.unitIncreaselevel = PlayerPrefs.GetInt("unitIncreaselevel", res.unitIncreaselevel);
		res.maxPlanetLevel = PlayerPrefs.GetInt("maxPlanetLevel", res.maxPlanetLevel);
		
		res.canonPowerLevel = PlayerPrefs.GetInt("canonPowerLevel", res.canonPowerLevel);
		res.canonDistanceLevel = PlayerPrefs.GetInt("canonDistanceLevel", res.canonDistanceLevel);
		res.canonReloadLevel = PlayerPrefs.GetInt("canonReloadLevel", res.canonReloadLevel);
		// The bool is stored as 0 or 1; any nonzero stored value reads back as true.
		res.planetsCanShoot = PlayerPrefs.GetInt("planetsCanShoot", res.planetsCanShoot == false ? 0 : 1) == 0 ? false : true;
		res.shootPoints = PlayerPrefs.GetInt("shootPoints", res.shootPoints);
		
		res.bigCanonLevel = PlayerPrefs.GetInt("bigCanonLevel", res.bigCanonLevel);
		res.disiseProtectionLevel = PlayerPrefs.GetInt("disiseProtectionLevel", res.disiseProtectionLevel);
		res.disiseTimeLevel = PlayerPrefs.GetInt("disiseTimeLevel", res.disiseTimeLevel);		
		res.cash = PlayerPrefs.GetFloat ("cash", res.cash);
		res.currentLevGroup = PlayerPrefs.GetInt ("currentLevGroup", res.currentLevGroup);
		res.maxLevInGroup = PlayerPrefs.GetInt ("maxLevInGroup", res.maxLevInGroup);
		
		return res;
	}
	
	/// <summary>
	/// Only sets values; nothing here calls PlayerPrefs.Save, so writing them to disk is left to
	/// Unity's own timing.
	/// </summary>
	public static void serialize (PlayerCardSerializable card) {
		PlayerPrefs.SetInt("shipLevel", card.shipLevel);
		PlayerPrefs.SetInt("shipUpgradeLevel", card.shipUpgradeLevel);
		PlayerPrefs.SetInt("atackCostLevel", card.atackCostLevel);
		PlayerPrefs.SetInt("unitRecreationTimeLevel", card.unitRecreationTimeLevel);
		PlayerPrefs.SetInt("unitIncreaselevel", card.unitIncreaselevel);
		PlayerPrefs.SetInt("maxPlanetLevel", card.maxPlanetLevel);
		
		PlayerPrefs.SetInt("canonPowerLevel", card.canonPowerLevel);
		PlayerPrefs.SetInt("canonDistanceLevel", card.canonDistanceLevel);
		PlayerPrefs.SetInt("canonReloadLevel", card.canonReloadLevel);
		PlayerPrefs.SetInt("planetsCanShoot", card.planetsCanShoot == false ? 0 : 1);
		PlayerPrefs.SetInt("shootPoints", card.shootPoints);
		
		PlayerPrefs.SetInt("bigCanonLevel", card.bigCanonLevel);
		PlayerPrefs.SetInt("disiseProtectionLevel", card.disiseProtectionLevel);
		PlayerPrefs.SetInt("disiseTimeLevel", card.disiseTimeLevel);				
		PlayerPrefs.SetFloat ("cash", card.cash);
		PlayerPrefs.SetInt("currentLevGroup", card.currentLevGroup);
		PlayerPrefs.SetInt("maxLevInGroup", card.maxLevInGroup);		
	}
	
	public int getShipLevel() {
		return shipLevel;
	}
	public int getShipUpgradeLevel() {
		return shipUpgradeLevel;
	}
	public int getAtackCostLevel() {
		return atackCostLevel;
	}
	public int getUnitRecreationTimeLevel() {
		return unitRecreationTimeLevel;
	}
	public int getUnitsIncreaseLevel() {
		return unitIncreaselevel;
	}
	public int getPlayerMaxPlanetUnitsLevel() {
		return maxPlanetLevel;
	}
	
	public int getCanonPowerLevel() {
		return canonPowerLevel;
	}
	public int getCanonDistanceLevel() {
		return canonDistanceLevel;
	}
	public int getCanonReloadLevel() {
		return canonReloadLevel;
	}
	public bool canPlanetsCanShoot() {
		return planetsCanShoot;
	}
	/// <summary>
	/// Spends points only when enough remain. With 500 points, a request of 600 returns false and
	/// leaves 500, while a request of 200 leaves 300. The change is not saved here.
	/// </summary>
	public bool decreaseShoots (int required) {
		if (required > shootPoints) {
			return false;
		}
		shootPoints -= required;
		return true;
	}
	public int getBigCanonLevel() {
		return bigCanonLevel;
	}
	public int getDisiseProtectionLevel() {
		return disiseProtectionLevel;
	}
	public int getDisiseTimeLevel() {
		return disiseTimeLevel;
	}
	
	public void unlockNextLevel () {
		int recentLv = PlayerPrefs.GetInt("levelGroupChoosen");
		int missionNumber = PlayerPrefs.GetInt ("levelChoosen");
		
		// Finishing a mission in an earlier group than the current one unlocks nothing.
		if (recentLv < currentLevGroup) {
			return;
		}
		
		// Goes on only when the chosen mission is the newest unlocked one. With maxLevInGroup 3,
		// mission 2 gives 3, which is not below 3, so it continues; mission 1 gives 2 and returns.
		if ((missionNumber + 1) < maxLevInGroup) {
			return;
		}
		
		int checkedGroup = currentLevGroup;
		// The mission count comes from the key "levelInGroup" followed by the group number; if
		// that key is missing, GetInt returns 0.
		int mInGroup = PlayerPrefs.GetInt("levelInGroup" + checkedGroup);
		
		// When every mission in the group is unlocked, progress moves to the next group with one
		// mission open (0 then incremented), except at group 3, which stops. Example: group 1 with
		// 5 of 5 missions gives group 2 with maxLevInGroup 1.
		if (maxLevInGroup == mInGroup) {
			if (checkedGroup == 3) {
				return;
			}			
			checkedGroup++;
			currentLevGroup = checkedGroup;
			maxLevInGroup = 0;
		}
		maxLevInGroup++;
		
		PlayerCardSerializable.serialize((PlayerCardSerializable)this);
	}	
}
