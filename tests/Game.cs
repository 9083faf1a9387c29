using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Starts the example as the player would and looks at what the game drew and computed.</summary>
public static class Game {
	public static readonly List<string> log = new List<string>();

	/// <summary>A fresh start with no saved progress, optionally with a saved card, at the start menu.</summary>
	public static void start(bool debug = false, PlayerCardSerializable card = null) {
		string prefs = Path.Combine(Path.GetTempPath(), "space-strategy-tests.prefs");
		File.Delete(prefs);
		Host.start(debug, prefs);
		log.Clear();
		Engine.log = log.Add;
		if (card != null) {
			PlayerCardSerializable.serialize(card);
		}
	}

	/// <summary>Opens a scene with the example's builder, as Application.LoadLevel would.</summary>
	public static void open(int scene) {
		Time.timeScale = 1;
		Engine.loadScene(scene);
		Host.wait(0.1f);
	}

	/// <summary>A battle past its start dialog (level 6 and on have no tutorial).</summary>
	public static void battle(int scene = 7) {
		open(scene);
		Host.wait(1.5f);
		Host.click("continue");
		Host.wait(1);
	}

	public static bool shows(string text) {
		return Engine.drawn.Any(d => d.text == text || d.texture == text);
	}

	public static int count(string text) {
		return Engine.drawn.Count(d => d.text == text || d.texture == text);
	}

	public static T find<T>() where T : Object {
		return (T)Object.FindObjectOfType(typeof(T));
	}

	public static Planet planet(string name) {
		return GameObject.Find(name).GetComponent<Planet>();
	}

	/// <summary>A bare ship made by hand, to arrive at a planet or stand as a target.</summary>
	public static folowObject newShip() {
		return new GameObject("test ship").AddComponent<folowObject>();
	}

	public static List<folowObject> ships() {
		return Object.FindObjectsOfType(typeof(folowObject)).Cast<folowObject>().ToList();
	}
}
