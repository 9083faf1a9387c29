/*
 * Keeps shop items and the player card in step. initialize indexes items by itemName and places
 * five ships, found by fixed names, into ships in index order matching playerCard.shipLevel;
 * mapCardToItems copies card levels into the items and sets which entries are hidden or for sale.
 * handleBuy applies a purchase to the card by item name and then remaps, so initialize must run
 * before either of them.
 */
using UnityEngine;
using System.Collections;

public class ShopMapper {
	public ShopItemBundle[] items;
	
	public PlayerCardSerializable playerCard;
	
	public ShopItemBundle[] ships = new ShopItemBundle[5];
	
	Hashtable byName = new Hashtable();

	public void mapCardToItems() {
		mapShipsToItems();
		
		//weapons
		mapOthers();
	}
	
	public void initialize() {
		foreach (ShopItemBundle item in items) {
			// When names repeat, the first item wins, which avoids the duplicate-key exception
			// from Hashtable.Add.
			if (byName.ContainsKey(item.itemName)) {
				continue;
			}
			byName.Add(item.itemName, item);
		}	
		
		//ship ninja
		ships[0] = findItem("ninja");
		//warrior
		ships[1] = findItem("warrior");
		//cobra
		ships[2] = findItem("cobra");
		//eagle
		ships[3] = findItem("eagle");
		//tiger
		ships[4] = findItem("tiger");
	}
	
	/// <summary>
	/// A known item matching none of the names below changes nothing on the card but still triggers
	/// a remap.
	/// </summary>
	public void handleBuy(string itemName) {
		ShopItemBundle item = findItem(itemName);
		
		if (item.isShip) {
			handleShipBuy(item);
		} else if (item.itemName.Equals("shoot distance")) {
			playerCard.canonDistanceLevel ++;
		} else if (item.itemName.Equals("bullets")) {
			// Bullets add 50 shots rather than a level; mapOthers shows the count in upgradeDesr.
			playerCard.shootPoints += 50;
		} else if (item.itemName.Equals("shoot power")) {
			playerCard.canonPowerLevel ++;
			playerCard.canonReloadLevel ++;
		} else if (item.itemName.Equals("big cannon")) {
			playerCard.bigCanonLevel ++;
		} else if (item.itemName.Equals("disease atack")) {
			playerCard.disiseTimeLevel ++;
		} else if (item.itemName.Equals("protection")) {
			playerCard.disiseProtectionLevel ++;
		} else if (item.itemName.Equals("population")) {
			playerCard.maxPlanetLevel ++;
		} else if (item.itemName.Equals("growth")) {
			playerCard.unitIncreaselevel ++;
			playerCard.unitRecreationTimeLevel ++;
		}
		
		
		
		mapCardToItems();
	}
	
	public int findShip(ShopItemBundle ship) {
		for (int i=0;i<ships.Length;i++) {
			if (ships[i] == ship) {
				return i;
			}
		}
		// A bundle that is not among the ships maps to index 0.
		return 0;
	}
	
	public void handleShipBuy(ShopItemBundle shipBundle) {
		int selBundle = findShip(shipBundle);
		int curBundle = playerCard.shipLevel;
		
		
		// Switching ships sets atackCostLevel to the ship index and restarts upgrades at 0; buying
		// the ship already owned raises its upgrade level by one.
		if (selBundle != curBundle) {
			playerCard.shipLevel = selBundle;
			
			playerCard.atackCostLevel = selBundle;
			playerCard.shipUpgradeLevel = 0;
		} else {
			playerCard.shipUpgradeLevel = shipBundle.currentLevel + 1;
		}
		
		// Only index 4, the last ship, turns on planet shooting.
		if (selBundle >= 4) {
			playerCard.planetsCanShoot = true;
		}
		
	}

	public void mapOthers() {
		ShopItemBundle ShootDist = findItem("shoot distance");
		ShopItemBundle bullets = findItem("bullets");
		ShopItemBundle shootPower = findItem("shoot power");
		ShopItemBundle bigCannnon = findItem("big cannon");
		ShopItemBundle diseaseAttack = findItem("disease atack");
		ShopItemBundle protection = findItem("protection");
		ShopItemBundle population = findItem("population");
		ShopItemBundle growth = findItem("growth");
		
		ShootDist.currentLevel = playerCard.canonDistanceLevel;
		bigCannnon.currentLevel = playerCard.bigCanonLevel;
		shootPower.currentLevel = playerCard.canonPowerLevel;
		diseaseAttack.currentLevel = playerCard.disiseTimeLevel;
		protection.currentLevel = playerCard.disiseProtectionLevel;
		population.currentLevel = playerCard.maxPlanetLevel;
		growth.currentLevel = playerCard.unitIncreaselevel;
		
		
		bullets.upgradeDesr = "No:" + playerCard.shootPoints;
	}
	
	/// <summary>
	/// Hashtable returns null for an unknown name, so callers get null in that case.
	/// </summary>
	public ShopItemBundle findItem(string name) {
		return (ShopItemBundle)byName[name];
	}
	
	public void mapShipsToItems() {
		int shipLevel = playerCard.shipLevel;
		
		int i;
		// With shipLevel 2, ships 0 and 1 are hidden, ship 2 is the owned upgradable one, and
		// ships 3 and 4 show as haveToBuy purchases.
		for (i = 0; i < shipLevel; i++) {
			ships[i].hideItem = true;
			
		}
		
		// shipLevel must be 0 to 4, the bounds of ships.
		ships[shipLevel].hideItem = false;
		ships[shipLevel].upgradable = true;
		ships[shipLevel].haveToBuy = false;
		ships[shipLevel].currentLevel = playerCard.shipUpgradeLevel;
	
		
		
		
		for (i = shipLevel + 1; i < ships.Length; i ++) {
			ships[i].hideItem = false;
			
			ships[i].upgradable = false;
			ships[i].haveToBuy = true;
			
		}
		
		ShopItemBundle ShootDist = findItem("shoot distance");
		ShopItemBundle bullets = findItem("bullets");
		ShopItemBundle shootPower = findItem("shoot power");
		
		// Bullets and shoot power appear from ship index 1, and shoot distance from index 2.
		if (shipLevel >= 1) {
			bullets.hideItem = false;
			shootPower.hideItem = false;
		} else {
			bullets.hideItem = true;
			shootPower.hideItem = true;
		}
		
		if (shipLevel >= 2) {
			ShootDist.hideItem = false;
		} else {
			ShootDist.hideItem = true;
		}
		
	}
}
