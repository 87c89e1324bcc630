// Stand-in for the sign-in and leaderboard service behind UnityEngine.Social: a local user that
// signs in, and the best score kept for each leaderboard.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate (Action<bool> callback)
		{
			authenticated = true;
			Console.WriteLine ("Sign-in: local user signed in");
			callback (true);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		public static SocialPlatforms.LocalUser localUser { get; private set; } = new SocialPlatforms.LocalUser ();
		/// <summary>The best score reported to each leaderboard.</summary>
		public static Dictionary<string, long> bestScores = new Dictionary<string, long> ();

		public static void ReportScore (long score, string board, Action<bool> callback)
		{
			Console.WriteLine ("Leaderboard: " + score + " reported to " + board);
			bestScores [board] = Math.Max (score, bestScores.GetValueOrDefault (board, long.MinValue));
			callback (true);
		}

		public static void ShowLeaderboardUI ()
		{
			Console.WriteLine ("Leaderboard UI");
			foreach (var pair in bestScores)
				Console.WriteLine ("  " + pair.Key + ": " + pair.Value);
		}

		internal static void Reset ()
		{
			localUser = new SocialPlatforms.LocalUser ();
			bestScores.Clear ();
		}
	}
}
