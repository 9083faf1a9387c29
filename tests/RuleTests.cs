using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, through the game's own objects in the example's scenes.</summary>
public class RuleTests {
	class Listener : NewDialog.DialogListener {
		public List<string> calls = new List<string>();

		public void onClosed(int id, int button) {
			calls.Add("closed " + id + " " + button);
		}

		public void onBackPressed(int id) {
			calls.Add("back " + id);
		}
	}

	[Fact]
	public void dialogReportsItsButtonsAndTheBackKeyByNumber() {
		Game.start();
		Engine.loadScene(0);
		NewDialog dialog = Game.find<NewDialog>();
		Host.wait(1.2f);
		Listener listener = new Listener();
		dialog.showDialog(5, "two", "buttons", true, "left", "right", listener);
		Host.wait(1.5f);
		Host.click("left");
		Host.wait(1);
		dialog.showDialog(6, "two", "buttons", true, "left", "right", listener);
		Host.wait(1.5f);
		Host.click("right");
		Host.wait(1);
		// A single-button dialog reports its only button as 0.
		dialog.showDialog(7, "one", "button", false, "", "only", listener);
		Host.wait(1.5f);
		Host.click("only");
		Host.wait(1);
		dialog.showDialog(8, "one", "button", false, "", "only", listener);
		Host.wait(1.5f);
		// The back key gives only the dialog's id, with no button.
		Host.back();
		Host.wait(1);
		Assert.Equal(new[] { "closed 5 0", "closed 6 1", "closed 7 0", "back 8" }, listener.calls);
	}

	[Fact]
	public void levelLocksOpenEarlierGroupsWholeAndOthersUpToTheUnlockedNumber() {
		Game.start(card: new PlayerCardSerializable { currentLevGroup = 1 });
		Game.open(1);
		LevSelectController levels = Game.find<Shop2Context>().shopController.levSelCtrl;
		LevSelContent content = (LevSelContent)Object.FindObjectsOfType(typeof(LevSelContent)).FirstOrDefault() ?? levels.levSelect;
		// Group 0 lies below the card's current group 1, so all twelve open whatever the last
		// argument says.
		levels.prepareLevelsForGroup(0, 12, 2);
		Assert.All(content.levels, Assert.True);
		levels.prepareLevelsForGroup(1, 12, 2);
		// In the current group only the first 2 open, indices 0 and 1.
		Assert.Equal(2, content.levels.Count(open => open));
		Assert.True(content.levels[1]);
		// A group above the current one with 0 unlocked opens none.
		levels.prepareLevelsForGroup(2, 12, 0);
		Assert.DoesNotContain(true, content.levels);
	}

	[Fact]
	public void arrivingShipsReinforceCaptureWithTheSurplusOrLeaveATieToTheOwner() {
		Game.start();
		Game.open(7);
		Host.wait(1.5f);
		Planet neutral = Game.planet("Neutral1");
		// Neutral1 holds 10: an equal force leaves it NEUTRAL with 0.
		neutral.shipComes(Game.newShip().gameObject, Fraction.OWN, 10);
		Assert.Equal(Fraction.NEUTRAL, neutral.fraction);
		Assert.Equal(0, neutral.units);
		// 15 against 0 captures it with the whole 15.
		neutral.shipComes(Game.newShip().gameObject, Fraction.OWN, 15);
		Assert.Equal(Fraction.OWN, neutral.fraction);
		Assert.Equal(15, neutral.units);
		// The same side arriving adds: 15 + 5 = 20.
		neutral.shipComes(Game.newShip().gameObject, Fraction.OWN, 5);
		Assert.Equal(20, neutral.units);
		// An enemy's 8 only wears it down: 20 - 8 = 12, still OWN.
		neutral.shipComes(Game.newShip().gameObject, Fraction.GREEN, 8);
		Assert.Equal(Fraction.OWN, neutral.fraction);
		Assert.Equal(12, neutral.units);
	}

