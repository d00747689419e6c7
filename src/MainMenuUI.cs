/*
 * Runs the main menu. Awake starts banner ads, loads or seeds the saved cash, builds a per-truck
 * table from the game dictionary and PlayerPrefs, and activates the Play Games platform. Start
 * signs in, finds the sounds, subscribes to the touch events of every ObserverCollider and
 * restores the saved sound setting. processButtonsUp dispatches by collider name. While a popup is
 * open (blnpopup), the other colliders are disabled and only the popup's close button acts. A mute
 * started by btnSound is finished later in Update.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class MainMenuUI : MonoBehaviour {
	public ObserverCollider[] allColliders;
	private AudioSource[] arrSounds;
	public GameObject goCreditPopup;
	public GameObject goSocialPopup;
	public static int InitialCashValue = 500;
	public enum sounds { bg, buttonclick, swipe, length };
	private TextMesh tmSocialMessage;
	private TextMesh tmSocialTitle;
	public Transform trSound,trSoundMute;
	private bool blnSound = false;
	private GameObject goPopupbg;
	/// <summary>
	/// One row per truck. Columns: 0 name, 1 resistance, 2 locked, 3 and 4 weapons, 5 and 6 ammo, 7
	/// unlock value.
	/// </summary>
	private string[,] getPlayerTruckData;
	private int totalTrucks = CommonFunctions.totalPlayerTrucks;
	
	private GameObject gobtnRemoveAds;

	private GameObject goLoading;

	private Transform trbtnOk;
	private Transform trbtnCancel;
	private bool isSessionValid;
	private bool isLoggedIn;
	private bool isFacebookClicked;
	private bool blnpopup;

	void Awake () {
		CommonFunctions.initAds();
		CommonFunctions.showBannerAds();
		goPopupbg = GameObject.Find("Popup/_transperantBg");
		goPopupbg.GetComponent<Renderer>().enabled = false;
		tmSocialMessage =  goSocialPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmSocialTitle =  goSocialPopup.transform.FindChild("title").GetComponent<TextMesh>();
		// Saved cash overrides the static default of 500. On the first run, the default is written
		// to PlayerPrefs.
		if (PlayerPrefs.HasKey("totalcash")) {
			InitialCashValue = PlayerPrefs.GetInt("totalcash");
		} else {
			PlayerPrefs.SetInt("totalcash",InitialCashValue);
		}
		getPlayerTruckData = new string[totalTrucks,8];
		for(int i=0;i<totalTrucks;i++){
			getPlayerTruckData[i,0] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"name");
			getPlayerTruckData[i,1] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"resistance");
			// A saved locked flag wins. Without one, the row takes the dictionary value read
			// before the dictionary is rewritten so that truck 0 is unlocked and every other truck
			// is locked.
			if (PlayerPrefs.HasKey("playertruck_" + i.ToString()+"locked")) {
				getPlayerTruckData[i,2] = PlayerPrefs.GetString("playertruck_"+i+"locked");
			}
			else {
				getPlayerTruckData[i,2] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"locked");
				if(i == 0)
					CommonFunctions.changeGameDictionary("playertruck_0locked","no");
				else
					CommonFunctions.changeGameDictionary("playertruck_"+i+"locked","yes");
			}
			getPlayerTruckData[i,3] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"weapon1");
			getPlayerTruckData[i,4] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"weapon2");
			getPlayerTruckData[i,5] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"ammos1");
			getPlayerTruckData[i,6] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"ammos2");
			getPlayerTruckData[i,7] = CommonFunctions.getGameDictionaryData("playertruck_"+i+"unlockvalue");
		}
		
		PlayGamesPlatform.DebugLogEnabled = true;
		PlayGamesPlatform.Activate();
	}

	void Start ()
	{
		// The sign-in result is only logged; nothing in the menu depends on it.
		Social.localUser.Authenticate((bool success) => {
			 if (success) {
		        Debug.Log("Authentication successful");
		        string userInfo = "Username: " + Social.localUser.userName + 
			        "\nUser ID: " + Social.localUser.id + 
		            "\nIsUnderage: " + Social.localUser.underage;
		        Debug.Log(userInfo);
		    }
		    else
		        Debug.Log("Authentication failed");
		});

		goLoading = GameObject.Find("loading");
		// sounds.length is the enum's last member, 3, which sizes the array for bg, buttonclick
		// and swipe.
		arrSounds = new AudioSource[(int)sounds.length];
		arrSounds[(int)sounds.bg]		= GameObject.Find("bgmusic").GetComponent<AudioSource>();
		arrSounds[(int)sounds.buttonclick]		= GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();
		arrSounds[(int)sounds.swipe]		= GameObject.Find("sounds/swipe").GetComponent<AudioSource>();
		
		arrSounds[(int)sounds.bg].Play();
		// Background music survives scene loads. Only GoStoryScene destroys it.
		DontDestroyOnLoad(GameObject.Find("bgmusic"));
		foreach (ObserverCollider oc in allColliders)
		{
			oc.TouchDown += processButtonsDown;
			oc.TouchUp += processButtonsUp;	
		}
		if (!PlayerPrefs.HasKey("GameSound")) {
			PlayerPrefs.SetInt("GameSound",1);
		}
		// A GameSound value of 1 means sound on. A missing key is first written as 1, so a new
		// install starts unmuted.
		blnSound = (PlayerPrefs.GetInt("GameSound") == 1) ? true : false;
		if(blnSound){
			trSound.gameObject.active= true;
			trSoundMute.gameObject.active = false;
			AudioListener.volume = 1;
		}else{
			trSoundMute.gameObject.active = true;
			trSound.gameObject.active= false;
			AudioListener.volume = 0;
		}
	}
	
	/// <summary>
	/// Passing true turns the colliders on and false turns them off. The two popup close buttons
	/// are skipped, so they keep working while a popup is shown.
	/// </summary>
	void EnableAllCollider(bool isDisable)
	{
		foreach (ObserverCollider oc in allColliders)
		{
			if(oc.name == "btnCreditClose" || oc.name == "btnSocialOk")
				continue;
			oc.transform.GetComponent<Collider>().enabled = isDisable;
		}
	}
	
	public void processButtonsDown(ObserverTouch source)
	{
		// The press animation runs even while a popup is open, because it comes before the
		// blnpopup check.
		if(source.TouchCollider.tag=="tagBtnColorChange")
		{
			iTween.PunchScale(source.TouchCollider.gameObject,iTween.Hash("x",0.8,"y",0.8,"z",0.8,"easetype",iTween.EaseType.linear,"looptype",iTween.LoopType.none));
		}	
		if(blnpopup==true)
			return;
		if(source.TouchCollider.tag=="tagButtonClickable")
		{
			
		}
		
	}
	public void processButtonsUp(ObserverTouch source)
	{
		string btnname =  source.TouchCollider.name;
		if(source.TouchCollider.tag=="tagBtnColorChange")
		{
		}		
		// The close buttons are handled before the popup check. After closing, blnpopup is false,
		// so the switch below also runs, but neither name matches a case.
		if(btnname== "btnCreditClose")
		{
			arrSounds[(int)sounds.buttonclick].Play();
			EnableAllCollider(true);
			goPopupbg.GetComponent<Renderer>().enabled = false;
			iTween.MoveTo(goCreditPopup,iTween.Hash("x",-30f,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			blnpopup = false;
		}
		else if(btnname == "btnSocialOk")
		{
			arrSounds[(int)sounds.buttonclick].Play();
			EnableAllCollider(true);
			goPopupbg.GetComponent<Renderer>().enabled = false;
			iTween.MoveTo(goSocialPopup,iTween.Hash("x",-100f,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			blnpopup = false;
		}
		
		if(blnpopup==true)
			return;
		switch(btnname)
		{
		case "btnMoreGames":
			arrSounds[(int)sounds.buttonclick].Play();
			CommonFunctions.showTurnAds();
			break;
		case "btnSound":
			arrSounds[(int)sounds.buttonclick].Play();
			// Only the icons swap here. Update sets the volume to 0 and saves GameSound 0 once the
			// click sound has stopped, so the click is still heard.
			if(blnSound){
				blnSound = false;
				trSound.gameObject.active= false;
				trSoundMute.gameObject.active =true;
			}
			break;
			
		case "btnSoundMute":
			// Unmuting applies the volume and saves the setting at once, and plays no click sound.
			if(blnSound==false){
				blnSound=true;
				trSoundMute.gameObject.active= false;
				trSound.gameObject.active = true;
				AudioListener.volume = 1;
				PlayerPrefs.SetInt("GameSound",1);
			}			
			break;
				
		case "btnGamecenter":
			arrSounds[(int)sounds.buttonclick].Play();
				// When not signed in, the button only retries sign-in; the leaderboard is not
				// shown afterwards.
				if (PlayGamesPlatform.Instance.IsAuthenticated()){
					PlayGamesPlatform.Instance.ShowLeaderboardUI(CommonFunctions.highScoreId);
				} else {
					Social.localUser.Authenticate((bool success) => {
						 if (success) {
					        Debug.Log("Authentication successful");
					        string userInfo = "Username: " + Social.localUser.userName + 
						        "\nUser ID: " + Social.localUser.id + 
					            "\nIsUnderage: " + Social.localUser.underage;
					        Debug.Log(userInfo);
					    }
					    else
					        Debug.Log("Authentication failed");
					});
				}
			break;
			
		case "btnInfo":
			EnableAllCollider(false);
			arrSounds[(int)sounds.buttonclick].Play();
			blnpopup = true;
			goPopupbg.GetComponent<Renderer>().enabled = true;
			// The credits popup slides in to local x 0, and btnCreditClose slides it back to -30.
			iTween.MoveTo(goCreditPopup,iTween.Hash("x",0f,"time",0.3f,"islocal",true,"easetype",iTween.EaseType.linear));
			break;

		case "btnPlay":
			StartCoroutine("GoTruckSelection");
			break;
		case "btnpravicy":
			Application.OpenURL("http://www.dranonix.com/privacypolicy.html");
			break;
		}
	}
	
	/// <summary>
	/// The 0.1 s wait lets the click sound start before the loading screen appears and the scene
	/// loads.
	/// </summary>
	System.Collections.IEnumerator GoTruckSelection() {
		arrSounds[(int)sounds.buttonclick].Play();
		yield return new WaitForSeconds(.1f);
		CommonFunctions.ShowLoading(goLoading,GameObject.Find("MainMenu/LevelSelection"));
		Application.LoadLevel("TruckSelection");
	}

	/// <summary>
	/// Destroys the persistent music and clears StoryPlayed before loading the Story scene, so that
	/// scene starts from a fresh state.
	/// </summary>
	System.Collections.IEnumerator GoStoryScene() {
		arrSounds[(int)sounds.buttonclick].Play();
		yield return new WaitForSeconds(.1f);
		CommonFunctions.ShowLoading(goLoading,GameObject.Find("MainMenu/LevelSelection"));
		Destroy(GameObject.Find("bgmusic"));
		PlayerPrefs.DeleteKey("StoryPlayed");
		Application.LoadLevel("Story");		
	}

	void Update() {
		// Holding Escape quits the application.
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
		// This completes a mute begun by btnSound. It runs once, because GameSound is then 0.
		if(!arrSounds[(int)sounds.buttonclick].isPlaying && !blnSound ){
			if(PlayerPrefs.GetInt("GameSound") == 1){
				AudioListener.volume = 0;
				PlayerPrefs.SetInt("GameSound",0);
			}
		}
	}
}
