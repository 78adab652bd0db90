using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: builds the first scene, runs frames and reads the player's commands from standard
/// input. After each command it prints what is on screen.
/// </summary>
public static class Program
{
	const string Help =
		"commands: wait <seconds> | tap <name or path> | type <name or path> <text> | back | screen | help | quit";

	public static int Main(string[] args)
	{
		var dataPath = Path.Combine(Path.GetTempPath(), "game-start");
		bool offline = false, skipTutorial = false;
		foreach (var arg in args) {
			if (arg == "--offline") {
				offline = true;
			}
			else if (arg == "--skip-tutorial") {
				skipTutorial = true;
			}
			else {
				dataPath = arg;
			}
		}
		FirstScene.Build(dataPath, offline, skipTutorial);
		UIHost.Run(0.1f);
		Console.WriteLine(Help);
		Console.WriteLine(Print());

		string line;
		while ((line = Console.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0) {
				continue;
			}
			if (line == "quit") {
				break;
			}
			Console.WriteLine("> " + line);
			Console.WriteLine(Execute(line));
			if (Application.IsQuitRequested) {
				Console.WriteLine("the game quit");
				break;
			}
		}
		FirstScene.Stop();
		return 0;
	}

	/// <summary>
	/// Runs one command and returns what the player sees afterwards.
	/// </summary>
	public static string Execute(string line)
	{
		var parts = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		switch (parts[0]) {
		case "wait":
			float seconds;
			if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float,
				System.Globalization.CultureInfo.InvariantCulture, out seconds)) {
				return "wait needs a number of seconds";
			}
			UIHost.Run(seconds);
			break;
		case "tap":
		case "type":
			if (parts.Length < 2) {
				return parts[0] + " needs the name or path of an object on screen";
			}
			var go = UIHost.FindActive(parts[1]);
			if (go == null) {
				return "nothing on screen is called " + parts[1];
			}
			if (parts[0] == "tap") {
				UIHost.Tap(go);
			}
			else {
				UIHost.Type(go, parts.Length > 2 ? parts[2] : "");
			}
			UIHost.Run(0.1f);
			break;
		case "back":
			UIHost.Back();
			UIHost.Run(0.1f);
			break;
		case "screen":
			break;
		default:
			return Help;
		}
		return Print();
	}

	static string Print()
	{
		var screen = UIHost.Describe(FirstScene.IsScreen);
		return screen.Trim().Length == 0 ? "(nothing on screen)" : screen;
	}
}
