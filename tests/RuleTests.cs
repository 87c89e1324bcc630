/*
 * Checks gameplay rules in the scene reached through Play: tag thresholds for absorbing objects,
 * growth and size caps, contests between equal and unequal sizes, rival targeting by score band,
 * random rival names, the rival range trigger and location handling at startup. Thresholds feeds
 * both absorb theories a tag, the score that must be exceeded and the points awarded. Several
 * tests set counters or scales directly instead of playing up to them, and one invokes a private
 * method through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class RuleTests : World
{
	/// <summary>
	/// Each row is a tag, a threshold and points: a score equal to the threshold is not enough, one
	/// more is; for car, a hit at 40 does nothing and a hit at 41 adds 6 to make 47.
	/// </summary>
	public static TheoryData<string, int, int> Thresholds = new TheoryData<string, int, int> {
		{ "car", 40, 6 }, { "tree", 60, 8 }, { "container", 100, 10 }, { "smalllight", 110, 12 }, { "house", 300, 20 } };

	/// <summary>
	/// The lookup runs on every read, so it always finds Rival1 in the currently loaded scene.
	/// </summary>
	static BasicEnemyAI_Handler Rival1 { get { return Get<BasicEnemyAI_Handler> ("Rival1"); } }

	[Theory]
	[MemberData (nameof (Thresholds))]
	public void PlayerAbsorbsOnlyPastTheTagThreshold (string tag, int threshold, int points)
	{
		Play ();
		CollisionFunctionality player = CollisionFunctionality.cf;
		player.scoreCounter = threshold;
		Do ("hit Player1 " + tag + "1");
		// At exactly the threshold the hit changes nothing: the object gets no parent and the
		// score stays put.
		Assert.Null (Obj (tag + "1").transform.parent);
		Assert.Equal (threshold, player.scoreCounter);
		player.scoreCounter = threshold + 1;
		Do ("hit Player1 " + tag + "1");
		Assert.Equal (threshold + 1 + points, player.scoreCounter);
		// Points shows only this hit's award, not the running total.
		Assert.Equal (points.ToString (), TextOf ("Points"));
	}

	[Theory]
	[MemberData (nameof (Thresholds))]
	public void RivalEatsOnlyPastTheTagThreshold (string tag, int threshold, int points)
	{
		Play ();
		BasicEnemyAI_Handler rival = Rival1;
		rival.EnemeyCounter1 = threshold;
		Do ("hit Rival1 " + tag + "1");
		// At the threshold the object keeps its tag; one above, the rival strips it to Untagged,
		// gains the points, shows "name: points", and after 5 s the object is no longer found.
		Assert.Equal (tag, Obj (tag + "1").tag);
		rival.EnemeyCounter1 = threshold + 1;
		Do ("hit Rival1 " + tag + "1");
		Assert.Equal ("Untagged", Obj (tag + "1").tag);
		Assert.Equal (threshold + 1 + points, rival.EnemeyCounter1);
		Assert.Equal (rival.SelectedName + ": " + points, TextOf ("Rival1Points"));
		Do ("wait 5");
		Assert.False (Shown (tag + "1"));
	}

	[Fact]
	public void RivalGrowsEveryFifthObjectUpToItsCapAndPlayerStopsAtMaxSize ()
	{
		Play ();
		Transform rival = Obj ("Rival1").transform;
		// Four hits leave scale 1 and the fifth grows it to 1.2, compared to 3 decimals; at 2.4,
		// five more hits do not grow it.
		Do ("hit Rival1 box1", "hit Rival1 box2", "hit Rival1 box3", "hit Rival1 box4");
		Assert.Equal (1, rival.localScale.x, 3);
		Do ("hit Rival1 box5");
		Assert.Equal (1.2f, rival.localScale.x, 3);
		rival.localScale = new Vector3 (2.4f, 2.4f, 2.4f);
		Do ("hit Rival1 trash1", "hit Rival1 trash2", "hit Rival1 trash3", "hit Rival1 trash4", "hit Rival1 trash5");
		Assert.Equal (2.4f, rival.localScale.x, 3);
		// The player is set above its cap at 4.3, and after five hits it must sit at exactly 4
		// with an empty size meter.
		Obj ("Player1").transform.localScale = new Vector3 (4.3f, 4.3f, 4.3f);
		Do ("hit Player1 box6", "hit Player1 box7", "hit Player1 box8", "hit Player1 trash6", "hit Player1 trash7");
		Assert.True (Obj ("Player1").transform.localScale == new Vector3 (4, 4, 4));
		Assert.Equal (0, Get<UnityEngine.UI.Image> ("SizeMeter").fillAmount);
	}

	[Fact]
	public void EqualSizesAndTiedScoresLeaveBothInPlay ()
	{
		Play ();
		// Bot is set to scale 1 so that every pairing here is between equal sizes, and nobody may
		// be removed or fail the level.
		Obj ("Bot").transform.localScale = Vector3.one;
		Do ("hit Rival1 Player1", "hit Rival1 Rival2", "hit Bot Player1");
		Assert.True (Shown ("Player1") && Shown ("Rival1") && Shown ("Rival2") && Shown ("Bot"));
		Assert.False (Shown ("LevelFailed"));
	}

	[Fact]
	public void BiggerPlayerEatsTheBotAndTheBotEatsSmallerBots ()
	{
		Play ();
		// The renamed copy at x=34 survives; the copy at x=31, which keeps the name Bot(Clone), is
		// set to scale 1 and is the one eaten, after which Bot must target Near.
		GameObject near = Object.Instantiate (Obj ("Bot"), new Vector3 (34, 0, 0), Quaternion.identity);
		near.name = "Near";
		GameObject other = Object.Instantiate (Obj ("Bot"), new Vector3 (31, 0, 0), Quaternion.identity);
		other.transform.localScale = Vector3.one;
		Do ("hit Bot Bot(Clone)");
		Assert.False (Shown ("Bot(Clone)"));
		Assert.Same (near, Get<BasicAi> ("Bot").Target);
		// A player at scale 2 must win against Bot.
		Obj ("Player1").transform.localScale = new Vector3 (2, 2, 2);
		Do ("hit Bot Player1");
		Assert.False (Shown ("Bot"));
		Assert.True (Shown ("Player1"));
	}

	/// <summary>
	/// Bands by score: 0 and 5 allow box and trash, 50 adds car, 210 adds tree, 250 adds container,
	/// and 301 adds house.
	/// </summary>
	[Theory]
	[InlineData (0, new[] { "box", "trash" })]
	[InlineData (5, new[] { "box", "trash" })]
	[InlineData (50, new[] { "box", "car", "trash" })]
	[InlineData (210, new[] { "box", "car", "trash", "tree" })]
	[InlineData (250, new[] { "box", "car", "container", "trash", "tree" })]
	[InlineData (301, new[] { "box", "car", "container", "house", "trash", "tree" })]
	public void RivalTargetsComeFromItsScoreBand (int score, string[] tags)
	{
		Play ();
		BasicEnemyAI_Handler rival = Rival1;
		rival.EnemeyCounter1 = score;
		// The private method is fetched by reflection and called 100 times; each result must be
		// the nearest of its tag by squared distance, and the sorted set orders tags
		// alphabetically, as the expected arrays are.
		MethodInfo closest = typeof (BasicEnemyAI_Handler).GetMethod ("closestObjectSmall", BindingFlags.Instance | BindingFlags.NonPublic);
		var seen = new SortedSet<string> ();
		for (int i = 0; i < 100; i++) {
			var target = (GameObject)closest.Invoke (rival, null);
			seen.Add (target.tag);
			Assert.All (GameObject.FindGameObjectsWithTag (target.tag), o => Assert.True (
				(o.transform.position - rival.transform.position).sqrMagnitude >= (target.transform.position - rival.transform.position).sqrMagnitude));
		}
		Assert.Equal (tags, seen);
	}

	[Fact]
	public void RivalWithNothingLeftInItsBandStillScores ()
	{
		Play ();
		// Every box and trash except box1 is deactivated, so after eating box1 the rival's band is
		// empty; it must still score 3 without a NullReferenceException.
		foreach (GameObject o in GameObject.FindGameObjectsWithTag ("box").Concat (GameObject.FindGameObjectsWithTag ("trash")))
			o.SetActive (o.name == "box1");
		Do ("hit Rival1 box1", "wait 0.1");
		Assert.Equal (Rival1.SelectedName + ": 3", TextOf ("Rival1Points"));
		Assert.DoesNotContain ("NullReferenceException", Printed);
	}

	[Fact]
	public void EveryRivalNameCanBePicked ()
	{
		Play ();
		var seen = new HashSet<string> ();
		// Twenty reloads of the gameplay scene must between them produce exactly 3 distinct names
		// for Rival3.
		for (int i = 0; i < 20; i++) {
			SceneManager.LoadScene (1);
			Engine.Run (0.04f);
			seen.Add (Get<BasicEnemyAI_Handler> ("Rival3").SelectedName);
		}
		Assert.Equal (3, seen.Count);
	}

	[Fact]
	public void RangeTriggerChasesPlayersAndBotsOnly ()
	{
		Play ();
		Transform first = Rival1.currentMovementPoint;
		// The range trigger must ignore a box but switch the movement point to Bot and start
		// chasing.
		Do ("enter Rival1Range box2");
		Assert.Same (first, Rival1.currentMovementPoint);
		Do ("enter Rival1Range Bot");
		Assert.Same (Obj ("Bot").transform, Rival1.currentMovementPoint);
		Assert.True (Rival1.isChasing);
	}

	[Theory]
	[InlineData (LocationServiceStatus.Failed, "Unable to determine device location")]
	[InlineData (LocationServiceStatus.Initializing, "Timed out")]
	public void LocationWithoutAFixAsksNoCountry (LocationServiceStatus status, string line)
	{
		// Location is enabled but has failed or stays initializing; after 20 s the matching line
		// is printed, no Java call asks for a country, and no popup shows.
		Input.location.isEnabledByUser = true;
		Input.location.status = status;
		Menu ();
		Engine.Run (20);
		Assert.Contains (line, Printed);
		Assert.Empty (AndroidJavaObject.calls);
		Assert.Null (MNPopup.showing);
	}
}
