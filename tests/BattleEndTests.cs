using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 11 to 14: the end of a battle, the battle HUD, the credits and the start menu's background.</summary>
public class BattleEndTests {
	/// <summary>While the start dialog holds the time, hands every planet but the kept ones to another side.</summary>
	static void leaveOnly(Fraction side, Fraction others, params string[] kept) {
		foreach (Planet planet in Object.FindObjectsOfType(typeof(Planet)).Cast<Planet>()) {
			if (planet.fraction == side && !kept.Contains(planet.name)) {
				planet.setFraction(others);
				planet.changeUnits(-planet.units);
			}
		}
	}

	[Fact]
	public void takingTheLastEnemyPlanetWinsUnlocksTheNextLevelAndPays() {
		Game.start(card: new PlayerCardSerializable { maxLevInGroup = 6 });
		// Missions count from 0, so level 5 is the newest of six unlocked, and a win lifts
		// maxLevInGroup to 7.
		PlayerPrefs.SetInt("levelChoosen", 5);
		Game.open(7);
		Host.wait(1.5f);
		leaveOnly(Fraction.GREEN, Fraction.NEUTRAL, "EnemyPlanet");
		((Defender2)Game.planet("EnemyDefender2")).bullets = 0;
		// EnemyPlanet starts with 20, so one unit is left for half of OwnPlanet's units to take.
		Game.planet("EnemyPlanet").changeUnits(-19);
		Host.click("continue");
		Host.wait(1);
		Host.drag("OwnPlanet", "EnemyPlanet");
		Host.wait(8);
		Assert.True(Game.shows("You won!"));
		Assert.Equal(7, PlayerPrefs.GetInt("maxLevInGroup"));
		Assert.Equal(100, PlayerPrefs.GetFloat("cash"));
		Host.click("continue");
		Host.wait(2);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void losingTheLastPlanetOffersRestartOrExit() {
		Game.start();
		Game.open(7);
		Host.wait(1.5f);
		leaveOnly(Fraction.OWN, Fraction.GREEN, "OwnPlanet");
		// Neutral planets go to GREEN as well, so OwnPlanet is the only planet not GREEN's.
		leaveOnly(Fraction.NEUTRAL, Fraction.GREEN);
		Game.planet("OwnPlanet").changeUnits(-19);
		Host.click("continue");
		Host.wait(12);
		Assert.True(Game.shows("You loose."));
		Host.click("restart");
		Host.wait(2);
		// Restart loads scene 7 a second time, so its line is logged twice.
		Assert.Equal(2, Game.log.Count(l => l == "scene 7 loaded"));
	}

	[Fact]
	public void hudChangesSpeedPausesMutesAndExits() {
		Game.start(true);
		Game.battle();
		Assert.StartsWith("fps: ", Engine.drawn.First(d => d.text != null && d.text.StartsWith("fps")).text);
		// In a debug build a win follows this click within half a second; the run below, without
		// debug, checks the speed instead.
		Host.click("faster");
		Host.wait(0.5f);
		Assert.True(Game.shows("You won!"));
		Host.click("continue");
		Host.wait(2);

		Game.start();
		Game.battle();
		Host.click("faster");
		Assert.Equal(4, Time.timeScale);
		Host.wait(0.1f);
		Host.click("slower");
		Assert.Equal(1, Time.timeScale);
		Host.click("pause");
		Host.wait(1.5f);
		float frozen = Time.time;
		Host.wait(1);
		Assert.Equal(frozen, Time.time);
		Host.click("continue");
		Host.wait(1);
		Assert.True(Time.time > frozen);
		Host.click("mute");
		Assert.Equal(1, PlayerPrefs.GetInt("mute"));
		Assert.True(AudioListener.pause);
		Host.back();
		Host.wait(1.5f);
		Assert.True(Game.shows("Exit the battle"));
		Host.click("ok");
		Host.wait(2);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("levelFinished", -1));
		// Muting is kept in the prefs, so the next battle pauses the audio again by itself.
		AudioListener.pause = false;
		Game.battle();
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void creditsGoBackToTheStartMenuAndTheEndingShowsOnceAfterTheLastLevel() {
		Game.start(true);
		Game.open(50);
		Host.wait(1.5f);
		Assert.True(Game.shows("credits"));
		Assert.Null(GameObject.Find("Outro"));
		Host.click("back");
		Host.wait(2);
		Assert.Equal(0, Application.loadedLevel);

		Game.open(49);
		Host.wait(1.5f);
		Host.click("continue");
		Host.wait(1);
		Host.click("faster");
		Host.wait(1.5f);
		Host.click("continue");
		Host.wait(2);
		Assert.Equal(50, Application.loadedLevel);
		GameObject outro = GameObject.Find("Outro");
		Vector3 start = outro.transform.position;
		Host.wait(3);
		Assert.True(outro.transform.position.y > start.y);
		Assert.Contains(Host.screen(), l => l.StartsWith("text \"The last enemy fleet"));
		Host.wait(6);
		Assert.False(outro.activeSelf);
		// The flag is back to 0, so the ending shows only once.
		Assert.Equal(0, PlayerPrefs.GetInt(CreditsScreenDialog.PREFS_SHOW_ENDING));
	}

	[Fact]
	public void startMenuCameraFollowsADragAndSpringsBackWhileShipsWander() {
		Game.start();
		Host.wait(1);
		Transform camera = Camera.main.transform;
		Vector3 wanderer = GameObject.Find("Wanderer").transform.position;
		Quaternion turret = GameObject.Find("Turret").transform.rotation;
		Host.drag("Planet", "Moon");
		Vector3 moved = camera.position;
		// Measured from (0, 0, -16); a move of over one unit shows the camera followed the drag.
		Assert.True((moved - new Vector3(0, 0, -16)).magnitude > 1);
		Host.wait(20);
		Assert.InRange(camera.position.x, -5.5f, 5.5f);
		Assert.InRange(camera.position.y, -5.5f, 5.5f);
		Assert.True((GameObject.Find("Wanderer").transform.position - wanderer).magnitude > 1);
		Assert.NotEqual(turret, GameObject.Find("Turret").transform.rotation);
	}
}
