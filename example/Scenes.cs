// The game's two scenes, built in code as their scene files would lay them out: objects,
// components, Inspector values and button wiring. Art and sound are blank placeholders.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scenes
{
	static readonly Sprite soundOn = new Sprite { name = "Sound On" }, soundOff = new Sprite { name = "Sound Off" };
	static readonly AudioClip clip = new AudioClip { name = "Placeholder Clip" };

	/// <summary>
	/// The tag is set first and activation last; GameObject.Find cannot see an inactive object, so
	/// Program's commands reach such objects only after the game shows them.
	/// </summary>
	static GameObject Node (string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject (name) { tag = tag };
		g.transform.parent = parent;
		g.SetActive (active);
		return g;
	}

	/// <summary>
	/// Places the object on the ground plane, where y is always 0, and returns the same object so
	/// the call can wrap Node.
	/// </summary>
	static GameObject At (GameObject g, float x, float z)
	{
		g.transform.position = new Vector3 (x, 0, z);
		return g;
	}

	static Text Label (string name, Transform parent, string text = "")
	{
		Text t = Node (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	static Image Picture (string name, Transform parent, float fill = 1)
	{
		Image i = Node (name, parent).AddComponent<Image> ();
		i.fillAmount = fill;
		return i;
	}

	/// <summary>
	/// Reuses the object's Button if it has one and otherwise adds one, then appends the listeners
	/// in the order given; with no calls the button is made but gets no listener.
	/// </summary>
	static GameObject Wire (GameObject g, params UnityAction[] calls)
	{
		Button b = g.GetComponent<Button> () ?? g.AddComponent<Button> ();
		foreach (UnityAction call in calls)
			b.onClick.AddListener (call);
		return g;
	}

	/// <summary>
	/// Writes a public or non-public instance field by reflection; a misspelt name makes GetField
	/// return null, and SetValue then throws NullReferenceException. Properties and static fields
	/// are not reached.
	/// </summary>
	static void Set (object target, string field, object value)
	{
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue (target, value);
	}

	public static void MainMenu ()
	{
		// Public AdsManager fields are assigned directly; the three links go through Set, which
		// also reaches non-public fields.
		AdsManager ads = Node ("AdsManager").AddComponent<AdsManager> ();
		ads.productName = "Ball Town";
		ads.packageName = "com.balltown.game";
		ads.currentVersion = "1.0";
		ads.adMobInterstitialAdIdAnd = "admob-interstitial-android";
		ads.unityAdIDAnd = "unity-ads-android";
		ads.facebookInterstitialAdIdAnd = "fb-interstitial-android";
		Set (ads, "fbLink", "https://www.facebook.com/balltown");
		Set (ads, "gPlusLink", "https://plus.google.com/+balltown");
		Set (ads, "privacyLink", "https://balltown.example/privacy");

		InAppPurchaseManager store = Node ("InAppPurchaseManager").AddComponent<InAppPurchaseManager> ();
		var types = new[] { InAppPurchaseManager.InAppHandler.InAppTypes.NonConsumable, InAppPurchaseManager.InAppHandler.InAppTypes.Consumable };
		string[] products = { "Remove Ads", "Unlock All Levels", "Gold Pack", "Silver Pack 1", "Silver Pack 2" };
		// The first two products are non-consumable and the rest consumable; each ID is the
		// lower-cased name with spaces removed, e.g. "Gold Pack" gives "com.balltown.goldpack".
		for (int i = 0; i < products.Length; i++)
			store.currentInApps.Add (new InAppPurchaseManager.InAppHandler {
				inAppName = products [i], inAppID = "com.balltown." + products [i].ToLower ().Replace (" ", ""), inAppTypes = types [i < 2 ? 0 : 1] });

		LeaderBoardHandler board = Node ("LeaderBoardHandler").AddComponent<LeaderBoardHandler> ();
		// The leaderboard entry's fields are filled through Set, by field name.
		var entry = new LeaderBoardHandler.LeaderboardIds ();
		Set (entry, "leaderboardIdName", "Highest Score");
		Set (entry, "leaderboardId", GPGSIds.leaderboard_highest_score);
		Set (entry, "leaderboardIdDescription", "The best final score of a round");
		board.leaderboard.Add (entry);

		SoundManager sound = Node ("SoundManager").AddComponent<SoundManager> ();
		sound.musicSource = Node ("Music", sound.transform).AddComponent<AudioSource> ();
		sound.soundSource = Node ("Sound Effects", sound.transform).AddComponent<AudioSource> ();
		sound.mainMenuMusic = sound.buttonClick = clip;

		Node ("StoreScriptHandler").AddComponent<StoreScriptHandler> ();

		GameObject canvas = Node ("Canvas");
		// The menu handler lives on the canvas; apart from Main Menu and Loading Image, its panels
		// start inactive.
		MainMenuScriptHandler menu = canvas.AddComponent<MainMenuScriptHandler> ();
		menu.MMCanvas = canvas.AddComponent<Canvas> ();
		menu.loadingDelayTime = 2;
		menu.soundOn = soundOn;
		menu.SoundOff = soundOff;
		menu.loadingImage = Node ("Loading Image", canvas.transform);
		// Each assignment stores the panel on the menu and keeps its transform as the parent of
		// that panel's buttons below.
		Transform main = (menu.mainMenu = Node ("Main Menu", canvas.transform)).transform;
		Transform settings = (menu.settingsDialoug = Node ("Settings Dialog", canvas.transform, false)).transform;
		Transform selection = (menu.selectionScene = Node ("Selection Screen", canvas.transform, false)).transform;
		Transform levels = (menu.levelSelection = Node ("Level Selection", canvas.transform, false)).transform;
		Transform name = (menu.Name = Node ("Name Dialog", canvas.transform, false)).transform;
		// click is the first listener on each button it is passed to, so the click sound is
		// invoked before the button's own action.
		UnityAction click = menu.PlayButtonClickSound;

		menu.MMScene = Label ("Coins", main);
		menu.MMSceneStars = Label ("Stars", main);
		Wire (Node ("Play Button", main), click, menu.StartButton, menu.showSelectionScene);
		Wire (Node ("Settings Button", main), click, () => menu.settingsDialougStatus (true));
		menu.removeAdsButton = Wire (Node ("Remove Ads", main), click, menu.removeAds);
		menu.unlockAllButton = Wire (Node ("Unlock All", main), click, menu.unlockLevels);
		Wire (Node ("Gold Pack", main), click, menu.GoldPackbtn);
		Wire (Node ("Silver Pack 1", main), click, menu.SilverPack1bnt);
		Wire (Node ("Silver Pack 2", main), click, menu.SilverPack2btn);
		// This lambda reads InAppPurchaseManager.inAppManager when clicked rather than while
		// building, as do the AdsManager.adsManager lambdas below, so those singletons only need
		// to exist by the time of the click.
		Wire (Node ("Restore", main), click, () => InAppPurchaseManager.inAppManager.RestorePurchases ());
		Wire (Node ("Rate Us", main), click, menu.rateUsApp);
		Wire (Node ("Leaderboard", main), click, menu.showUI);
		Wire (Node ("Facebook", main), click, menu.facebookLink);
		Wire (Node ("Google Plus", main), click, menu.gPlusLink);
		Wire (Node ("More Apps Button", main), click, menu.moreAppsButtonClicked);

		// The sound and music buttons are Images kept on the menu; Wire then adds the Button to
		// the same object.
		menu.soundButton = Picture ("Sound", settings);
		Wire (menu.soundButton.gameObject, click, menu.soundToggle);
		menu.musicB = Picture ("Music Button", settings);
		Wire (menu.musicB.gameObject, click, menu.musicToggle);
		Wire (Node ("Facebook Login", settings), click, () => AdsManager.adsManager.FaceeBookLogin ());
		Wire (Node ("Rate Now", settings), click, menu.rateUsAppRate);
		Wire (Node ("Close", settings), click, () => menu.settingsDialougStatus (false));

		menu.SScene = Label ("Selection Coins", selection);
		menu.SSceneStars = Label ("Selection Stars", selection);
		Wire (Node ("Next", selection), click, menu.showLevelSelection);
		Wire (Node ("Selection Back", selection), click, menu.backFromLevelSelection);
		// Buy and Store get only the click sound.
		Wire (Node ("Buy", selection), click);
		Wire (Node ("Store", selection), click);

		menu.LS_Scene = Label ("Level Coins", levels);
		menu.LS_SceneStars = Label ("Level Stars", levels);
		menu.levelsParent = Node ("Levels", levels);
		for (int i = 0; i < 3; i++) {
			// level copies i so each lambda keeps its own value; capturing i itself would pass 3
			// from every button once the loop ends. Level 2's button calls selectLevel(1).
			int level = i;
			GameObject button = Wire (Node ("Level " + (i + 1), menu.levelsParent.transform), click, () => menu.selectLevel (level));
			Node ("Lock " + (i + 1), button.transform);
		}
		Wire (Node ("Back", levels), click, menu.backFromLevelSelection);

		// Program's "type InputField ..." reaches this field only while the Name Dialog is active,
		// because its lookups go through GameObject.Find.
		Node ("InputField", name).AddComponent<InputField> ();
		// OK gets only the click sound here; its Button is kept on the menu.
		menu.NameDialogueOkBtn = Wire (Node ("OK", name), click).GetComponent<Button> ();
	}

	public static void Gameplay ()
	{
		GameplayScript_Handler game = Node ("GameplayScript_Handler").AddComponent<GameplayScript_Handler> ();
		Transform hud = Node ("HUD").transform;
		game.Points = Label ("Points", hud, "0");
		game.EnemeyPoint1 = Label ("Rival1Points", hud);
		game.EnemeyPoint2 = Label ("Rival2Points", hud);
		game.EnemeyPoint3 = Label ("Rival3Points", hud);
		game.resultsText = Label ("Results", hud);
		game.Sounds = Node ("GameplayAudio").AddComponent<AudioSource> ();
		game.cam = Node ("MainCamera").AddComponent<Camera> ();
		// The five wreck objects fill Dead1 to Dead5 in order, Wreck1 to Wreck5.
		var wrecks = new GameObject[5];
		for (int i = 0; i < 5; i++)
			wrecks [i] = Engine.Asset (new GameObject ("Wreck" + (i + 1)));
		(game.Dead1, game.Dead2, game.Dead3, game.Dead4, game.Dead5) = (wrecks [0], wrecks [1], wrecks [2], wrecks [3], wrecks [4]);
		// The revive offer starts hidden with its spinner at fill 0; the rewarded-ad handler in
		// GameplayScript_Handler sets that fill to 1.
		game.rewardedAd = Node ("ReviveOffer", hud, false);
		game.spinnerImage = Picture ("Spinner", game.rewardedAd.transform, 0);
		Wire (Node ("WatchAd", game.rewardedAd.transform), () => AdsManager.adsManager.showUnityRewardedAd ());
		game.levelCompletePanel = Node ("LevelComplete", hud, false);
		Wire (Node ("CompleteHome", game.levelCompletePanel.transform), game.homeButton);
		game.levelFailedPanel = Node ("LevelFailed", hud, false);
		Wire (Node ("FailedHome", game.levelFailedPanel.transform), game.homeButton);

		LevelModel_Handler model = Node ("LevelModel_Handler").AddComponent<LevelModel_Handler> ();
		// All three towns start inactive; LevelModel_Handler.Awake turns on the one at the saved
		// SelectedLevel index.
		model.levels = new GameObject[3];
		for (int i = 0; i < 3; i++)
			model.levels [i] = Node ("Town" + (i + 1), null, false);
		model.playerModels = new GameObject[5];
		// One size meter and one name label are shared by all five balls.
		Image sizeMeter = Picture ("SizeMeter", hud, 0);
		Text playerName = Label ("PlayerName", hud);
		for (int i = 0; i < 5; i++) {
			// Each ball is tagged Player and starts inactive; LevelModel_Handler activates the one
			// at the saved currentSelectedPlayer index.
			GameObject ball = Node ("Player" + (i + 1), null, false, "Player");
			ball.AddComponent<Rigidbody> ();
			ball.AddComponent<Collider> ();
			CubeController control = ball.AddComponent<CubeController> ();
			control.speed = 0.1f;
			control.Velocity = true;
			control.Arrow = Node ("Arrow" + (i + 1), ball.transform, false);
			CollisionFunctionality eat = ball.AddComponent<CollisionFunctionality> ();
			eat.parentSet = Node ("Absorbed" + (i + 1), ball.transform);
			eat.Size = sizeMeter;
			eat.nameShow = playerName;
			eat.maxScale = new Vector3 (1.4f, 1.4f, 1.4f);
			eat.MaxPossibleSize = new Vector3 (4, 4, 4);
			eat.levelUp = eat.Death = eat.Consume = clip;
			model.playerModels [i] = ball;
		}

		// Row i of names and places belongs to rival i+1: Rival1 starts at (12, 12), Rival2 at
		// (-12, 12) and Rival3 at (0, -14).
		string[][] names = { new[] { "Rocky", "Bolt", "Tank" }, new[] { "Ziggy", "Dash", "Nova" }, new[] { "Max", "Blaze", "Orbit" } };
		float[][] places = { new[] { 12f, 12f }, new[] { -12f, 12f }, new[] { 0f, -14f } };
		for (int i = 0; i < 3; i++) {
			string n = (i + 1).ToString ();
			// The rivals are tagged Enemy1 to Enemy3 and put on layer 12.
			GameObject rival = At (Node ("Rival" + n, null, true, "Enemy" + n), places [i] [0], places [i] [1]);
			rival.layer = 12;
			rival.AddComponent<NavMeshAgent> ().speed = 2;
			rival.AddComponent<Collider> ();
			// Each rival's AI gets exactly one of first, second and third set, matching its
			// number.
			BasicEnemyAI_Handler ai = rival.AddComponent<BasicEnemyAI_Handler> ();
			(ai.first, ai.second, ai.third) = (i == 0, i == 1, i == 2);
			ai.waypointParent = Node ("Rival" + n + "Waypoints").transform;
			// The waypoints lie 5 units along x and along z from the start, e.g. Rival1's are at
			// (17, 12) and (12, 17).
			At (Node ("Rival" + n + "WaypointA", ai.waypointParent), places [i] [0] + 5, places [i] [1]);
			At (Node ("Rival" + n + "WaypointB", ai.waypointParent), places [i] [0], places [i] [1] + 5);
			ai.Enemy1Names = names [i];
			ai.AiName = Label ("Rival" + n + "Name", hud);
			ai.Death = clip;
			// The range child has its own Collider and a FindingPlayer that points back at this
			// rival's AI.
			GameObject range = Node ("Rival" + n + "Range", rival.transform);
			range.AddComponent<Collider> ();
			range.AddComponent<FindingPlayer> ().enemyPlayer = ai;
		}

		// The bot has the plain Enemy tag, not a numbered one. It starts at (30, 0), scaled 1.5,
		// has two waypoints, and its Target is Player1.
		GameObject bot = At (Node ("Bot", null, true, "Enemy"), 30, 0);
		bot.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		bot.AddComponent<Enemy> ();
		bot.AddComponent<NavMeshAgent> ();
		bot.AddComponent<ThirdPersonCharacter> ();
		bot.AddComponent<Collider> ();
		BasicAi basic = bot.AddComponent<BasicAi> ();
		basic.Waypoints = new[] { At (Node ("BotWaypointA"), 30, 10), At (Node ("BotWaypointB"), 40, 0) };
		basic.Target = model.playerModels [0];

		// There are 44 objects in all, each tagged with its kind and named by kind plus a number
		// from 1, e.g. box1 to box8.
		var food = new Dictionary<string, int> { { "box", 8 }, { "trash", 8 }, { "car", 5 }, { "tree", 5 }, { "container", 4 },
			{ "smalllight", 3 }, { "house", 4 }, { "small", 3 }, { "medium", 2 }, { "big", 2 } };
		int placed = 0;
		foreach (var kind in food)
			for (int i = 1; i <= kind.Value; i++, placed++) {
				// placed keeps counting across kinds and lays everything on a six-column grid: x =
				// 3 + (placed % 6) * 4 and z = -20 + (placed / 6) * 6. The eighth object (placed
				// 7) lands at (7, -14) and the last (placed 43) at (7, 22).
				GameObject thing = At (Node (kind.Key + i, null, true, kind.Key), 3 + placed % 6 * 4, -20 + placed / 6 * 6);
				thing.AddComponent<Rigidbody> ();
				thing.AddComponent<Collider> ();
			}
	}
}
