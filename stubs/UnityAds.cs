// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): the ad plays on Show and its result
// arrives on the next frame, through a coroutine on a hidden host object.
using System;
using System.Collections;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		/// <summary>What the viewer does with the next ad; Finished unless a test sets another.</summary>
		public static ShowResult viewerResult = ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode)
		{
			initialized = true;
			Console.WriteLine ("Unity Ads: initialised '" + gameId + "'" + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady () { return initialized; }

		public static void Show (string placementId, ShowOptions options)
		{
			Console.WriteLine ("Unity Ads: showing '" + placementId + "'");
			var player = new GameObject ("Unity Ads player").AddComponent<MonoBehaviour> ();
			player.StartCoroutine (Play (options, viewerResult, player.gameObject));
		}

		static IEnumerator Play (ShowOptions options, ShowResult result, GameObject player)
		{
			yield return null;
			Object.Destroy (player);
			options.resultCallback?.Invoke (result);
		}

		internal static void Reset ()
		{
			initialized = false;
			viewerResult = ShowResult.Finished;
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent (string customEventName, System.Collections.Generic.IDictionary<string, object> eventData = null)
		{
			string data = "";
			if (eventData != null)
				foreach (var pair in eventData)
					data += " " + pair.Key + "=" + pair.Value;
			Console.WriteLine ("Analytics: " + customEventName + data);
		}
	}
}
