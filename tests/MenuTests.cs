/*
 * Drives the main menu scene through the shared World harness. Each test seeds PlayerPrefs or
 * platform state and loads the menu. It then feeds click, key, type and wait events through Do.
 * Finally it checks which named objects can be found, the text of UI elements, the audio state,
 * and lines captured from the console or from recorded Java calls. The cases cover the startup
 * loading delay, the first-play name prompt, screen navigation with the back key, level choice,
 * sound toggles, purchases, restore, rating, exit, leaderboard sign-in and the social page
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : World
{
	[Fact]
	public void StartUpShowsLoadingThenTheMenuFromSavedState ()
	{
		// These saved values are written before the scene loads, so the menu must read them at
		// startup; coins and stars are expected back as the texts "120" and "7".
		PlayerPrefs.SetInt ("TotalEarnedCoins", 120);
		PlayerPrefs.SetInt ("TotalEarnedStars", 7);
		PlayerPrefs.SetInt ("MusicOff", 1);
		PlayerPrefs.SetInt ("MusicOffs", 1);
		PlayerPrefs.SetInt ("AdsRemoved", 1);
		PlayerPrefs.SetInt ("TotalLevelsUnlocked", 2);
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		// At 1.9 s the loading delay has not yet passed, so the image is still up and Coins is
		// empty; 0.2 s later (2.1 s in all, the figure Menu also waits) the image is gone and the
		// counters are filled.
		Engine.Run (1.9f);
		Assert.True (Shown ("Loading Image"));
		Assert.Equal ("", TextOf ("Coins"));
		Engine.Run (0.2f);
		Assert.False (Shown ("Loading Image"));
		Assert.Equal (new[] { "120", "7" }, new[] { TextOf ("Coins"), TextOf ("Stars") });
		AudioSource music = SoundManager._SoundManager.musicSource;
		// With music off, the source is expected to keep playing but muted, while a listener
		// volume of 0 shows that sound is off too.
		Assert.True (music.isPlaying && music.mute);
		Assert.Equal (0, AudioListener.volume);
		Assert.Equal ("Sound Off", MainMenuScriptHandler.mmsh.musicB.sprite.name);
		// AdsRemoved set to 1 hides all three of these buttons at once.
		Assert.False (Shown ("Remove Ads") || Shown ("Unlock All") || Shown ("More Apps Button"));
	}

	[Fact]
	public void FirstPlayAsksTheNameAndIgnoresAnEmptyOne ()
	{
		// No getname value is saved here, so Play leads to the name dialog, and OK with nothing
		// typed keeps the dialog up and the HUD hidden.
		Menu ();
		Do ("click Play Button", "click OK", "wait 0.1");
		Assert.True (Shown ("Name Dialog"));
		Assert.False (Shown ("HUD"));
		// The typed name must be saved under "playername", appear in PlayerName, and the gameplay
		// scene's Town1 and Player1 must load.
		Do ("type InputField Alice", "click OK", "wait 0.1");
		Assert.Equal ("Alice", PlayerPrefs.GetString ("playername"));
		Assert.Equal ("Alice", TextOf ("PlayerName"));
		Assert.True (Shown ("Town1") && Shown ("Player1"));
	}

	[Fact]
	public void NavigationOpensScreensAndTheBackKeyLeavesEachOne ()
	{
		// A getname of 1 skips the name dialog, so Play goes straight to the selection screen.
		PlayerPrefs.SetInt ("getname", 1);
		PlayerPrefs.SetInt ("TotalLevelsUnlocked", 1);
		Menu ();
		Do ("click Play Button");
		Assert.True (Shown ("Selection Screen") && !Shown ("Main Menu") && !Shown ("Name Dialog"));
		Do ("click Next");
		Assert.True (Shown ("Level Selection") && !Shown ("Selection Screen"));
		// With TotalLevelsUnlocked at 1, the first two level entries carry no lock and the third
		// does.
		Assert.Equal (new[] { false, false, true }, new[] { Shown ("Lock 1"), Shown ("Lock 2"), Shown ("Lock 3") });
		// Escape steps back one screen at a time (level selection, then selection screen, then
		// main menu) and raises no popup on the way.
		Do ("key Escape");
		Assert.True (Shown ("Selection Screen") && !Shown ("Level Selection"));
		Do ("key Escape");
		Assert.True (Shown ("Main Menu") && !Shown ("Selection Screen"));
		Assert.Null (MNPopup.showing);
		// The on-screen Back and Selection Back buttons must retrace the same path that Escape
		// takes.
		Do ("click Play Button", "click Next", "click Back");
		Assert.True (Shown ("Selection Screen"));
		Do ("click Selection Back", "click Settings Button");
		Assert.True (Shown ("Settings Dialog"));
		// Opening settings is expected to send showAd to the current activity through a Java call,
		// which AndroidJavaObject records.
		Assert.Contains ("com.unity3d.player.UnityPlayer.currentActivity.unityCallJava(showAd)", AndroidJavaObject.calls);
		Do ("click Close");
		Assert.False (Shown ("Settings Dialog"));
	}

	[Fact]
	public void ChosenLevelIsPlayed ()
	{
		PlayerPrefs.SetInt ("getname", 1);
		PlayerPrefs.SetInt ("TotalLevelsUnlocked", 2);
		Menu ();
		Do ("click Play Button", "click Next");
		// Program.Handle is called directly instead of Do so that no frame runs, and the loading
		// image must already show right after the click.
		Program.Handle ("click Level 3");
		Assert.True (Shown ("Loading Image"));
		// A 0.04 s run must be enough to load the chosen level, with Town3 present and Town1
		// absent.
		Engine.Run (0.04f);
		Assert.True (Shown ("Town3") && !Shown ("Town1"));
	}

	[Fact]
	public void SoundAndMusicTogglesApplyAndAreRemembered ()
	{
		Menu ();
		// Sound and music are toggled off, then scene 0 is reloaded past the loading delay, so the
		// button sprite and the mute must come back from saved state.
		Do ("click Settings Button", "click Sound", "click Music Button");
		Assert.Equal (0, AudioListener.volume);
		Assert.True (SoundManager._SoundManager.musicSource.mute);
		UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		Engine.Run (2.1f);
		Assert.Equal ("Sound Off", MainMenuScriptHandler.mmsh.soundButton.sprite.name);
		Assert.True (SoundManager._SoundManager.musicSource.mute);
		// Toggling both again, in the other order, turns them back on and leaves both music keys
		// saved as 0.
		Do ("click Settings Button", "click Music Button", "click Sound");
		Assert.False (SoundManager._SoundManager.musicSource.mute);
		Assert.Equal (1, AudioListener.volume);
		Assert.Equal (0, PlayerPrefs.GetInt ("MusicOff") + PlayerPrefs.GetInt ("MusicOffs"));
	}

	[Fact]
	public void BuyingIsAnsweredUnpaid ()
	{
		Menu ();
		// The counter is hooked to a static event and unhooked before the asserts so that it does
		// not stay attached into later tests.
		int succeeded = 0;
		InAppPurchaseManager.onPurchaseSucessFull count = () => succeeded++;
		InAppPurchaseManager.PurchaseSucessFull += count;
		// Without a paying store, both the direct BuyProduct call and the Gold Pack click must
		// fail: no success event, a PaymentDeclined line, Remove Ads still shown and coins still
		// 0.
		InAppPurchaseManager.inAppManager.BuyProduct ("com.balltown.removeads");
		Do ("click Gold Pack");
		InAppPurchaseManager.PurchaseSucessFull -= count;
		Assert.Equal (0, succeeded);
		Assert.Contains ("OnPurchaseFailed: FAIL. Product: 'com.balltown.removeads', PurchaseFailureReason: PaymentDeclined", Printed);
		Assert.True (Shown ("Remove Ads"));
		Assert.Equal ("0", TextOf ("Coins"));
	}

	[Fact]
	public void RestoreWorksOnAppleOnly ()
	{
		Menu ();
		Do ("click Restore");
		// Android is the default platform here; switching Application.platform to IPhonePlayer
		// lets the same click carry on.
		Assert.Contains ("RestorePurchases FAIL. Not supported on this platform. Current = Android", Printed);
		Application.platform = RuntimePlatform.IPhonePlayer;
		Do ("click Restore");
		Assert.Contains ("RestorePurchases continuing: True", Printed);
	}

	[Fact]
	public void RateUsOpensTheStorePage ()
	{
		Menu ();
		Do ("click Rate Us");
		// Rate Us alone only opens a dialog; the store page opens on Yes, together with an
		// analytics line.
		Assert.DoesNotContain ("OpenURL", Printed);
		Do ("click Yes");
		Assert.Contains ("Analytics: User Rated from Rate Us Dialoug", Printed);
		Assert.Contains ("OpenURL: https://play.google.com/store/apps/details?id=com.balltown.game", Printed);
		Assert.Null (MNPopup.showing);
		Do ("click Settings Button", "click Rate Now");
		// Split on the store-page line gives n+1 pieces for n occurrences, so a result of 2 means
		// Rate Now in settings opened the page a second time.
		Assert.Equal (2, Printed.Split ("OpenURL: https://play.google.com/store/apps/details?id=com.balltown.game").Length - 1);
	}

	[Fact]
	public void BackKeyOnTheMenuAsksToExitAndYesQuits ()
	{
		Menu ();
		// No on the exit prompt leaves quitRequested false; Yes sets it and prints both analytics
		// lines.
		Do ("key Escape", "click No");
		Assert.False (Application.quitRequested);
		Do ("key Escape", "click Yes");
		Assert.True (Application.quitRequested);
		Assert.Contains ("Analytics: User exit the game from main menu", Printed);
		Assert.Contains ("Analytics: User left the game", Printed);
	}

	[Fact]
	public void LeaderboardShowsWhenSignedInElseSignsIn ()
	{
		// The game starts offline so no sign-in happens at startup; once online, the first
		// Leaderboard click only signs in and the second shows the board.
		Application.internetReachability = NetworkReachability.NotReachable;
		Menu ();
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		Do ("click Leaderboard");
		Assert.Contains ("Login Sucessfull", Printed);
		Assert.DoesNotContain ("Leaderboard UI", Printed);
		Do ("click Leaderboard");
		Assert.Contains ("Leaderboard UI", Printed);
	}

	[Fact]
	public void PageLinksOpen ()
	{
		Menu ();
		// Both social buttons must print an OpenURL line for their page.
		Do ("click Facebook", "click Google Plus");
		Assert.Contains ("OpenURL: https://www.facebook.com/balltown", Printed);
		Assert.Contains ("OpenURL: https://plus.google.com/+balltown", Printed);
	}
}
