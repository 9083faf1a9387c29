using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the game, driven through the example as the player would.</summary>
public class JobTests {
	[Fact]
	public void startMenuLoadsTheLevelMenuTheCreditsAndQuits() {
		Game.start();
		Host.wait(1.2f);
		Assert.True(Game.shows("v:1.07"));
		Assert.True(Host.click("start game"));
		Host.wait(0.5f);
		Assert.True(Game.shows("LOADING..."));
		Host.wait(1);
		Assert.Equal(1, Application.loadedLevel);

		Game.start();
		Host.wait(1.2f);
		Host.click("credits demo");
		Host.wait(1.5f);
		Assert.Equal(50, Application.loadedLevel);

		Game.start();
		Host.wait(1.2f);
		Host.click("exit");
		Assert.True(Engine.quitRequested);
		Game.start();
		Host.back();
		Assert.True(Engine.quitRequested);
	}

	[Fact]
	public void levelGroupsAboveTheCurrentOneAreLockedAndBackGoesToTheStartMenu() {
		Game.start(card: new PlayerCardSerializable { currentLevGroup = 1 });
		Game.open(1);
		Host.wait(1);
		Assert.Equal(2, Game.count("padlock"));
		Host.click("group 3");
		Host.wait(1.5f);
		Assert.False(Game.shows("levels (3):"));
		Host.click("group 2");
		Host.wait(1.5f);
		Assert.True(Game.shows("levels (2):"));
		Host.click("back");
		Host.wait(1.5f);
		Host.click("back");
		Host.wait(1.5f);
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void levelListOpensTheUnlockedLevelsOnly() {
		Game.start(card: new PlayerCardSerializable { currentLevGroup = 1, maxLevInGroup = 3 });
		Game.open(1);
		Host.wait(1);
		Host.click("group 1");
		Host.wait(1.5f);
		Assert.Equal(0, Game.count("padlock"));
		Host.click("back");
		Host.wait(1.5f);
		Host.click("group 2");
		Host.wait(1.5f);
		Assert.Equal(9, Game.count("padlock"));
		Host.click("4");
		Host.wait(5);
		Assert.Equal(1, Application.loadedLevel);
		Host.click("3");
		Host.wait(5);
		Assert.Equal(2 + 12 + 2, Application.loadedLevel);
	}

	[Fact]
	public void returningFromABattleOpensTheCurrentGroupsListAndItsShop() {
		Game.start(card: new PlayerCardSerializable { currentLevGroup = 2 });
		PlayerPrefs.SetInt("levelFinished", 0);
		Game.open(1);
		Host.wait(1.5f);
		Assert.True(Game.shows("levels (3):"));
		Host.click("shop");
		Host.wait(1.5f);
		Assert.True(Game.shows("Next"));
		Assert.True(Game.shows("ninja"));
	}

	[Fact]
	public void loadingShowsTheStoryAndChangesSceneAfterFourSecondsOrOneOnRestart() {
		Game.start();
		PlayerPrefs.SetInt("levelFinished", 0);
		Game.open(1);
		Host.wait(1.5f);
		Host.click("1");
		Host.wait(0.7f);
		Assert.True(Game.shows("Level 1"));
		Assert.Contains(Engine.drawn, d => d.text != null && d.text.StartsWith("Sector 1, mission 1") && d.text.Contains("\n"));
		Host.wait(2.8f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game.shows("Level 1"));
		Host.wait(0.7f);
		Assert.Equal(2, Application.loadedLevel);

		Game.start(card: new PlayerCardSerializable { maxLevInGroup = 2 });
		PlayerPrefs.SetInt("levelFinished", 0);
		Game.open(1);
		Host.wait(1.5f);
		Host.click("2");
		Host.wait(3.5f);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game.shows("LOADING..."));
		Assert.False(Game.shows("Level 2"));
		Host.wait(0.7f);
		Assert.Equal(3, Application.loadedLevel);

		Game.battle();
		Host.click("restart");
		Host.wait(1.5f);
		Host.click("ok");
		Host.wait(2);
		Assert.Equal(2, Game.log.Count(l => l == "scene 7 loaded"));
	}

