using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class MainMenuScriptHandler : MonoBehaviour
{
    [Header("Loading Screen")]
    public GameObject loadingImage;
    public float loadingDelayTime;

    [Header("Main Menu Stuff")]
    public GameObject mainMenu;
    public GameObject settingsDialoug;
    public GameObject removeAdsButton;
    public GameObject unlockAllButton;
    public Image soundButton;
    private bool soundState = true;
    public Image musicB;
    public Sprite soundOn;
    public Sprite SoundOff;
    [Header("Level Selection Stuff")]

    public GameObject levelSelection;
    private bool inLevelSelection = false;
    [Header("Levels Parent")]
    [Tooltip("Just Assign the parent the levels array will be populated automatically")]
    public GameObject levelsParent;
    private GameObject[] Levels;
    [SerializeField]
    private int totalLevelsUnlocked;
    [Header("Player Selection Stuff")]
    public GameObject selectionScene;
    private bool inSelectionScene = false;
    public Canvas MMCanvas;
	private bool musicState;
	public GameObject Name;
	public Button NameDialogueOkBtn;

	[Header ("Text Fields to Display User Coins")]
	public Text MMScene;
	[Header ("Text Fields to Display User Coins")]
	public Text MMSceneStars;
	public Text LS_Scene;
	public Text SScene;
	public Text LS_SceneStars;
	public Text SSceneStars;
    [Header("Clear Saved Prefs - Usable only on Editor")]
    public bool clearData = false;


    public static MainMenuScriptHandler mmsh;
    // Use this for initialization


    void Start()
    {
		if (mmsh == null) {
			mmsh = this;
		}
		Time.timeScale = 1;
		Levels = new GameObject[levelsParent.transform.childCount];
	
        for (int i=0; i < Levels.Length; i++){
            Levels[i] = levelsParent.transform.GetChild(i).gameObject;
		

        }
        
        SoundManager._SoundManager.playMainMenuSounds();
        if (AdsManager.adsManager.areAdsRemoved())
        {
            removeAdsButton.SetActive(false);

        }
        if (PlayerPrefs.GetInt("TotalLevelsUnlocked") == Levels.Length - 1)
        {
            unlockAllButton.SetActive(false);

        }

       

        StartCoroutine(showLoadingImage());


		if (PlayerPrefs.GetInt ("MusicOff") == 1) {
			SoundManager._SoundManager.musicSource.mute = true;
			musicB.sprite = SoundOff;
			musicState = true;
		} else if(PlayerPrefs.GetInt ("MusicOff") == 0){ 
			musicB.sprite = soundOn;
			SoundManager._SoundManager.musicSource.mute = false;
			musicState = false;
		}




		if (PlayerPrefs.GetInt ("MusicOffs") == 1) {
			soundButton.sprite = SoundOff;
			AudioListener.volume = 0;
			soundState = true;
		} else if(PlayerPrefs.GetInt ("MusicOffs") == 0){ 
			soundButton.sprite = soundOn;
			AudioListener.volume = 1;
			soundState = false;
		}



		NameDialogueOkBtn.onClick.AddListener (() => {

			if (NameDialogueOkBtn.transform.parent.Find ("InputField").GetComponent<InputField>().text != string.Empty) {
				StoreScriptHandler.storeScript.playerName =  NameDialogueOkBtn.transform.parent.Find ("InputField").GetComponent<InputField>().text;
				loadingImage.SetActive(true);
				PlayerPrefs.SetInt("SelectedLevel", 0);
				PlayerPrefs.SetInt ("getname", 1);
				SceneManager.LoadScene(1);
				Name.SetActive(false);
				PlayerPrefs.SetString ("playername", StoreScriptHandler.storeScript.playerName);
				print (PlayerPrefs.GetString ("playername"));
			}


		});

		foreach (Button button in selectionScene.GetComponentsInChildren<Button>()) {
			Debug.Log ($"selectionScene@@@@@@@@@@@@@@@@@@@@@@ {button.gameObject.name}");
			if(button.gameObject.name.Equals("Buy")) button.gameObject.SetActive (false);
			if(button.gameObject.name.Equals("Store")) button.gameObject.SetActive (false);
		}

		foreach (Button button in removeAdsButton.GetComponentsInChildren<Button>()) {
			Debug.Log ($"removeAdsButton@@@@@@@@@@@@@@@@@@@@@@ {button.gameObject.name}");
			if(button.gameObject.name.Equals("RemoveAds Button")) button.gameObject.SetActive(false);
		}

		foreach (Button button in mainMenu.GetComponentsInChildren<Button>()) {
			Debug.Log ($"mainMenu@@@@@@@@@@@@@@@@@@@@@@ {button.gameObject.name}");
			if(button.gameObject.name.Equals("More Apps Button")) button.gameObject.SetActive(false);
		}
	}

    private IEnumerator showLoadingImage()
    {
        loadingImage.SetActive(true);
        yield return new WaitForSeconds(loadingDelayTime);
        loadingImage.SetActive(false);
        MMCanvas.renderMode = RenderMode.ScreenSpaceCamera;

        if (PlayerPrefs.GetInt("ComingFromGP", 0) == 1)
        {
            PlayerPrefs.SetInt("ComingFromGP", 0);
            AdsManager.adsManager.showAd();
        }
        StoreScriptHandler.storeScript.firstTimeComing(0);
        updateCoins();
    }

	public void modeChange(){
		MMCanvas.renderMode = RenderMode.ScreenSpaceOverlay;
	}
	public void modeChangeToCam(){
		MMCanvas.renderMode = RenderMode.ScreenSpaceCamera;
	}

	public void updateCoins ()
	{
		LS_Scene.text =  StoreScriptHandler.storeScript.getTotalEarnedCoins ().ToString ();
		
		MMScene.text = StoreScriptHandler.storeScript.getTotalEarnedCoins ().ToString ();
		
		SScene.text =  StoreScriptHandler.storeScript.getTotalEarnedCoins ().ToString ();
		
		LS_SceneStars.text = StoreScriptHandler.storeScript.getTotalEarnedStars ().ToString ();
		
		MMSceneStars.text =  StoreScriptHandler.storeScript.getTotalEarnedStars ().ToString ();
		
		SSceneStars.text = StoreScriptHandler.storeScript.getTotalEarnedStars ().ToString ();
	}

    void OnEnable()
    {
        InAppPurchaseManager.PurchaseSucessFull += InAppPurchaseManager_PurchaseSucessFull;
    }

    void OnDisable()
    {
        InAppPurchaseManager.PurchaseSucessFull -= InAppPurchaseManager_PurchaseSucessFull;
    }

    // Update is called once per frame
    void Update()
    {
#if UNITY_ANDROID
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!inLevelSelection && !inSelectionScene) AdsManager.adsManager.showExitMenu();
        }
