// Stand-in for Google Play Games for Unity: activation only; sign-in and scores go through Social.
using System;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build () { return new PlayGamesClientConfiguration (); }
		}
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		public static void InitializeInstance (BasicApi.PlayGamesClientConfiguration configuration) { }

		public static PlayGamesPlatform Activate ()
		{
			Console.WriteLine ("Play Games: activated");
			return new PlayGamesPlatform ();
		}
	}
}