	[Fact]
	public void cardLevelsSetSpeedReloadRangePowerCapAndGrowth() {
		Game.start();
		Game.open(2 + 36);
		PowerUpsForces powers = Game.find<PowerUpsForces>();
		Planet own = Game.planet("OwnPlanet");
		Planet defender = Game.planet("EnemyDefender");
		Planet enemy = Game.planet("EnemyPlanet");
		GameObject ordinary = new GameObject("ordinary");
		ordinary.AddComponent<Rigidbody>();
		Assert.Equal(3 + 9 * 12f / 11, powers.getShipMaxSpeed(enemy, own.gameObject, ordinary, 0), 3);
		GameObject big = new GameObject("big");
		big.AddComponent<BigShip>();
		Assert.Equal(3 + 3 * 12f / 11, powers.getShipMaxSpeed(enemy, own.gameObject, big, 0), 3);
		// Shot powers come out negative, as changes to the target's units.
		Assert.Equal(-4, powers.getShootPower(enemy, own));
		Assert.Equal(-1, powers.getShootPower(own, enemy));
		Assert.Equal(-5, powers.getShootPower(defender, own));
		Assert.Equal(1f, powers.getReloadInterval(enemy));
		Assert.Equal(2.5f, powers.getReloadInterval(own));
		Assert.Equal(0.5f, powers.getReloadInterval(defender));
		Assert.Equal(1.75f, powers.getPoweredShootDistance(enemy));
		Assert.Equal(0f, powers.getPoweredShootDistance(own));
		Assert.Equal(105, powers.whatIsPlanetMax(enemy, 60));
		Assert.Equal(60, powers.whatIsPlanetMax(own, 60));
		Assert.Equal(2, enemy.createUnitTime);
		Assert.Equal(5, own.createUnitTime);
		Assert.Equal(0, powers.getBigCannonShipShootCost(Fraction.GREEN));
		Assert.Equal(2, powers.getBigCannonShipShootCost(Fraction.OWN));
		// A defender may fire at ships but not at planets, and a plain planet not at a ship.
		Assert.False(powers.atackAllowed(defender, own));
		Assert.False(powers.atackAllowed(enemy, Game.newShip()));
		Assert.True(powers.atackAllowed(defender, Game.newShip()));
	}

	[Fact]
	public void opponentCountsTheEnemyUnitsHeadingForAPlanet() {
		Game.start();
		Game.battle();
		Host.wait(1);
		AiLogic ai = Game.find<AiLogic>();
		GameObject target = Game.planet("OwnDis").gameObject;
		int heading = Game.ships().Where(s => s.fraction == Fraction.GREEN && s.folowTarget == target).Sum(s => s.unitsNumber);
		Assert.True(heading > 0);
		Assert.Equal(heading, ai.calculateAtackPower(target));
		// An object that is no planet gives 20, not 0.
		Assert.Equal(20, ai.calculateAtackPower(new GameObject("not a planet")));
	}

	[Fact]
	public void gameEndIsReportedOnceAndOnlyWhenASideIsGone() {
		Game.start();
		Game.open(7);
		AiLogic ai = Game.find<AiLogic>();
		Assert.False(ai.checkGameFinished());
		foreach (Planet planet in Object.FindObjectsOfType(typeof(Planet)).Cast<Planet>().Where(p => p.fraction == Fraction.GREEN)) {
			planet.setFraction(Fraction.NEUTRAL);
			planet.changeUnits(0);
		}
		Assert.True(ai.checkGameFinished());
		Assert.True(ai.checkIfWon());
		// Once reported, the end gives false on the next call, so it is acted on once.
		Assert.False(ai.checkGameFinished());
	}

	static ShopMapper mapper(PlayerCardSerializable card) {
		string[] names = { "ninja", "warrior", "cobra", "eagle", "tiger", "shoot distance", "bullets", "shoot power", "big cannon", "disease atack", "protection", "population", "growth" };
		ShopMapper result = new ShopMapper();
		// The first five names are ships, in order of level; the rest are weapons and upgrades.
		result.items = names.Select(n => new ShopItemBundle { itemName = n, isShip = System.Array.IndexOf(names, n) < 5 }).ToArray();
		result.playerCard = card;
		result.initialize();
		result.mapCardToItems();
		return result;
	}

	[Fact]
	public void shopHidesShipsBelowTheCurrentAndWeaponsUntilTheirShip() {
		ShopMapper shop = mapper(new PlayerCardSerializable { shipLevel = 1 });
		// Ship level 1 hides ninja below it, leaves warrior to upgrade and offers cobra for sale.
		Assert.True(shop.ships[0].hideItem);
		Assert.True(shop.ships[1].upgradable && !shop.ships[1].haveToBuy);
		Assert.True(shop.ships[2].haveToBuy && !shop.ships[2].hideItem);
		Assert.False(shop.findItem("bullets").hideItem);
		Assert.False(shop.findItem("shoot power").hideItem);
		// Bullets and shoot power come with ship 1, shoot distance with ship 2.
		Assert.True(shop.findItem("shoot distance").hideItem);
		Assert.True(mapper(new PlayerCardSerializable()).findItem("bullets").hideItem);
		Assert.False(mapper(new PlayerCardSerializable { shipLevel = 2 }).findItem("shoot distance").hideItem);
	}

