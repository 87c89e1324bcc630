/*
 * Acts as one persistent MonoBehaviour that sets up interstitial and rewarded ad providers,
 * analytics logging and native popups for the game. Awake claims the static adsManager slot, keeps
 * that object across scene loads and starts a location coroutine that can end in an EU terms
 * popup. Start then picks the ad IDs and initializes the providers. Most public methods first
 * check internet reachability and quietly do nothing when offline. Unity rewarded results come
 * back through HandleShowResult, which raises the static rewardedCompleted event for listeners
 * elsewhere.
 */
using UnityEngine;
using System.Collections;

using GoogleMobileAds;
using GoogleMobileAds.Api;

using Facebook.Unity;

using UnityEngine.Advertisements;
using UnityEngine.Analytics;

using System.Collections.Generic;

public class AdsManager : MonoBehaviour
{
	[Header ("*** Game Essentials ***")]
	public string
		productName;
	public string
		packageName;
	public string
		currentVersion;

	[Header ("*** Android Ad ID's ***")]
	public string
		adMobInterstitialAdIdAnd;
	public string
		unityAdIDAnd;
	public string
		facebookInterstitialAdIdAnd;

	[Header ("*** iOS Ad ID's ***")]
	public string
		adMobInterstitialAdIdIOS;
	public string
		unityAdIDIOS;
	public string
		facebookInterstitialAdIdIOS;

	/// <summary>
	/// These are the IDs actually passed to the SDKs in initAds. initAdsIDs fills them from the
	/// Android fields only when testingMode is off, and this class never copies the iOS fields into
	/// them.
	/// </summary>
	string adMobInterstitialAdId;
	string unityAdID;
	string facebookInterstitialAdId;

	[Header ("** Other Information **")]
	[Header ("More Apps Link Info.")]
	[SerializeField]
	private string[]
		moreAppsLinks;

	string
		finalLauchLink;

	public launchingAccountName
		launch_AccountName;

	[Header ("Rate Us Link")]
	[SerializeField]
	private string
		rateAppsLink;

	[Header ("Google Plus Link")]
	[SerializeField]
	private string
		gPlusLink;

	[Header ("Facebook Link")]
	[SerializeField]
	private string
		fbLink;

	[Header ("Privacy Links Info.")]
	[SerializeField]
	private string[]
		privacyLinks;

	[SerializeField]
	private string
		privacyLink;
		
	[Header ("-- Testing Mode --")]
	[SerializeField]
	private bool
		testingMode;

	/// <summary>
	/// Initialized is set once initAds runs while online. adsRemoved mirrors the AdsRemoved
	/// PlayerPrefs flag, where 1 means ads are removed.
	/// </summary>
	bool
		Initialized,
		adsRemoved;

	InterstitialAd
		interstitial;
	
	InterstitialAd
		interstitialRewarded;

	AdRequest
		interstitialRequest,
		rewardedRequest;

	AudienceNetwork.AdView
		adView;
	AudienceNetwork.InterstitialAd
		interstitialAd;

	RewardBasedVideoAd
		rewardBasedVideo;			

	/// <summary>
	/// The Facebook load callback sets this and showFacebookInterstitial clears it after showing,
	/// so a loaded interstitial is shown at most once before another load is needed.
	/// </summary>
	bool
		facebookInterstitialAdLoaded;

	int
		backMenuShowingCount,
		bacToMMShowingCount,
		settingShowingCount,
		pauseMenuShowingCount,
		failCompleteShowingCount;

	public static AdsManager
		adsManager;

	/// <summary>
	/// Listeners on rewardedCompleted run when a Unity rewarded video reports Finished.
	/// </summary>
	public delegate void onRewardedVideoViewedSuccessfull ();

	public static event
		onRewardedVideoViewedSuccessfull
		rewardedCompleted;

	/// <summary>
	/// Holds country names plus three- and two-letter codes. CallTermsAndCondition matches against
	/// them exactly and case-sensitively: "DE" or "Germany" shows the popup, but "germany" does
	/// not.
	/// </summary>
	List<string> EUlist = new List<string> { "Austria", "AUT", "AT", "Belgium", "BEL", "BE", "Bulgaria", "BGR", "BG",
		"Croatia", "HRV", "HR", "Republic of Cyprus", "CYP", "CY", "Cyprus", "Czech Republic", "CZE", "CZ",
		"Denmark", "DNK", "DK", "Estonia", "EST", "EE", "Finland", "FIN", "FI", "France", "FRA", "FR",
		"Germany", "DEU", "DE", "Greece", "GRC", "GR", "Hungary", "HUN", "HU", "Ireland", "IRL", "IE",
		"Italy", "ITA", "IT", "Latvia", "LVA", "LV", "Lithuania", "LTU", "LT", "Luxembourg", "LUX", "LU",
		"Malta", "MLT", "MT", "Netherlands", "NLD", "NL", "Poland", "POL", "PL", "Portugal", "PRT", "PT",
		"Romania", "ROU", "RO", "Slovakia", "SVK", "SK", "Slovenia", "SVN", "SI", "Spain", "ESP", "ES",
		"Sweden", "SWE", "SE", "UK", "GBR", "GB", "Great Britan", "England", "United Kingdom"};

