// Stand-in for the Facebook Audience Network SDK's ad classes; AdHandler and AdPosition are the
// project's own (src/AudienceNetwork). The load result reaches the game through AdHandler's queue.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class InterstitialAd
	{
		readonly string placementId;
		AdHandler handler;
		public Action InterstitialAdDidLoad, InterstitialAdWillLogImpression, InterstitialAdDidClick;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd (string placementId) { this.placementId = placementId; }

		public void Register (GameObject gameObject) { handler = gameObject.AddComponent<AdHandler> (); }

		public bool LoadAd ()
		{
			Console.WriteLine ("Audience Network: loading interstitial '" + placementId + "'");
			handler.executeOnMainThread (() => InterstitialAdDidLoad?.Invoke ());
			return true;
		}

		public bool Show ()
		{
			Console.WriteLine ("Audience Network: showing interstitial '" + placementId + "'");
			return true;
		}
	}

	public class AdView
	{
		public void Dispose () { Console.WriteLine ("Audience Network: banner disposed"); }
		public static implicit operator bool (AdView view) { return view != null; }
	}
}
