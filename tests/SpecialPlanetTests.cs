using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 10: the special planets, each in the battle layout of the example.</summary>
public class SpecialPlanetTests {
	static folowObject ownShip() {
		return Game.ships().Last(s => s.fraction == Fraction.OWN);
	}

	[Fact]
	public void enemyCannonShootsDownTheStrongestFleet() {
		Game.start();
		Game.battle();
		// A bigger fleet of the cannon's own side is passed over.
		Game.planet("EnemyPlanet").units = 60;
		Game.find<ShipLaunchController>().launchShip(GameObject.Find("EnemyPlanet"), GameObject.Find("Neutral2"));
		Host.drag("OwnPlanet", "EnemyPlanet");
		folowObject ship = ownShip();
		Host.wait(1.5f);
		Assert.True(ship.afterBigCannonShoot);
		Host.wait(1.5f);
		Assert.Contains("shoot arived", Game.log);
		Assert.Equal(0, ship.unitsNumber);
	}

	[Fact]
	public void ownCannonIsDraggedOntoAShipOrAPlanet() {
		Game.start();
		Game.battle();
		Host.wait(2);
		folowObject enemy = Game.ships().First(s => s.fraction == Fraction.GREEN);
		Host.drag("OwnCannon", enemy.name);
		Assert.Equal(18, Game.planet("OwnCannon").units);
		Host.wait(1.2f);
		Assert.Equal(0, enemy.unitsNumber);

		Planet target = Game.planet("EnemyPlanet");
		int before = target.units;
		Host.drag("OwnCannon", "EnemyPlanet");
		Assert.Equal(9, Game.planet("OwnCannon").units);
		Host.wait(1.2f);
		Assert.Equal(System.Math.Max(0, before - 9 * 2), target.units);
	}

	[Fact]
	public void leechBeamsDrainEnemyShips() {
		Game.start();
		Game.battle();
		Host.drag("OwnPlanet", "Neutral2");
		folowObject ship = ownShip();
		Host.wait(1.5f);
		Assert.NotNull(GameObject.Find("leech line(Clone)"));
		Assert.True(ship.unitsNumber < 10);
	}

	[Fact]
	public void powerSourceSendsFiveUnitPacketsToTheWeakestOwnObject() {
		Game.start();
		Game.open(7);
		Assert.Equal(15, Game.planet("EnemyPower").units);
		Assert.Equal(2 + 5, Game.planet("EnemyCannon").units);
		Assert.NotNull(GameObject.Find("energy shot(Clone)"));

		// Preferring defenders, the packet goes to the Defender2, not to a Defender with fewer units.
		Host.wait(1.5f);
		Host.click("continue");
		((PowerSource)Game.planet("EnemyPower")).prefferDefenders = true;
		Game.planet("EnemyDefender").units = 1;
		Host.wait(1);
		Assert.Equal(10, Game.planet("EnemyPower").units);
		Assert.Equal(1, Game.planet("EnemyDefender").units);
	}

	[Fact]
	public void defender2ReloadsBulletsFromUnitsAndSpendsThemOnShips() {
		Game.start();
		Game.battle();
		Defender2 defender = (Defender2)Game.planet("EnemyDefender2");
		Host.wait(4);
		Assert.Equal(10, defender.units);
		Assert.Equal(15, defender.bullets);
		Host.drag("OwnPlanet", "EnemyPlanet");
		Host.wait(2);
		Assert.True(defender.bullets < 15);
	}

	[Fact]
	public void defender2ThatReloadsAsItFiresStillFiresOneShotAtATime() {
		Game.start();
		Game.battle();
		Defender2 defender = (Defender2)Game.planet("EnemyDefender2");
		Game.planet("EnemyCannon").enabled = false;
		Host.drag("OwnPlanet", "EnemyPlanet");
		Host.wait(1);
		Host.drag("OwnPlanet", "EnemyPlanet");
		Host.wait(1);
		Host.drag("OwnPlanet", "EnemyPlanet");
		int shots = 0;
		int last = defender.bullets;
		for (int i = 0; i < 90; i++) {
			Engine.frame();
			if (defender.bullets < last) {
				Assert.Equal(last - 3, defender.bullets);
				shots++;
			}
			last = defender.bullets;
		}
		Assert.True(shots >= 2);
	}

	[Fact]
	public void onlyACaptureEmptiesADefender2AndCutsTheLeechBeams() {
		Game.start();
		Game.battle();
		Defender2 defender = (Defender2)Game.planet("EnemyDefender2");
		defender.shipComes(Game.newShip().gameObject, Fraction.OWN, 5);
		Assert.Equal(Fraction.GREEN, defender.fraction);
		Assert.Equal(15, defender.bullets);
		defender.shipComes(Game.newShip().gameObject, Fraction.OWN, 12);
		Assert.Equal(Fraction.OWN, defender.fraction);
		Assert.Equal(0, defender.bullets);

		Leech leech = (Leech)Game.planet("EnemyLeech");
		Host.drag("OwnPlanet", "Neutral2");
		folowObject ship = ownShip();
		Host.wait(0.5f);
		Assert.Equal(9, ship.unitsNumber);
		leech.shipComes(Game.newShip().gameObject, Fraction.OWN, leech.units + 20);
		leech.doAction();
		Assert.Equal(9, ship.unitsNumber);
	}

	[Fact]
	public void disShipsInfectThePlanetTheyReachWhichShrinksForTheDiseaseTime() {
		Game.start();
		Game.battle();
		Planet planet = Game.planet("OwnPlanet");
		Game.planet("EnemyCannon").enabled = false;
		Host.drag("OwnDis", "OwnPlanet");
		Assert.True(ownShip().infected);
		Host.wait(3);
		Assert.True(planet.infected);
		int reinforced = planet.units;
		Host.wait(1);
		Assert.True(planet.units < reinforced);
		Host.wait(2.5f);
		Assert.False(planet.infected);
	}

	[Fact]
	public void kamikazeShipsExplodeAndHurtEveryEnemyNearby() {
		Game.start();
		Game.battle();
		Host.drag("OwnKamikaze", "EnemyPower");
		Host.wait(1.5f);
		Assert.NotNull(GameObject.Find("kamikaze explosion(Clone)"));
		Assert.Equal(0, Game.planet("Neutral2").units);
		Assert.True(Game.planet("EnemyDefender").units < 20);
		Assert.Equal(20, Game.planet("OwnPlanet").units);
	}

	[Fact]
	public void landingSendsBigShipsThatShotsDoNotHurt() {
		Game.start();
		Game.battle();
		Host.drag("OwnPlanet", "OwnLanding", "OwnDis", "EnemyDefender2");
		BigShip big = (BigShip)Game.ships().Single(s => s is BigShip);
		int units = big.unitsNumber;
		bool fired = false;
		for (int i = 0; i < 20; i++) {
			Host.wait(0.1f);
			fired |= GameObject.Find("bullet(Clone)") != null;
		}
		Assert.True(fired);
		// The leech drains one a second from whatever ship its beam holds; a shot would take three.
		Assert.True(units - big.unitsNumber < 3);
	}
}