#endif
#if UNITY_ANDROID
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (inLevelSelection || inSelectionScene) backFromLevelSelection();
        }
#endif

    }

    public void showLevelSelection()
    {
        inLevelSelection = true;
        inSelectionScene = false;
        initLevelSelection();
        mainMenu.SetActive(false);
        levelSelection.SetActive(true);
        selectionScene.SetActive(false);

    }

    public void showSelectionScene()
    {
        inLevelSelection = false;
        inSelectionScene = true;
        selectionScene.SetActive(true);
        mainMenu.SetActive(false);
        levelSelection.SetActive(false);
    }


    public void PlayButtonClickSound()
    {
        if (PlayerPrefs.GetInt("MusicOff") == 0)
        {
            SoundManager._SoundManager.playButtonClickSound();
        }
    }

    public void settingsDialougStatus(bool temp)
    {
        if (temp)
        {
            settingsDialoug.SetActive(true);
            AdsManager.adsManager.showAd();
        }
        else if (!temp)
        {
            settingsDialoug.SetActive(false);
        }
    }

    public void moreAppsButtonClicked()
    {
    }

    public void rateUsApp()
    {
        AdsManager.adsManager.showRateUsDialoug();
    }

    public void rateUsAppRate()
    {
        Application.OpenURL(AdsManager.adsManager.rateLink());
    }

    public void backFromLevelSelection()
    {
        if (inLevelSelection)
        {
            inLevelSelection = false;
            showSelectionScene();
        }
        else if (inSelectionScene)
        {
            inSelectionScene = false;
            selectionScene.SetActive(false);
            mainMenu.SetActive(true);

        }
    }
    void initLevelSelection()
    {
        totalLevelsUnlocked = PlayerPrefs.GetInt("TotalLevelsUnlocked");

        for (int i = 0; i <= totalLevelsUnlocked; i++)
        {
            Levels[i].transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    public void selectLevel(int temp)
    {
        PlayerPrefs.SetInt("SelectedLevel", temp);
        loadingImage.SetActive(true);
        SceneManager.LoadScene(1);
    }

    public void StartButton() {
		if (PlayerPrefs.GetInt ("getname") == 0) {
			Name.SetActive (true);
			mmsh.modeChange ();
		} else { 
			PlayerPrefs.GetInt ("getname");
		}
	}
    
    void InAppPurchaseManager_PurchaseSucessFull()
    {
        if (InAppPurchaseManager.inAppManager.currentInApps[0].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
        {
            AdsManager.adsManager.removeAds();
            removeAdsButton.SetActive(false);
            AdsManager.adsManager.recordUnityLogs("Remove Ads Purchased");
        }

        if (InAppPurchaseManager.inAppManager.currentInApps[1].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
        {
            PlayerPrefs.SetInt("TotalLevelsUnlocked", Levels.Length - 1);
            initLevelSelection();
            unlockAllButton.SetActive(false);
            AdsManager.adsManager.recordUnityLogs("Unlock Levels Purchased");
        }

		if (InAppPurchaseManager.inAppManager.currentInApps[2].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
		{
			PlayerPrefs.SetInt("GoldPack" , 1);
			StoreScriptHandler.storeScript.setTotalEarnedCoins(600 +  StoreScriptHandler.storeScript.getTotalEarnedCoins()) ;
			updateCoins ();
		}

		if (InAppPurchaseManager.inAppManager.currentInApps[3].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
		{
			PlayerPrefs.SetInt("SilverPack1" , 1);
			StoreScriptHandler.storeScript.setTotalEarnedCoins(350 + StoreScriptHandler.storeScript.getTotalEarnedCoins()) ;
			updateCoins ();
		}

		if (InAppPurchaseManager.inAppManager.currentInApps[4].inAppID.Equals(InAppPurchaseManager.inAppManager.getBuyingId()))
		{
			PlayerPrefs.SetInt("SilverPack2" , 1);
			StoreScriptHandler.storeScript.setTotalEarnedCoins(150 + StoreScriptHandler.storeScript.getTotalEarnedCoins()) ;
			updateCoins ();
		}
    }

    public void removeAds()
    {
        InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[0].inAppID);
    }

    public void unlockLevels()
    {
        InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[1].inAppID);
    }


	public void GoldPackbtn()
	{
		InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[2].inAppID);
	}

	public void SilverPack1bnt()
	{
		InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[3].inAppID);
	}

	public void SilverPack2btn()
	{
		InAppPurchaseManager.inAppManager.BuyProduct(InAppPurchaseManager.inAppManager.currentInApps[4].inAppID);
	}


	public void facebookLink(){
		Application.OpenURL (AdsManager.adsManager.fbPageLink ());
	}

	public void gPlusLink(){
		Application.OpenURL (AdsManager.adsManager.gPlusPageLink ());
	}

	public void soundToggle(){
		if (!soundState)
		{
			soundButton.sprite = SoundOff;
			AudioListener.volume = 0;
			PlayerPrefs.SetInt ("MusicOffs",1);
			soundState = true;
		}
		else if (soundState)
		{
			soundButton.sprite = soundOn;
			AudioListener.volume = 1;
			PlayerPrefs.SetInt ("MusicOffs",0);
			soundState = false;
		}
	}

	public void musicToggle(){

		if (!musicState)
		{
			musicState = true;
			musicB.sprite = SoundOff;
			PlayerPrefs.SetInt ("MusicOff" , 1);
			SoundManager._SoundManager.musicSource.mute = true;
			
		}
		else if (musicState)
		{
			musicState = false;
			musicB.sprite = soundOn;
			PlayerPrefs.SetInt ("MusicOff" , 0);
			SoundManager._SoundManager.musicSource.mute = false;

		}
	}
	public void showUI()
	{
		LeaderBoardHandler.leaderBoardHandler.showLeaderBoardUI();
	}
}
