using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class GameplayTests : World
{
	static BasicEnemyAI_Handler Rival (int n) { return Get<BasicEnemyAI_Handler> ("Rival" + n); }

	[Fact]
	public void SceneStartShowsTheChosenLevelPlayerAndRivals ()
	{
		Play (2);
		Assert.True (Shown ("Town1") && Shown ("Player3"));
		Assert.False (Shown ("Player1") || Shown ("Town2"));
		Assert.Equal ("Alice", TextOf ("PlayerName"));
		Assert.Equal ("0", TextOf ("Points"));
		for (int n = 1; n <= 3; n++) {
			Assert.Contains (Rival (n).SelectedName, Rival (n).Enemy1Names);
			Assert.Equal (Rival (n).SelectedName, TextOf ("Rival" + n + "Name"));
			Assert.Equal (Rival (n).SelectedName + ": 0", TextOf ("Rival" + n + "Points"));
		}
	}

	[Fact]
	public void StickRollsTheBallAndTurnsTheArrow ()
	{
		Play ();
		Do ("stick 1 0", "wait 0.2");
		Transform ball = Obj ("Player1").transform;
		Assert.True (ball.position.x > 0.1f);
		Assert.True (Shown ("Arrow1"));
		Assert.Equal (0.7071f, Obj ("Arrow1").transform.rotation.y, 3);
		Do ("stick 0 0");
		Vector3 stopped = ball.position;
		Do ("wait 0.2");
		Assert.False (Shown ("Arrow1"));
		Assert.True (ball.position == stopped);
	}

	[Fact]
	public void AbsorbingObjectsScoresGrowsAndWidensTheView ()
	{
		Play ();
		Do ("hit Player1 box1");
		Assert.Equal ("3", TextOf ("Points"));
		Assert.Equal (0.2f, Get<UnityEngine.UI.Image> ("SizeMeter").fillAmount, 3);
		Assert.Same (Obj ("Absorbed1").transform, Obj ("box1").transform.parent);
		Assert.False (Get<Collider> ("box1").enabled || Get<Rigidbody> ("box1") != null);
		Do ("hit Player1 box2", "hit Player1 box3", "hit Player1 box4", "hit Player1 trash1");
		Assert.Equal (1.2f, Obj ("Player1").transform.localScale.x, 3);
		Assert.Equal (0, Get<UnityEngine.UI.Image> ("SizeMeter").fillAmount);
		Do ("hit Player1 box5", "hit Player1 box6", "hit Player1 box7", "hit Player1 box8", "hit Player1 trash2");
		Assert.Equal (1.4f, Obj ("Player1").transform.localScale.x, 3);
		Assert.Equal (80, GameplayScript_Handler.gsh.cam.fieldOfView);
		Assert.Equal ("32", TextOf ("Points"));
		Do ("wait 10");
		Assert.False (Shown ("box1"));
	}

	[Fact]
	public void RivalsTargetChaseEatAndTakeALowerRival ()
	{
		Play ();
		BasicEnemyAI_Handler rival = Rival (1);
		Assert.Contains (rival.currentMovementPoint.tag, new[] { "box", "trash" });
		Do ("enter Rival1Range Player1");
		Assert.Same (Obj ("Player1").transform, rival.currentMovementPoint);
		float before = Vector3.Distance (rival.transform.position, Vector3.zero);
		Do ("wait 1");
		Assert.InRange (before - Vector3.Distance (rival.transform.position, Vector3.zero), 1.9f, 2.05f);
		Do ("exit Rival1Range Player1");
		Assert.False (rival.isChasing);
		Do ("hit Rival1 trash1");
		Assert.Equal ("Untagged", Obj ("trash1").tag);
		Assert.Equal (rival.SelectedName + ": 4", TextOf ("Rival1Points"));
		string eaten = Rival (2).SelectedName;
		Do ("hit Rival1 Rival2");
		Assert.False (Shown ("Rival2"));
		Assert.True (GameplayScript_Handler.gsh.TwoEn);
		Assert.Contains (eaten + ": 0", TextOf ("Results"));
		Do ("hit Rival1 box1", "wait 5");
		Assert.False (Shown ("trash1") || Shown ("box1"));
	}

	[Fact]
	public void RivalEatsThePlayerThenTheCountdownBringsItBack ()
	{
		Play ();
		Do ("hit Player1 box1");
		Obj ("Rival1").transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		Do ("hit Rival1 Player1");
		Assert.False (Shown ("Player1"));
		Assert.True (Shown ("Wreck1(Clone)"));
		Do ("wait 2.9");
		Assert.False (Shown ("ReviveOffer"));
		Do ("wait 0.1");
		Assert.True (Shown ("ReviveOffer"));
		Do ("wait 3.2");
		Assert.False (Shown ("Player1"));
		Do ("wait 0.2");
		Assert.True (Shown ("Player1") && !Shown ("ReviveOffer"));
		Assert.True (Obj ("Player1").transform.localScale == Vector3.one);
		Assert.Equal ("0", TextOf ("Points"));
		Do ("hit Rival1 Player1");
		Assert.True (Shown ("Player1"));
		Do ("wait 5", "hit Rival1 Player1");
		Assert.False (Shown ("Player1"));
	}

	[Fact]
	public void BotPatrolsChasesEatsAndSwallowsASmallerPlayer ()
	{
		Play ();
		BasicAi bot = Get<BasicAi> ("Bot");
		Assert.Equal (BasicAi.State.CHASE, bot.state);
		Do ("wait 1");
		Assert.InRange (bot.transform.position.x, 28.5f, 29.5f);
		bot.Target = null;
		bot.state = BasicAi.State.PATROL;
		Do ("wait 2");
		Assert.Equal (0.5f, bot.GetComponent<ThirdPersonCharacter> ().lastMove.z, 1);
		Assert.True (bot.transform.position.z > 0.9f);
		GameObject near = Object.Instantiate (Obj ("Bot"), bot.transform.position + new Vector3 (5, 0, 0), Quaternion.identity);
		Do ("wait 0.1");
		Assert.Same (near, bot.Target);
		Do ("hit Bot small1", "hit Bot medium1");
		Assert.Same (bot.transform, Obj ("small1").transform.parent);
		Assert.Null (Obj ("medium1").transform.parent);
		Do ("hit Bot Player1");
		Assert.False (Shown ("Player1"));
		Assert.True (Shown ("LevelFailed"));
	}

	[Fact]
	public void RoundEndsWhenAllRivalsAreOut ()
	{
		Play ();
		string last = Rival (3).SelectedName;
		Do ("hit Player1 trash1");
		Obj ("Player1").transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		Do ("hit Rival1 Player1", "hit Rival2 Player1");
		Assert.False (Shown ("LevelComplete"));
		Do ("hit Rival3 Player1", "wait 0.1");
		Assert.True (Shown ("LevelComplete"));
		Assert.Contains ("Alice: 4", TextOf ("Results"));
		Assert.Contains (last + ": 0", TextOf ("Results"));
		Assert.Equal (4, Social.bestScores [GPGSIds.leaderboard_highest_score]);
		Assert.Equal (2, Printed.Split ("Score Successfully uploaded").Length);
		int ads = AndroidJavaObject.calls.Count;
		Do ("click CompleteHome", "wait 2.1");
		Assert.True (Shown ("Main Menu"));
		Assert.Equal (ads + 2, AndroidJavaObject.calls.Count);
		Assert.Equal (0, PlayerPrefs.GetInt ("ComingFromGP"));
	}
}