	[Fact]
	public void shopSellsTheNextShipAndSavesTheCardOnBack() {
		Game.start(card: new PlayerCardSerializable { cash = 500 });
		PlayerPrefs.SetInt("levelFinished", 0);
		Game.open(1);
		Host.wait(1.5f);
		Host.click("shop");
		Host.wait(2);
		Assert.True(Game.shows("upgrade"));
		Host.click("Next");
		Host.wait(2);
		Assert.True(Game.shows("warrior"));
		Assert.True(Game.shows("Price: 100"));
		Host.click("buy");
		Host.wait(2);
		Assert.True(Game.shows("Cash: 400"));
		Host.click("Back");
		Host.wait(2);
		Assert.Equal(1, PlayerPrefs.GetInt("shipLevel"));
		Assert.Equal(400, PlayerPrefs.GetFloat("cash"));
		Assert.True(Game.shows("levels (1):"));
		Host.click("shop");
		Host.wait(2);
		Host.click("Back");
		Host.wait(2);
		Assert.True(Game.shows("levels (1):"));
		Game.battle();
		Assert.Equal(1, Game.find<PowerUpsForces>().findPlayerCard(Fraction.OWN).getShipLevel());
	}

	[Fact]
	public void battleStartsWithTheLevelDialogTutorialAndGrowingPlanets() {
		Game.start();
		Game.open(2);
		Host.wait(1.5f);
		Assert.True(Game.shows("Level 1"));
		Assert.Contains(Host.screen(), l => l.StartsWith("text \"Start!\""));
		Host.click("continue");
		Host.wait(2);
		Assert.True(Game.shows("how to attack"));
		Host.click("how to attack");
		Host.wait(2);
		Assert.True(Game.shows("ship units"));
		Host.click("ship units");
		Host.wait(2);
		Assert.True(Game.shows("attacked planet units"));
		Host.click("attacked planet units");
		Host.wait(1.5f);
		Assert.Equal(1, Time.timeScale);

		Game.battle();
		Assert.Contains(Host.screen(), l => l.StartsWith("text \"20\"") && l.EndsWith(Color.blue.ToString()));
		Host.wait(5);
		Assert.Equal(21, Game.planet("OwnLanding").units);
		Assert.Equal(10, Game.planet("Neutral1").units);
	}

	[Fact]
	public void draggingSendsHalfOfEachSourcesUnitsToTheTarget() {
		Game.start();
		Game.battle();
		Host.drag("Neutral2", "Neutral1");
		Host.drag("OwnPlanet", "Messages");
		Assert.Contains("order cancelled", Game.log);
		Assert.DoesNotContain(Game.ships(), s => s.fraction == Fraction.OWN);
		// The enemy cannon would shoot the fleet down on its way.
		Game.planet("EnemyCannon").enabled = false;
		Host.drag("OwnPlanet", "OwnLanding", "Neutral1");
		Assert.Equal(10, Game.planet("OwnPlanet").units);
		Assert.Equal(10, Game.planet("OwnLanding").units);
		Host.wait(4);
		Assert.Equal(Fraction.OWN, Game.planet("Neutral1").fraction);
		int before = Game.planet("OwnPlanet").units;
		Host.drag("OwnKamikaze", "OwnPlanet");
		Host.wait(3);
		Assert.True(Game.planet("OwnPlanet").units > before + 1);
	}

	[Fact]
	public void computerOpponentLaunchesAndTakesPlanets() {
		Game.start();
		Game.battle();
		Host.wait(2);
		Assert.Contains(Game.ships(), s => s.fraction == Fraction.GREEN);
		Host.wait(10);
		Assert.Equal(Fraction.GREEN, Game.planet("OwnDis").fraction);
	}

	[Fact]
	public void defendersShootPassingShipsUntilTheyExplode() {
		Game.start();
		Game.battle();
		Host.drag("OwnPlanet", "EnemyPlanet");
		folowObject ship = Game.ships().Single(s => s.fraction == Fraction.OWN);
		bool fired = false;
		bool exploded = false;
		for (int i = 0; i < 50; i++) {
			Host.wait(0.1f);
			fired |= GameObject.Find("bullet(Clone)") != null;
			exploded |= GameObject.Find("explosion(Clone)") != null;
		}
		Assert.True(fired);
		Assert.Equal(0, ship.unitsNumber);
		Assert.True(exploded);
	}
}
