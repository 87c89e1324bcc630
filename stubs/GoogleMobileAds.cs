// Stand-in for the Google Mobile Ads (AdMob) SDK: an interstitial that prints its load request.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd (AdRequest request) { Console.WriteLine ("AdMob: interstitial requested for '" + adUnitId + "'"); }
	}

	public class RewardBasedVideoAd { }
}
