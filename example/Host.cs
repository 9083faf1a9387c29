using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The player's finger and eyes: typed commands that press, drag, wait and look, run through the
/// stand-in's player loop.
/// </summary>
public static class Host {
	public static void start(bool debug, string prefsFile) {
		Engine.reset();
		Engine.developmentBuild = debug;
		PlayerPrefs.useFile(prefsFile);
		Scenes.register();
		Engine.loadScene(0);
		Engine.frame();
	}

	/// <summary>Runs one typed command; false once the game has quit.</summary>
	public static bool execute(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		string rest = line.Trim().Substring(words[0].Length).Trim();
		switch (words[0]) {
			case "wait":
				wait(float.Parse(rest, CultureInfo.InvariantCulture));
				break;
			case "click":
				if (!click(rest)) {
					Engine.log("no button \"" + rest + "\" on the screen");
				}
				break;
			case "drag":
				if (!drag(words.Skip(1).ToArray())) {
					Engine.log("no object to drag from or over");
				}
				break;
			case "back":
				back();
				break;
			case "screen":
				foreach (string shown in screen()) {
					Engine.log(shown);
				}
				break;
			case "quit":
				Engine.quitRequested = true;
				break;
			default:
				Engine.log("commands: wait SECONDS, click LABEL, drag FROM [VIA...] TO, back, screen, quit");
				break;
		}
		return !Engine.quitRequested;
	}

	public static void wait(float seconds) {
		Engine.run(seconds);
	}

	static bool onScreen(Rect r) {
		return r.xMax > 0 && r.yMax > 0 && r.xMin < Screen.width && r.yMin < Screen.height;
	}

	static string oneLine(string text) {
		return text == null ? null : text.Replace("\n", " ");
	}

	/// <summary>Presses and releases on the last drawn element whose text, or else texture name, is the label.</summary>
	public static bool click(string label) {
		GUI.Drawn target = Engine.drawn.LastOrDefault(d => onScreen(d.rect) && oneLine(d.text) == label)
			?? Engine.drawn.LastOrDefault(d => onScreen(d.rect) && d.texture == label);
		if (target == null) {
			return false;
		}
		Engine.setPointer(new Vector2(target.rect.center.x, Screen.height - target.rect.center.y));
		Engine.setButton(true);
		Engine.frame();
		Engine.setButton(false);
		Engine.frame();
		return true;
	}

	/// <summary>Presses on the first object, moves over the others and releases on the last.</summary>
	public static bool drag(params string[] names) {
		GameObject[] objects = names.Select(GameObject.Find).ToArray();
		if (objects.Length < 2 || objects.Any(o => o == null)) {
			return false;
		}
		for (int i = 0; i < objects.Length; i++) {
			Engine.setPointer(Camera.main.WorldToScreenPoint(objects[i].transform.position));
			Engine.setButton(true);
			Engine.frame();
			Engine.frame();
		}
		Engine.setButton(false);
		Engine.frame();
		return true;
	}

	/// <summary>The Android back key: Escape held, then let go.</summary>
	public static void back() {
		Engine.setKey(KeyCode.Escape, true);
		Engine.run(0.4f);
		Engine.setKey(KeyCode.Escape, false);
		Engine.run(0.4f);
	}

	public static List<string> screen() {
		List<string> lines = Engine.drawn.Where(d => onScreen(d.rect))
			.Select(d => d.kind + " " + (d.text != null ? "\"" + oneLine(d.text) + "\"" : "") + (d.texture != null ? " [" + d.texture + "]" : "") + " " + d.rect).ToList();
		foreach (TextMesh mesh in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh))) {
			Renderer renderer = mesh.GetComponent<Renderer>();
			if (renderer != null && !renderer.enabled || mesh.transform.lossyScale.x <= 0) {
				continue;
			}
			Vector3 at = Camera.main.WorldToScreenPoint(mesh.transform.position);
			// The text shader multiplies the material colour by the text mesh colour.
			Color material = renderer != null ? renderer.material.color : Color.white;
			Color seen = new Color(material.r * mesh.color.r, material.g * mesh.color.g, material.b * mesh.color.b, material.a * mesh.color.a);
			lines.Add("text \"" + oneLine(mesh.text) + "\" at (" + at.x.ToString("F0") + ", " + (Screen.height - at.y).ToString("F0") + ") " + seen);
		}
		return lines;
	}
}
