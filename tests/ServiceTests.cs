/*
 * Checks the service glue reached from the menu and gameplay scenes: ad networks, analytics,
 * social login, game sign-in, the terms popup and in-app purchases. Results are read from console
 * lines, recorded Java calls, MNPopup.showing, PlayerPrefs and UI text. Starting offline is
 * expected to skip every service. Several cases check that a callback takes effect only on the
 * next Engine.Frame.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

public class ServiceTests : World
{
	[Fact]
	public void AdsStartWhenOnline ()
	{
		// Online by default, startup must print each service's initialisation line, and the saved
		// AdsRemoved of 1 is reported back by areAdsRemoved.
		PlayerPrefs.SetInt ("AdsRemoved", 1);
		Menu ();
		foreach (string line in new[] { "AdMob: interstitial requested for 'admob-interstitial-android'", "Unity Ads: initialised 'unity-ads-android'", "Facebook: initialised", "Facebook: app activated" })
			Assert.Contains (line, Printed);
		Assert.True (AdsManager.adsManager.areAdsRemoved ());
		Assert.Equal ("https://play.google.com/store/apps/details?id=com.balltown.game", AdsManager.adsManager.rateLink ());
	}

	[Fact]
	public void OfflineSkipsEveryService ()
	{
		// Offline, areAdsRemoved is false despite the saved 1, and neither the direct calls nor
		// the clicks may print any service line.
		Application.internetReachability = NetworkReachability.NotReachable;
		PlayerPrefs.SetInt ("AdsRemoved", 1);
		Menu ();
		Assert.False (AdsManager.adsManager.areAdsRemoved ());
		AdsManager.adsManager.recordUnityLogs ("event");
		AdsManager.adsManager.LoadInterstitial ();
		Do ("click Settings Button", "click Facebook Login", "click Leaderboard");
		Assert.DoesNotContain ("Facebook:", Printed);
		Assert.DoesNotContain ("Unity Ads", Printed);
		Assert.DoesNotContain ("AdMob", Printed);
		Assert.DoesNotContain ("Analytics", Printed);
		Assert.DoesNotContain ("Sign-in", Printed);
		Assert.DoesNotContain ("Audience Network", Printed);
	}

	[Fact]
	public void RewardedVideoFinishedRevivesThePlayer ()
	{
		Play ();
		// The first hit is between equal sizes and changes nothing; at scale 2 the rival wins, and
		// the 3 s wait lets the revive offer appear.
		Do ("hit Rival1 Player1");
		Obj ("Rival1").transform.localScale = new Vector3 (2, 2, 2);
		Do ("hit Rival1 Player1", "wait 3");
		// Handled without a frame, the click has stopped the spinner but no video result has
		// arrived; one frame later the reward is logged, the player is back and the offer is gone.
		Program.Handle ("click WatchAd");
		Assert.True (BasicEnemyAI_Handler.bAI.stopSpinner);
		Assert.DoesNotContain ("Video completed", Printed);
		Engine.Frame ();
		Assert.Contains ("AdsManger : Video completed - Offer a reward to the player", Printed);
		Assert.Contains ("Analytics: AdManager: Unity Rewareded Event =Completed", Printed);
		Assert.True (Shown ("Player1"));
		Assert.False (Shown ("ReviveOffer"));
	}

	[Theory]
	[InlineData (ShowResult.Skipped, "AdsManger : Video was skipped - Do NOT reward the player")]
	[InlineData (ShowResult.Failed, "AdsManger : Video failed to show")]
	public void RewardedVideoNotFinishedIsOnlyLogged (ShowResult result, string line)
	{
		Play ();
		Obj ("Rival1").transform.localScale = new Vector3 (2, 2, 2);
		Do ("hit Rival1 Player1", "wait 3");
		// The viewer result is set before the click; the spinner fill sampled after 1 s must be
		// unchanged 4 s later, and the player stays gone.
		Advertisement.viewerResult = result;
		Do ("click WatchAd", "wait 1");
		float countdown = GameplayScript_Handler.gsh.spinnerImage.fillAmount;
		Do ("wait 4");
		Assert.Contains (line, Printed);
		Assert.False (Shown ("Player1"));
		Assert.Equal (countdown, GameplayScript_Handler.gsh.spinnerImage.fillAmount);
	}

	[Fact]
	public void FacebookInterstitialLoadsThroughTheMainThreadQueue ()
	{
		Menu ();
		// The load request is printed at once, but the loaded line only appears after a frame
		// runs.
		AdsManager.adsManager.LoadInterstitial ();
		Assert.Contains ("Audience Network: loading interstitial 'fb-interstitial-android'", Printed);
		Assert.DoesNotContain ("Interstitial ad loaded.", Printed);
		Engine.Frame ();
		Assert.Contains ("Interstitial ad loaded.", Printed);
	}

	[Fact]
	public void FacebookLoginFromSettings ()
	{
		Menu ();
		Do ("click Settings Button", "click Facebook Login");
		Assert.Contains ("Facebook: login asked for public_profile, email, user_friends", Printed);
	}

	[Fact]
	public void AnalyticsEventsAreSent ()
	{
		Menu ();
		// The social network event carries the value as fb_description, while the analytics event
		// prints as name=value.
		AdsManager.adsManager.recordFBLogs ("Level", "Started");
		AdsManager.adsManager.recordUnityLogs ("Round", "Score", 42);
		Assert.Contains ("Facebook: event Level fb_description=Started", Printed);
		Assert.Contains ("Analytics: Round Score=42", Printed);
	}

	[Theory]
	[InlineData ("France", true)]
	[InlineData ("GB", true)]
	[InlineData ("Brazil", false)]
	[InlineData ("", false)]
	public void TermsShowForEuCountries (string country, bool shown)
	{
		// With a location fix, the coordinates go to getCountry with AdsManager as the reply
		// target; the reply is then sent back by hand, and France and GB must raise the terms
		// popup while Brazil must not.
		Input.location.isEnabledByUser = true;
		Input.location.lastData = new LocationInfo { latitude = 48.5f, longitude = 2.25f };
		Menu ();
		Assert.Contains ("com.balltown.game.UnityPlayerActivity.getCountry(AdsManager, 48.5, 2.25)", AndroidJavaObject.calls);
		Do ("send AdsManager CallTermsAndCondition " + country);
		Assert.Equal (shown, MNPopup.showing != null);
		if (shown) {
			Do ("click Privacy Policy");
			Assert.Contains ("OpenURL: https://balltown.example/privacy", Printed);
		}
	}

	[Fact]
	public void PlayGamesSignsInAtStart ()
	{
		Menu ();
		Assert.Contains ("Play Games: activated", Printed);
		Assert.True (Social.localUser.authenticated);
	}

	[Fact]
	public void EachPaidProductTakesEffect ()
	{
		Menu ();
		// Setting pays to true makes purchases succeed; coins go 0 to 600 to 950 to 1100, and the
		// three pack keys must sum to 3.
		StoreController.pays = true;
		Do ("click Remove Ads");
		Assert.True (AdsManager.adsManager.areAdsRemoved ());
		Assert.False (Shown ("Remove Ads"));
		Do ("click Unlock All");
		Assert.Equal (2, PlayerPrefs.GetInt ("TotalLevelsUnlocked"));
		Assert.False (Shown ("Unlock All"));
		Do ("click Gold Pack");
		Assert.Equal ("600", TextOf ("Coins"));
		Do ("click Silver Pack 1");
		Assert.Equal ("950", TextOf ("Coins"));
		Do ("click Silver Pack 2");
		Assert.Equal ("1100", TextOf ("Coins"));
		Assert.Equal (3, PlayerPrefs.GetInt ("GoldPack") + PlayerPrefs.GetInt ("SilverPack1") + PlayerPrefs.GetInt ("SilverPack2"));
	}
}
