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
		"commands: wait <seconds> | tap <name or path> | type <name or path> <text> | press <name or path> | release <name or path>"
		+ " | drag <name or path> <dx> <dy> | tilt <x> <y> <z> | pause | resume | tool <method> [search or font name] | back | screen | help | quit";

	public static int Main(string[] args)
	{
		var dataPath = Path.Combine(Path.GetTempPath(), "game-start");
		bool offline = false, skipTutorial = false;
		string server = null;
		for (int i = 0; i < args.Length; i++) {
			var arg = args[i];
			if (arg == "--offline") {
				offline = true;
			}
			else if (arg == "--skip-tutorial") {
				skipTutorial = true;
			}
			else if (arg == "--server" && i + 1 < args.Length) {
				server = args[++i];
			}
			else {
				dataPath = arg;
			}
		}
		EngineHost.DeviceEvent += what => Console.WriteLine("(device) " + what);
		FirstScene.Build(dataPath, offline, skipTutorial, server);
		if (FirstScene.Server != null) {
			Console.Error.WriteLine("server: " + FirstScene.Server.BaseUrl);
		}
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
		case "press":
		case "release":
		case "drag":
			if (parts.Length < 2) {
				return parts[0] + " needs the name or path of an object on screen";
			}
			// tap, press and release take the rest of the line as the name, drag all but its last two words.
			var name = parts[1];
			var rest = line.Substring(parts[0].Length).Trim();
			if (parts[0] == "drag") {
				var words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				name = words.Length > 2 ? string.Join(" ", words, 0, words.Length - 2) : name;
			}
			else if (parts[0] != "type") {
				name = rest;
			}
			var go = UIHost.FindActive(name);
			if (go == null) {
				return "nothing on screen is called " + name;
			}
			if (parts[0] == "tap") {
				UIHost.Tap(go);
			}
			else if (parts[0] == "type") {
				UIHost.Type(go, parts.Length > 2 ? parts[2] : "");
			}
			else if (parts[0] == "drag") {
				float[] delta;
				if (parts.Length < 3 || (delta = Numbers(rest.Substring(name.Length), 2)) == null) {
					return "drag needs a name and a distance: drag <name or path> <dx> <dy>";
				}
				UIHost.Drag(go, new Vector2(delta[0], delta[1]));
			}
			else {
				UIHost.Press(go, parts[0] == "press");
			}
			UIHost.Run(0.1f);
			break;
		case "tilt":
			float[] g = Numbers(line.Substring(4), 3);
			if (g == null) {
				return "tilt needs the device's acceleration: tilt <x> <y> <z>";
			}
			Input.SetAcceleration(new Vector3(g[0], g[1], g[2]));
			UIHost.Run(0.1f);
			break;
		case "pause":
		case "resume":
			EngineHost.SendApplicationPause(parts[0] == "pause");
			UIHost.Run(0.1f);
			break;
		case "tool":
			// The editor's inspector: presses a public method of the CarCaptureTool on a scene object, with its search text
			// and its fonts (the game's font, and the font of that name); an error is logged and the frame goes on.
			var method = typeof(CarCaptureTool).GetMethod(parts.Length > 1 ? parts[1] : "", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly);
			if (method == null) {
				return "the editor tool has no method called " + (parts.Length > 1 ? parts[1] : "(none given)") + ": tool <method> [search or font name]";
			}
			var tool = UnityEngine.Object.FindObjectOfType<CarCaptureTool>() ?? new GameObject("CarCaptureTool").AddComponent<CarCaptureTool>();
			tool.search = parts.Length > 2 ? parts[2] : "";
			tool.defaultFont_ = UILabel.GameFont;
			tool.changeFont_ = parts.Length > 2 ? Resources.Load<Font>(parts[2]) : null;
			tool.SendMessage(method.Name);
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

	// count numbers separated by spaces, or null.
	static float[] Numbers(string text, int count)
	{
		var words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var numbers = new float[count];
		if (words.Length != count) {
			return null;
		}
		for (int i = 0; i < count; i++) {
			if (!float.TryParse(words[i], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out numbers[i])) {
				return null;
			}
		}
		return numbers;
	}

	static string Print()
	{
		var screen = UIHost.Describe(FirstScene.IsScreen);
		return screen.Trim().Length == 0 ? "(nothing on screen)" : screen;
	}
}
