/*
 * When the scene wakes, turns on the town and the player ball whose indexes are saved under
 * SelectedLevel and currentSelectedPlayer (0 when unset), and keeps that ball in CurrentSelected.
 */
using UnityEngine;

public class LevelModel_Handler : MonoBehaviour
{
	public GameObject[] levels;
	public GameObject[] playerModels;
	public GameObject CurrentSelected;

	public static LevelModel_Handler lvl;

	void Awake ()
	{
		if (lvl == null) {
			lvl = this;
		}
		levels [PlayerPrefs.GetInt ("SelectedLevel")].SetActive (true);
		CurrentSelected = playerModels [PlayerPrefs.GetInt ("currentSelectedPlayer")];
		CurrentSelected.SetActive (true);
	}
}