	/// <summary>
	/// The first instance becomes the shared adsManager and survives scene changes, while later
	/// instances destroy their GameObject.
	/// </summary>
	void Awake ()
	{
		if (adsManager == null) {				
			adsManager = this;
			DontDestroyOnLoad (this.gameObject);
		} else {
			Destroy (this.gameObject);
		}
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// The location lookup starts in Awake, so it begins before the ad setup that Start
		// performs.
		callTermsAndCondition ();
	}

	// Use this for initialization
	void Start ()
	{				
		// Order matters here, because initAds reads the ID fields that initAdsIDs fills.
		initAdsIDs ();
		initAds ();
	}

	void initAdsIDs ()
	{
		if (!testingMode) {
			adMobInterstitialAdId = adMobInterstitialAdIdAnd;
			unityAdID = unityAdIDAnd;
			facebookInterstitialAdId = facebookInterstitialAdIdAnd;
		}
	}

	void initAds ()
	{
		// With no network at startup nothing is set up: no AdMob object, no SDK init, and no read
		// of the stored AdsRemoved flag. Nothing in this class runs initAds again.
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {

			Initialized = true;
		
			if (PlayerPrefs.GetInt ("AdsRemoved", 0) == 1) {
				adsRemoved = true;
			}

			//********* INTERSTITIALS *********

			// AdMob Intertitial
			interstitial = new InterstitialAd (adMobInterstitialAdId);

			// Unity Ads
			Advertisement.Initialize (unityAdID, testingMode);
              
			//********* FACEBOOK PLUGIN *********
			// Initialize the Facebook SDK
			if (!FB.IsInitialized) {
				// InitCallback runs when SDK init completes, and OnHideUnity runs when the SDK
				// hides or shows the game.
				FB.Init (InitCallback, OnHideUnity);
			} else {

				// Already initialized, signal an app activation App Event
				FB.ActivateApp ();
			}
		
			// RateUs Link
			rateAppsLink = "https://play.google.com/store/apps/details?id=" + packageName;

			// Request
			requestAdmobInterstitial ();
		}
	}

