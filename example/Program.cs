// The start: does the Unity player's part. Registers the scenes, loads the main menu, then reads
// host events from standard input, one a line, and runs a frame after each.
using System;
using System.Globalization;
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main (string[] args)
	{
		// The scene builders go in at build indices 0 and 1, the numbers that LoadScene(0) here
		// and the Gameplay home buttons refer to.
		Engine.Scenes [0] = Scenes.MainMenu;
		Engine.Scenes [1] = Scenes.Gameplay;
		// Only exactly three arguments with --location first, e.g. "--location 10 20", turn
		// location on with that latitude and longitude; any other arguments leave it as it was.
		if (args.Length == 3 && args [0] == "--location") {
			Input.location.isEnabledByUser = true;
			Input.location.lastData = new LocationInfo { latitude = Number (args [1]), longitude = Number (args [2]) };
		}
		SceneManager.LoadScene (0);
		Engine.Frame ();
		string line;
		// Input ends at end of stream, when ReadLine gives null, or once a quit is requested; a
		// blank line skips Handle but still runs a frame.
		while (!Application.quitRequested && (line = Console.ReadLine ()) != null) {
			if (line.Trim ().Length > 0)
				Handle (line.Trim ());
			Engine.Frame ();
		}
	}

	/// <summary>
	/// Parsing ignores the current culture, so "1.5" reads as one and a half in any locale; text
	/// that is not a number throws FormatException, which nothing here catches.
	/// </summary>
	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	static GameObject Named (string name)
	{
		GameObject g = GameObject.Find (name);
		if (g == null)
			Console.WriteLine ("No active object named '" + name + "'");
		return g;
	}

	public static void Handle (string line)
	{
		string[] words = line.Split (' ');
		// rest is everything after the verb, e.g. "click Play Button" gives "Play Button"; words
		// splits on single spaces only.
		string rest = line.Substring (words [0].Length).Trim ();
		GameObject a = null, b = null;
		// For hit, enter and exit with exactly two names, the single | looks up both even when the
		// first is missing, so each missing name is reported before the command stops. With
		// another word count a stays null, the guarded cases below fail, and the line is reported
		// as unknown.
		if (new[] { "hit", "enter", "exit" }.Contains (words [0]) && words.Length == 3 && (a = Named (words [1])) == null | (b = Named (words [2])) == null)
			return;
		switch (words [0]) {
		case "click":
			// While a native popup is showing, click picks one of its actions by title instead of
			// pressing a UI button.
			if (MNPopup.showing != null) {
				if (!MNPopup.Pick (rest))
					Console.WriteLine ("The popup has no action '" + rest + "'");
			} else if (Named (rest)?.GetComponent<Button> () is Button button)
				button.onClick.Invoke ();
			return;
		case "type":
			InputField field = words.Length > 1 ? Named (words [1])?.GetComponent<InputField> () : null;
			if (field != null)
				field.text = rest.Substring (words [1].Length).Trim ();
			return;
		case "key":
			if (Enum.TryParse (rest, out KeyCode key))
				Engine.PressKey (key);
			else
				Console.WriteLine ("Unknown key '" + rest + "'");
			return;
		case "stick" when words.Length == 3:
			CF2Input.HoldStick (Number (words [1]), Number (words [2]));
			return;
		case "hit" when a != null:
			a.SendMessage ("OnCollisionEnter", new Collision (b));
			b.SendMessage ("OnCollisionEnter", new Collision (a));
			return;
		case "enter" when a != null:
			a.SendMessage ("OnTriggerEnter", b.GetComponent<Collider> ());
			return;
		case "exit" when a != null:
			a.SendMessage ("OnTriggerExit", b.GetComponent<Collider> ());
			return;
		case "send" when words.Length >= 3:
			Named (words [1])?.SendMessage (words [2], string.Join (" ", words.Skip (3)));
			return;
		case "wait" when words.Length == 2:
			Engine.Run (Number (words [1]));
			return;
		case "show":
			foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text> ())
				Console.WriteLine (text.name + ": " + text.text);
			return;
		}
		Console.WriteLine ("Unknown command: " + line);
	}
}
