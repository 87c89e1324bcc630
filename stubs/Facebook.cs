// Stand-in for the Facebook SDK for Unity (Facebook.Unity): initialises at once and prints each call.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate ();
	public delegate void HideUnityDelegate (bool isUnityShown);

	public static class AppEventParameterName
	{
		public const string Description = "fb_description";
	}

	public static class FB
	{
		public static bool IsInitialized { get; private set; }

		public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			Console.WriteLine ("Facebook: initialised");
			onInitComplete?.Invoke ();
		}

		public static void ActivateApp () { Console.WriteLine ("Facebook: app activated"); }

		/// <summary>
		/// The callback is never invoked here, unlike the real SDK, which calls it with the login
		/// result.
		/// </summary>
		public static void LogInWithReadPermissions (IEnumerable<string> permissions, Action<object> callback)
		{
			Console.WriteLine ("Facebook: login asked for " + string.Join (", ", permissions));
		}

		public static void LogAppEvent (string logEvent, float? valueToSum, Dictionary<string, object> parameters)
		{
			string data = "";
			foreach (var pair in parameters ?? new Dictionary<string, object> ())
				data += " " + pair.Key + "=" + pair.Value;
			Console.WriteLine ("Facebook: event " + logEvent + data);
		}

		internal static void Reset () { IsInitialized = false; }
	}
}