	[Fact]
	public void buyingChangesTheCardAsEachItemSays() {
		PlayerCardSerializable card = new PlayerCardSerializable { shipLevel = 1, shipUpgradeLevel = 2 };
		ShopMapper shop = mapper(card);
		// Buying the current ship upgrades it: 2 to 3.
		shop.handleBuy("warrior");
		Assert.Equal(3, card.shipUpgradeLevel);
		// Buying a later ship jumps to it, sets atackCostLevel to match, resets the upgrade and
		// lets planets shoot.
		shop.handleBuy("tiger");
		Assert.Equal(4, card.shipLevel);
		Assert.Equal(4, card.atackCostLevel);
		Assert.Equal(0, card.shipUpgradeLevel);
		Assert.True(card.planetsCanShoot);
		Assert.True(shop.ships[3].hideItem);
		shop.handleBuy("shoot power");
		shop.handleBuy("growth");
		shop.handleBuy("bullets");
		// The three buys set both cannon levels, both unit levels and 50 shoot points.
		Assert.Equal(new[] { 1, 1, 1, 1, 50 }, new[] { card.canonPowerLevel, card.canonReloadLevel, card.unitIncreaselevel, card.unitRecreationTimeLevel, card.shootPoints });
		Assert.Equal(1, shop.findItem("shoot power").currentLevel);
		Assert.Equal("No:50", shop.findItem("bullets").upgradeDesr);
	}

	[Fact]
	public void shotsSpendTheSidesShootPointsAndStopWhenTheyRunOut() {
		Game.start(card: new PlayerCardSerializable { shootPoints = 2 });
		Game.open(7);
		Host.wait(1.5f);
		PowerUpsForces powers = Game.find<PowerUpsForces>();
		PlayerCardSerializable card = (PlayerCardSerializable)powers.findPlayerCard(Fraction.OWN);
		Planet target = Game.planet("EnemyPlanet");
		powers.fire(Game.planet("OwnPlanet"), target);
		Assert.Equal(1, card.shootPoints);
		powers.fire(Game.planet("OwnPlanet"), target);
		// The third shot finds no points and does nothing: 20 less two shots of 1 leaves 18.
		powers.fire(Game.planet("OwnPlanet"), target);
		Assert.Equal(0, card.shootPoints);
		Assert.Equal(18, target.units);
		Host.click("continue");
		Host.wait(6);
		// Out of points, the battle later shows the no-bullets message.
		Assert.Contains(Host.screen(), l => l.StartsWith("text \"Have no bulets ...\""));
	}

	[Fact]
	public void aSavedCardComesBackWithItsUpgrades() {
		// No Game.start here, so the prefs are cleared by hand.
		PlayerPrefs.DeleteAll();
		PlayerCardSerializable.serialize(new PlayerCardSerializable { shipLevel = 2, canonDistanceLevel = 3, disiseProtectionLevel = 1, shootPoints = 70, cash = 5 });
		PlayerCardSerializable card = PlayerCardSerializable.deserialize();
		Assert.Equal(new[] { 2, 3, 1, 70 }, new[] { card.shipLevel, card.canonDistanceLevel, card.disiseProtectionLevel, card.shootPoints });
		Assert.Equal(5, card.cash);
	}

	[Fact]
	public void ownerProtectionShortensTheDisease() {
		Game.start(card: new PlayerCardSerializable { disiseProtectionLevel = 1 });
		Game.open(7);
		PowerUpsForces powers = Game.find<PowerUpsForces>();
		// OWN's protection level 1 makes disease on OwnPlanet last 0; EnemyPlanet's owner has
		// none, so 10.
		Assert.Equal(0, powers.getDisiseTime(Game.planet("OwnPlanet"), Fraction.GREEN));
		Assert.Equal(10, powers.getDisiseTime(Game.planet("EnemyPlanet"), Fraction.OWN));
	}

	[Fact]
	public void opponentExpectsAShipAfterItsDistanceOverItsSpeed() {
		Game.start();
		Game.open(7);
		AiLogic ai = Game.find<AiLogic>();
		GameObject ship = new GameObject("estimated ship");
		ai.shipLaunched(Game.planet("OwnPlanet").gameObject, Game.planet("EnemyPlanet").gameObject, 5, 5, ship);
		// shipAtacks is private, so reflection reads the entry kept for this ship.
		object atack = ((System.Collections.Hashtable)typeof(AiLogic).GetField("shipAtacks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(ai))[ship];
		float arrival = (float)atack.GetType().GetField("expectedAriveTime").GetValue(atack);
		// Arrival is now plus distance over speed: 20 / 5 = 4 s.
		Assert.Equal(Time.time + 20 / 5f, arrival, 3);
	}
}
