// Stand-in for the device's native dialog plug-in (MNPopup): Show prints it and keeps it showing;
// the host or a test picks an action by its title.
using System;
using System.Collections.Generic;

public class MNPopup
{
	/// <summary>The popup on screen, or null.</summary>
	public static MNPopup showing;
	readonly string title, message;
	readonly List<(string title, Action action)> actions = new List<(string, Action)> ();
	Action dismissed;

	public MNPopup (string title, string message)
	{
		this.title = title;
		this.message = message;
	}

	public void AddAction (string actionTitle, Action action) { actions.Add ((actionTitle, action)); }
	public void AddDismissListener (Action listener) { dismissed = listener; }

	public void Show ()
	{
		Console.WriteLine ("Popup: " + title + " - " + message + " [" + string.Join (" | ", actions.ConvertAll (a => a.title)) + "]");
		showing = this;
	}

	/// <summary>Picks the showing popup's action with that title; false when there is none.</summary>
	public static bool Pick (string actionTitle)
	{
		var found = showing?.actions.Find (a => a.title == actionTitle);
		if (found?.action == null)
			return false;
		showing = null;
		found.Value.action ();
		return true;
	}
}
