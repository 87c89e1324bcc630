/*
 * Provides the base for the test classes. The constructor resets the engine, clears
 * InAppPurchaseManager's static store fields, registers the main menu and gameplay as scenes 0 and
 * 1, and captures the console for Printed. Helpers feed event strings a frame at a time, find
 * objects by name and bring the game to the menu or into play.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh world with the example's scenes, driven by host events.</summary>
public abstract class World
{
	readonly StringWriter output = new StringWriter ();

	protected World ()
	{
		Engine.Reset ();
		// These fields are static and would carry over between tests, so each test starts with no
		// store.
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
			typeof (InAppPurchaseManager).GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		Engine.Scenes [0] = Scenes.MainMenu;
		Engine.Scenes [1] = Scenes.Gameplay;
		// Printed holds only what is written after this point.
		Console.SetOut (output);
	}

	protected string Printed { get { return output.ToString (); } }

	protected static void Do (params string[] events)
	{
		foreach (string e in events) {
			Program.Handle (e);
			// A frame runs after each event, so each one settles before the next is handled.
			Engine.Frame ();
		}
	}

	protected static GameObject Obj (string name) { return GameObject.Find (name); }
	protected static T Get<T> (string name) { return Obj (name).GetComponent<T> (); }
	protected static string TextOf (string name) { return Get<Text> (name).text; }
	protected static bool Shown (string name) { return Obj (name) != null; }

	protected static void Menu ()
	{
		SceneManager.LoadScene (0);
		// One frame starts the scene, then 2.1 s passes the loading delay.
		Engine.Frame ();
		Engine.Run (2.1f);
	}

	/// <summary>From the menu, names the player Alice and plays level 0 with the given player model.</summary>
	protected static void Play (int player = 0)
	{
		PlayerPrefs.SetInt ("FirstTimeComing", 1);
		PlayerPrefs.SetInt ("currentSelectedPlayer", player);
		Menu ();
		Do ("click Play Button", "type InputField Alice", "click OK", "wait 0.1");
	}

	protected static T Private<T> (object target, string field)
	{
		// GetField returns null for an unknown name, so a missing field ends in a
		// NullReferenceException.
		return (T)target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue (target);
	}
}
