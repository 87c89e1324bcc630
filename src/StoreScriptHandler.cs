/*
 * Wraps the saved coin and star totals in PlayerPrefs, along with the one-time choice of player
 * model; storeScript points at the first instance.
 */
using UnityEngine;

public class StoreScriptHandler : MonoBehaviour
{
	public string playerName;

	public static StoreScriptHandler storeScript;

	void Awake ()
	{
		if (storeScript == null) {
			storeScript = this;
		}
	}

	public int getTotalEarnedCoins ()
	{
		return PlayerPrefs.GetInt ("TotalEarnedCoins");
	}

	public void setTotalEarnedCoins (int coins)
	{
		PlayerPrefs.SetInt ("TotalEarnedCoins", coins);
	}

	public int getTotalEarnedStars ()
	{
		return PlayerPrefs.GetInt ("TotalEarnedStars");
	}

	// Only the first visit chooses the player model; later visits keep the saved choice.
	public void firstTimeComing (int player)
	{
		// GetInt gives 0 for an unset key, so calling firstTimeComing(2) and then
		// firstTimeComing(4) leaves model 2 saved.
		if (PlayerPrefs.GetInt ("FirstTimeComing") == 0) {
			PlayerPrefs.SetInt ("FirstTimeComing", 1);
			PlayerPrefs.SetInt ("currentSelectedPlayer", player);
		}
	}
}
