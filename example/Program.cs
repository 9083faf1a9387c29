using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Unity's part: starts at the start menu and reads the player's commands, one a line.</summary>
public static class Program {
	public static void Main(string[] args) {
		Host.start(args.Contains("--debug"), Path.Combine(Directory.GetCurrentDirectory(), "game.prefs"));
		string line;
		while ((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			if (!Host.execute(line)) {
				break;
			}
		}
		PlayerPrefs.Save();
	}
}