	private void InitCallback ()
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			if (FB.IsInitialized) {
				// Signal an app activation App Event
				FB.ActivateApp ();
			} else {
				Debug.Log ("Failed to Initialize the Facebook SDK");
			}
		}
	}

	/// <summary>
	/// Freezes game time (timeScale 0) while the SDK hides the game and restores normal speed
	/// (timeScale 1) when it is shown again. The change is skipped while offline.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			if (!isGameShown) {
				// Pause the game - we will need to hide
				Time.timeScale = 0;
			} else {
				// Resume the game - we're getting focus again
				Time.timeScale = 1;
			}
		}
	}

    /// <summary>
    /// Each call creates a new Audience Network interstitial, registers it on this GameObject and
    /// starts loading it. Only the load callback sets facebookInterstitialAdLoaded, and a failed
    /// load leaves that flag false.
    /// </summary>
    public void LoadInterstitial() {
        if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
            interstitialAd = new AudienceNetwork.InterstitialAd(facebookInterstitialAdId);
            interstitialAd.Register(this.gameObject);

            // Set delegates to get notified on changes or when the user interacts with the ad.
            interstitialAd.InterstitialAdDidLoad = delegate () {
                Debug.Log ("Interstitial ad loaded.");
                facebookInterstitialAdLoaded = true;
            };
            interstitialAd.InterstitialAdDidFailWithError = delegate (string error) {
            };
            interstitialAd.InterstitialAdWillLogImpression = delegate () {
                Debug.Log ("Interstitial ad logged impression.");
            };
            interstitialAd.InterstitialAdDidClick = delegate () {
                Debug.Log ("Interstitial ad clicked.");
            };

            // Initiate a request to load an ad.
            interstitialAd.LoadAd();
        }
    }

	// AdMob Functions
	private void requestAdmobInterstitial ()
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			// A fresh request with no targeting is built for every load.
			interstitialRequest = new AdRequest.Builder ().Build ();
			interstitial.LoadAd (interstitialRequest);

		}
	}

	// Facebook Functions
	public void FaceeBookLogin ()
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			// The null callback means the login result is not handled here.
			FB.LogInWithReadPermissions(perms, null);
		}
	}

	public void destroyFacebookBannerAd ()
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			if (adView) {
				adView.Dispose ();
			}
		}
	}
	
	/// <summary>
	/// Asks the current Android activity to run its unityCallJava method with the argument
	/// "showAd". This method does no reachability check.
	/// </summary>
	public void showAd ()
	{
		AndroidJavaObject up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject currentActivity = up.GetStatic <AndroidJavaObject> ("currentActivity");

		currentActivity.Call ("unityCallJava", new object[]{ "showAd" });
	}

	/// <summary>
	/// Returns true only when a loaded ad was shown. Otherwise it starts a new load and returns
	/// false, so a later call can show the ad once loading completes.
	/// </summary>
	private bool showFacebookInterstitial ()
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
				if (facebookInterstitialAdLoaded) {
					interstitialAd.Show ();
					facebookInterstitialAdLoaded = false;
					return true;
				} else {
					LoadInterstitial ();
					return false;
				}
		}
		return false;
	}

	/// <summary>
	/// Shows the "rewardedVideo" placement only when Unity Ads reports ready, then sets stopSpinner
	/// on BasicEnemyAI_Handler.bAI. If the ad is not ready, or the device is offline, nothing
	/// happens and no result callback fires.
	/// </summary>
	public void showUnityRewardedAd ()
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {			
			if (Advertisement.IsReady ()) {
				var options = new ShowOptions {
					resultCallback = HandleShowResult
				};
				Advertisement.Show ("rewardedVideo", options);
                    BasicEnemyAI_Handler.bAI.stopSpinner = true;
			}
		}
	}

	/// <summary>
	/// Only Finished sends an analytics event and raises rewardedCompleted, while Skipped and
	/// Failed just log. Any result is dropped if the device went offline during the video.
	/// </summary>
	private void HandleShowResult (ShowResult result)
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			switch (result) {
			case ShowResult.Finished:
					Debug.Log("AdsManger : Video completed - Offer a reward to the player");
					Analytics.CustomEvent("AdManager: Unity", new Dictionary<string, object>{
						{ "Rewareded Event ", "Completed" }
					});
					rewardedCompleted ();
					break;
			case ShowResult.Skipped:
					Debug.Log("AdsManger : Video was skipped - Do NOT reward the player");
				break;
			case ShowResult.Failed:
					Debug.Log("AdsManger : Video failed to show");
				break;
			}
		}
	}

	// FB and Unity analytis
	public void recordFBLogs (string eventName, string temp)
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			// Sends the event with no value and with temp as its description parameter.
			FB.LogAppEvent (
				eventName,
				null,
				new Dictionary<string, object> (){ { AppEventParameterName.Description, temp } }
			);
		}
	}

	public void recordUnityLogs (string temp)
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			Analytics.CustomEvent (temp);
		}
	}

	/// <summary>
	/// Sends one custom event with a single parameter. For example, ("Level", "Stars", 3) sends
	/// event Level with {Stars: 3}.
	/// </summary>
	public void recordUnityLogs (string logName, string logDiscription, int number)
	{
		if (UnityEngine.Application.internetReachability != NetworkReachability.NotReachable) {
			Analytics.CustomEvent (logName,
				new Dictionary<string, object>{
					{ logDiscription, number }
				}
			);
		}
	}

	/// <summary>
	/// Yes logs and quits the application, while No and dismiss only log.
	/// </summary>
	public void showExitMenu ()
	{
		MNPopup pop = new MNPopup ("Exit Game", "Do you really want to exit");
		pop.AddAction ("Yes", () => { 
			Debug.Log ("User Exit from Menu.");
			recordUnityLogs ("User exit the game from main menu");
			Application.Quit ();
		});
		pop.AddAction ("No", () => { 
			Debug.Log ("No do not exit this game");
		});
		pop.AddDismissListener (() => {
			Debug.Log ("dismiss listener");
		});
		pop.Show ();
	}

	/// <summary>
	/// Yes opens rateAppsLink and No records an analytics event, so both answers are logged.
	/// </summary>
	public void showRateUsDialoug ()
	{
		MNPopup pop = new MNPopup ("Rate Us", "If you like our game take a moment to rate it.");
		pop.AddAction ("Yes", () => { 
			Debug.Log ("User Rated from Rate Us Dialoug");
			recordUnityLogs ("User Rated from Rate Us Dialoug");
			Application.OpenURL (rateAppsLink);
		});
		pop.AddAction ("No", () => { 
			Debug.Log ("User Did not Rate");
			recordUnityLogs ("User Did not Rate");
		});
		pop.AddDismissListener (() => {
			Debug.Log ("dismiss listener");
		});
		pop.Show ();
	}

	/// <summary>
	/// The flag is saved to PlayerPrefs so initAds restores it in later sessions, and the in-memory
	/// copy is updated for the current one.
	/// </summary>
	public void removeAds ()
	{
		PlayerPrefs.SetInt ("AdsRemoved", 1);
		adsRemoved = true;
	}

	public bool areAdsRemoved ()
	{
		return adsRemoved;
	}

	public string moreAppsLink ()
	{
		return "";
	}

	/// <summary>
	/// initAds overwrites rateAppsLink with a store URL built from packageName, so the inspector
	/// value survives only if startup happened offline.
	/// </summary>
	public string rateLink ()
	{
		return rateAppsLink;
	}

	public string gPlusPageLink ()
	{
		return gPlusLink;
	}

	public string fbPageLink ()
	{
		return fbLink;
	}


	public void callTermsAndCondition ()
	{
		StartCoroutine (GetLongLang (this.gameObject.name));
	}

	/// <summary>
	/// Returns at once without any popup if the user has location disabled. Otherwise it waits up
	/// to 20 one-second steps while the service initializes. On timeout or failure it calls
	/// CallTermsAndCondition with an empty string. On success it passes this GameObject's name plus
	/// latitude and longitude as strings to the static getCountry method of the native activity
	/// class.
	/// </summary>
	IEnumerator GetLongLang (string GameObjectName)
	{
		if (!Input.location.isEnabledByUser)
			yield break;

		Input.location.Start ();

		int maxWait = 20;
		while (Input.location.status == LocationServiceStatus.Initializing && maxWait > 0) {
			yield return new WaitForSeconds (1);
			maxWait--;
		}

		// maxWait reaches 0 only when all 20 waits passed with the status still Initializing.
		if (maxWait < 1) {
			print ("Timed out");
			Input.location.Stop ();
			CallTermsAndCondition (string.Empty);
			yield break;
		}

		if (Input.location.status == LocationServiceStatus.Failed) {
			print ("Unable to determine device location");
			Input.location.Stop ();
			CallTermsAndCondition (string.Empty);
			yield break;
		} else {			
			print ("Location: " + Input.location.lastData.latitude + " " + Input.location.lastData.longitude + " " + Input.location.lastData.altitude + " " + Input.location.lastData.horizontalAccuracy + " " + Input.location.lastData.timestamp);

			// Calling Android Local Java
			AndroidJavaClass up = new AndroidJavaClass (this.packageName + ".UnityPlayerActivity");

			up.CallStatic ("getCountry", GameObjectName, Input.location.lastData.latitude.ToString (), Input.location.lastData.longitude.ToString ());
		}

		Input.location.Stop ();
	}

	/// <summary>
	/// Shows the terms popup only when CountryName exactly matches an EUlist entry, and does
	/// nothing for any other string.
	/// </summary>
	public void CallTermsAndCondition (string CountryName)
	{
		if (EUlist.Contains (CountryName)) {
			MNPopup pop = new MNPopup ("Terms and Conditions", "Please read our privacy policy before you play.");
			pop.AddAction ("Privacy Policy", () => { 
				Application.OpenURL (privacyLink);
			});
			pop.AddAction ("Accept", () => { 
				Debug.Log ("User accepted the terms");
			});
			pop.AddDismissListener (() => {
				Debug.Log ("dismiss listener");
			});
			pop.Show ();
		}
	}

	public string returnPrivacyLink ()
	{
		return privacyLink;
	}

	/// <summary>
	/// This final analytics event is sent only if the device is online when the app quits.
	/// </summary>
	void OnApplicationQuit ()
	{
		recordUnityLogs ("User left the game");
	}

	void OnApplicationFocus (bool hasFocus)
	{

	}

	void OnApplicationPause (bool pauseStatus)
	{

	}

	public enum launchingAccountName
	{
		None,
		RenriZo,
		MelraLix,
		IxreVo,
		PriroNia,
		DorteTix,
		VelteLin,
		SelriNor,
		BribeLio
	}

}
