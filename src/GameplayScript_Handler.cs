/*
 * Keeps point totals by name for the player and three rivals, redraws the HUD labels every frame,
 * and ends the round once all three rival flags are set. Other scripts reach the first instance
 * through gsh to add points, remove names and post final scores, which are listed in resultsText.
 * While enabled it also listens for a finished rewarded ad, which refills the revive spinner.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameplayScript_Handler : MonoBehaviour
{
	[Header ("Player")]
	public int Playercounter;
	public Text Points;
	public string PlayerName;
	public AudioSource Sounds;
	public Camera cam;

	[Header ("Rivals")]
	public int EnemeyCounter1;
	public int EnemeyCounter2;
	public int EnemeyCounter3;
	public Text EnemeyPoint1;
	public Text EnemeyPoint2;
	public Text EnemeyPoint3;
	public string nameOne, nameTwo, nameThree;
	public int scoreOne, scoreTwo, scoreThree;
	public bool oneEn, TwoEn, ThreeEn;

	[Header ("Wrecks")]
	public GameObject Dead1;
	public GameObject Dead2;
	public GameObject Dead3;
	public GameObject Dead4;
	public GameObject Dead5;

	[Header ("Revive Offer")]
	public GameObject rewardedAd;
	public Image spinnerImage;

	[Header ("Results")]
	public GameObject levelCompletePanel;
	public GameObject levelFailedPanel;
	public Text resultsText;

	Dictionary<string, int> totals = new Dictionary<string, int> ();
	Dictionary<string, int> finalScores = new Dictionary<string, int> ();
	bool roundComplete;

	public static GameplayScript_Handler gsh;

	void Awake ()
	{
		// Only the first instance is stored; a later one leaves gsh unchanged.
		if (gsh == null) {
			gsh = this;
		}
		PlayerName = PlayerPrefs.GetString ("playername");
	}

	void OnEnable ()
	{
		// The handler is added in OnEnable and removed in OnDisable, so the static event does not
		// call a disabled or destroyed handler.
		AdsManager.rewardedCompleted += AdsManager_rewardedCompleted;
	}

	void OnDisable ()
	{
		AdsManager.rewardedCompleted -= AdsManager_rewardedCompleted;
	}

	void Update ()
	{
		display ();
		// roundComplete makes completion fire once, even though the three flags stay true on later
		// frames.
		if (oneEn && TwoEn && ThreeEn && !roundComplete) {
			roundComplete = true;
			levelFail_CompleteStatusEvent (true);
		}
	}

	public void AddAndDisplay (string name, int points)
	{
		// An unknown name starts from 0, e.g. adding 5 and then 3 for "Bolt" leaves 8; a null name
		// throws ArgumentNullException from the dictionary.
		totals [name] = total (name) + points;
		display ();
	}

	public void removeName (string name)
	{
		totals.Remove (name);
		display ();
	}

	int total (string name)
	{
		// A null or unknown name counts as 0, so display works before the rival names are set.
		return name != null && totals.ContainsKey (name) ? totals [name] : 0;
	}

	void display ()
	{
		Points.text = total (PlayerName).ToString ();
		EnemeyPoint1.text = nameOne + ": " + total (nameOne);
		EnemeyPoint2.text = nameTwo + ": " + total (nameTwo);
		EnemeyPoint3.text = nameThree + ": " + total (nameThree);
	}

	public void LevelcompleteScore (string name, int score)
	{
		finalScores [name] = score;
		displayResults ();
	}

	public void AddAndDisplayComeplete (string name, int score)
	{
		LevelcompleteScore (name, score);
	}

	void displayResults ()
	{
		// The text is rebuilt from scratch with one "name: score" line per entry; a name scored
		// again keeps one line with its latest score.
		resultsText.text = "";
		foreach (KeyValuePair<string, int> entry in finalScores) {
			resultsText.text += entry.Key + ": " + entry.Value + "\n";
		}
	}

	public void levelFail_CompleteStatusEvent (bool complete)
	{
		if (complete) {
			levelCompletePanel.SetActive (true);
			CollisionFunctionality.cf.completeScore ();
		} else {
			levelFailedPanel.SetActive (true);
		}
	}

	// The reward fills the revive countdown, so the rival that ate the player brings it back.
	void AdsManager_rewardedCompleted ()
	{
		spinnerImage.fillAmount = 1;
		BasicEnemyAI_Handler.bAI.stopSpinner = false;
	}

	public void homeButton ()
	{
		PlayerPrefs.SetInt ("ComingFromGP", 1);
		SceneManager.LoadScene (0);
	}
}
