/*
 * Runs the truck-selection screen: it shows the saved cash, slides trucks in and out as the player
 * picks one, sells locked trucks through a popup, and loads the next scene. The choice lives in
 * the static selectedTruck, which Shoot and Smoothfollow read after the scene loads. blnTruck1 to
 * blnTruck3 mark which truck is in front, and the select methods keep just one of them set. A
 * purchase runs in order: OpenPopupTruckUnlock stores the price and disables the other buttons, Ok
 * or Cancel slides the popup away, and the tween's completion calls doneOk or doneCancel. Cash,
 * unlocks and ammo persist in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TruckSelection : MonoBehaviour {
	
	#region - object enums -
	public  enum Truck 
	{
		Truck1,
		Truck2,
		Truck3
	};

	/// <summary>
	/// Static, so it outlives the scene load; its index builds dictionary keys, so Truck1 maps to
	/// "playertruck_0...".
	/// </summary>
	public static Truck selectedTruck = Truck.Truck1;
	#endregion
	
	#region - objects -
	private AudioSource[] arrSounds;
	
	private enum sounds
	{
	 	buttonclick,
		truckfall,
		length	
	}
	int i;
	
	
	public ObserverCollider[] allColliders;
	
	
	
	public TextMesh tmTotalCash;
	public Transform trBackbtn;
	public Transform trGobtn;
	private Camera camGUI;
	private GameObject goPopupbg;
	private GameObject goLoading;
	private int totalCashValue;
	
	
	//trucks
	public GameObject Truck1;
	public GameObject Truck2;
	public GameObject Truck3;
	
	private bool blnTruck1;
	private bool blnTruck2;
	private bool blnTruck3;

	//InAppPopup
	public GameObject goInAppPopup;
	private string isTruck3Locked;
	private string isTruck2Locked;
	private TextMesh tmInAppTitle;
	private TextMesh tmInAppMsg;
	private bool isEnoughCash;
	private int purchaseTruckUnlockedValue;
	
	private string strWeapon1;
	private string strWeapon2;
	
	private int ammo1;
	private int ammo2;
	private int totalbullets;
	private int totalmissiles;
	private int totalrockets;
	#endregion
	
	/// <summary>
	/// Truck1 is driven forward and flagged before Start, so the select methods always find a truck
	/// already in front.
	/// </summary>
	void Awake()
	{
		#region - adpop-corn -
		CommonFunctions.showTurnAds();
		#endregion
		
		blnTruck1 = true;
		MoveForwardTruck(Truck1);
		selectedTruck = Truck.Truck1;
	}
	
	
	void Start()
	{
		#region - loading objects -
		goLoading = GameObject.Find("loading");
		
		goPopupbg = GameObject.Find("Popup/_transperantBg");
		#endregion
		
		#region - InAppPopup msg -
		tmInAppMsg = goInAppPopup.transform.FindChild("msg").GetComponent<TextMesh>();
		tmInAppTitle = goInAppPopup.transform.FindChild("title").GetComponent<TextMesh>();
		#endregion
		
		#region - sounds -
		// Only the button click is filled; the truckfall slot stays empty.
		arrSounds = new AudioSource[(int)sounds.length];
		arrSounds[(int)sounds.buttonclick] = GameObject.Find("sounds/buttonclick").GetComponent<AudioSource>();
		#endregion
		
		foreach(ObserverCollider col in allColliders)
		{
			//make sure that we're listening to all colliders' TouchDown events
			col.TouchDown += processButtonsDown;
			col.TouchUp += processButtonsUp;
		}
		
		//load cash data
  		if(PlayerPrefs.HasKey("totalcash"))
		{
			// Cash falls back to MainMenuUI.InitialCashValue when no save exists; only doneOk
			// writes the key back.
			totalCashValue = PlayerPrefs.GetInt("totalcash");
		}
		else
		{
			totalCashValue = MainMenuUI.InitialCashValue;
		}	
		tmTotalCash.text = totalCashValue.ToString();
		
		
		camGUI = GameObject.Find("camGUI").GetComponent<Camera>();
		// The aspect is rounded to two decimals, e.g. 1.4985 becomes 1.5 and takes this branch;
		// values between 1.5 and 1.6, or above 1.7, fall to the last branch.
		if(Mathf.Round(camGUI.aspect*100)/100 <= 1.5f ) //Samll handled devices like Sumsung Galaxy 
		{
			tmTotalCash.transform.parent.position = new Vector3(-5.5f, 21, 1);
			trBackbtn.position = new Vector3(-30, 16, 1);
			trGobtn.position = new Vector3(30, 16, 1);
		}
		else if(Mathf.Round(camGUI.aspect*100)/100 >= 1.6f && Mathf.Round(camGUI.aspect*100)/100 <= 1.7f) //iphone3g
		{
			tmTotalCash.transform.parent.position = new Vector3(-5.5f, 21, 1);
			trBackbtn.position = new Vector3(-32.87f, 16, 1);
			trGobtn.position = new Vector3(32.87f, 16, 1);
		}
		else //iphone5
		{
			tmTotalCash.transform.parent.position = new Vector3(-5.5f, 21, 1);
			trBackbtn.position = new Vector3(-32.87f, 16, 1);
			trGobtn.position = new Vector3(32.87f, 16, 1);
		}
 		
		#region - truck unlock data ,ads removed ,weapon unlock -
		// Truck2's lock uses index 1 in its key. When the key is missing, the in-memory flag comes
		// from the dictionary while the saved key is seeded with "yes".
		if(PlayerPrefs.HasKey("playertruck_1locked"))
		{
			isTruck2Locked = PlayerPrefs.GetString("playertruck_1locked");
			if(isTruck2Locked=="no")
			{
				// Once unlocked, the price button is hidden for good.
				GameObject.Find("btnUnlocked_2000").SetActiveRecursively(false);
			}
		}
		else
		{
			isTruck2Locked = CommonFunctions.getGameDictionaryData("playertruck_1locked");
		PlayerPrefs.SetString("playertruck_1locked","yes");	
		}
		
		if(PlayerPrefs.HasKey("playertruck_2locked"))
		{
			isTruck3Locked = PlayerPrefs.GetString("playertruck_2locked");
			if(isTruck3Locked=="no")
			{
				GameObject.Find("btnUnlocked_3000").SetActiveRecursively(false);
			}
		}
		else
		{
			isTruck3Locked = CommonFunctions.getGameDictionaryData("playertruck_2locked");
		PlayerPrefs.SetString("playertruck_2locked","yes");	
		}
		#endregion
	}
	
	public void processButtonsDown(ObserverTouch source)
	{
		string colliderName = source.TouchCollider.name; 
		
		#region - buttons color change on press down -
		if(source.TouchCollider.tag == "tagBtnColorChange")
		{
			iTween.PunchScale(source.TouchCollider.gameObject,iTween.Hash("x",2,"y",2,"z",2,"easetype",iTween.EaseType.linear, "looptype" , iTween.LoopType.none));	
		}
		#endregion
		
		// Ok and Cancel act on press: the popup slides to x 100, and the completion callback on
		// this object then runs doneOk or doneCancel. Cancel moves in local space, Ok in world
		// space.
		if(colliderName.Equals("btnOk"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
				iTween.MoveTo(goInAppPopup, iTween.Hash("x", 100.0f, "time", 0.3f, "easetype", iTween.EaseType.linear,"oncomplete","doneOk","oncompletetarget",this.gameObject));
		}
		else if(colliderName.Equals("btnCancel"))
		{
			arrSounds[(int)sounds.buttonclick].Play();
				iTween.MoveTo(goInAppPopup, iTween.Hash("x", 100.0f, "time", 0.3f, "islocal", true,"easetype", iTween.EaseType.linear,"oncomplete","doneCancel","oncompletetarget",this.gameObject));
		}
	}
	
	public void processButtonsUp(ObserverTouch source)
	{
		string colliderName = source.TouchCollider.name;
		
		if(source.TouchCollider.tag == "tagBtnColorChange")
		{}
		
		// Ok and Cancel were already handled on press, so their release is ignored.
		if(source.TouchCollider.name.Equals("btnOk") || source.TouchCollider.name.Equals("btnCancel"))
		{
			return;
		}
		
		switch(colliderName)
		{
		case "btnBack":
				arrSounds[(int)sounds.buttonclick].Play();
				Destroy(GameObject.Find("bgmusic"));
				StartCoroutine(gotoScene("MainMenu"));
			break;
		
		case "btnGo":
			arrSounds[(int)sounds.buttonclick].Play();
				Destroy(GameObject.Find("bgmusic"));
				StartCoroutine(gotoScene("GamePlay"));
			break;
		
		case "btnTruck1" :
			// Tapping the truck already in front returns before any sound or movement.
			if(blnTruck1)
			{
				return;
			}
			arrSounds[(int)sounds.buttonclick].Play();
			selectTruck1();
			break;
		
		case "btnTruck2" :
			
			// A locked truck ignores taps; it can only be bought through its price button.
			if(isTruck2Locked == "yes")
			{
				return;
			}
		
			if(blnTruck2)
			{
				return;
			}
			
			arrSounds[(int)sounds.buttonclick].Play();
			selectTruck2();
			break;
		
		case "btnTruck3" :
			if(isTruck3Locked == "yes")
			{
				return;
			}
		
			if(blnTruck3)
			{
				return;
			}
			
			arrSounds[(int)sounds.buttonclick].Play();
			selectTruck3();
			break;
		
		case "btnUnlocked_2000":
			OpenPopupTruckUnlock(2000);
			break;
		case "btnUnlocked_3000":
			OpenPopupTruckUnlock(3000);
			break;
		}
	}
	
	/// <summary>
	/// Takes 2000 or 3000, compares it with the current cash, and stores both the verdict and the
	/// price for doneOk to use once the player confirms.
	/// </summary>
	private void OpenPopupTruckUnlock(int purchaseValue)
	{
		#region - sounds -
		arrSounds[(int)sounds.buttonclick].Play();
		#endregion
		
		// The dim background appears while the popup slides to x 0.
		goPopupbg.GetComponent<Renderer>().enabled = true;
		iTween.MoveTo(goInAppPopup, iTween.Hash("x", 0.0f, "time", 0.3f, "islocal", false, "easetype", iTween.EaseType.linear));
		
		tmInAppTitle.text = "Purchase - Truck";
		
		
		if(totalCashValue >= purchaseValue)
		{
			isEnoughCash = true;
			tmInAppMsg.text = " You are going to purchase\n\n  tank with "+purchaseValue+"cash";
		}
		else
		{
			tmInAppMsg.text = "Ooops!!!\n\nYou don't have\n\nenough cash";
			isEnoughCash = false;
		}
		
		purchaseTruckUnlockedValue = purchaseValue;
		
		DisableCollider();
	
	}
	
	/// <summary>
	/// Blocks every button except Ok and Cancel, so taps behind the popup do nothing until a
	/// callback re-enables them.
	/// </summary>
	private void DisableCollider()
	{
		#region - disable collider on popup -
		foreach (ObserverCollider col in allColliders)
		{
			if(col.name == "btnOk" || col.name == "btnCancel")
			{
				continue;
			}
			col.transform.GetComponent<Collider>().enabled = false;
		}
		#endregion

	}
	
	/// <summary>
	/// Skips only btnOk, whose collider DisableCollider never turned off.
	/// </summary>
	private void EnableCollider()
	{
		#region - enable collider -
		foreach (ObserverCollider col in allColliders)
		{
			if(col.name == "btnOk")
			{
				continue;
			}
			col.transform.GetComponent<Collider>().enabled = true;
		}
		#endregion
	}
	
	private void doneCancel()
	{
		goPopupbg.GetComponent<Renderer>().enabled = false;
		EnableCollider();
	}
	
	/// <summary>
	/// Moves the popup to x -100 so the next OpenPopupTruckUnlock slides it in from the left.
	/// </summary>
	private void doneOk()
	{
		EnableCollider();
		goPopupbg.GetComponent<Renderer>().enabled = false;
		
		Vector3 pos = goInAppPopup.transform.position;
		pos.x = -100;
		goInAppPopup.transform.position = pos;
		
		Debug.Log("1");
		// A purchase goes through only when OpenPopupTruckUnlock found enough cash, e.g. 2500 cash
		// minus a 2000 price saves 500.
		if( isEnoughCash && totalCashValue > 0)
		{	
			#region - deally selecting unlocked tank -
			// The price decides the truck: 2000 gives Truck2 and 3000 gives Truck3.
			if(purchaseTruckUnlockedValue == 2000)
			{
				selectedTruck = Truck.Truck2;
				
			}
			else if(purchaseTruckUnlockedValue == 3000)
			{
				selectedTruck = Truck.Truck3;
			}
			#endregion
			
			totalCashValue = totalCashValue - purchaseTruckUnlockedValue;
			tmTotalCash.text = totalCashValue.ToString();
			
			
			PlayerPrefs.SetInt("totalcash", totalCashValue);
			
			
			#region - add the unlock weapon -
			// Takes the two characters at positions 2 and 3 of the stored weapon value as its
			// code.
			strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_"+ (int)selectedTruck + "weapon1").Substring(2, 2);
			ammo1 = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_"+ (int)selectedTruck + "ammos1"));
			
			// With an existing total, ammo1 is added only for bullet codes; without one, the total
			// is seeded with ammo1 whatever the weapon is.
			if(PlayerPrefs.HasKey("bullets"))
			{
				totalbullets = PlayerPrefs.GetInt("bullets");
				
				switch(strWeapon1)
				{
				case "MG":
				case "TG":
				case "SG":
					totalbullets = totalbullets + ammo1;
					PlayerPrefs.SetInt("bullets", totalbullets);
				break;
				}
			}
			else
			{
				PlayerPrefs.SetInt("bullets", ammo1);
			}
			
			// A "null" second weapon skips parsing ammo2.
			if(CommonFunctions.getGameDictionaryData("playertruck_"+ (int)selectedTruck + "weapon2") == "null")
			{
				strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+ (int)selectedTruck + "weapon2");
			}
			else
			{
				strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+ (int)selectedTruck + "weapon2").Substring(2, 2);
				ammo2 = int.Parse(CommonFunctions.getGameDictionaryData("playertruck_"+ (int)selectedTruck + "ammos2"));
				
				// Only RL and ML add to a saved total; any other code adds nothing.
				switch(strWeapon2)
				{
				case "RL":
					if(PlayerPrefs.HasKey("rockets"))
					{
						totalrockets = PlayerPrefs.GetInt("rockets");
						totalrockets = totalrockets + ammo2;
						PlayerPrefs.SetInt("rockets", totalrockets);
					}
					else
					{
						PlayerPrefs.SetInt("rockets", ammo2);
					}
					break;
				case "ML":
					if(PlayerPrefs.HasKey("missiles"))
					{
						totalmissiles = PlayerPrefs.GetInt("missiles");
						totalmissiles = totalmissiles + ammo2;
						PlayerPrefs.SetInt("missiles", totalmissiles);
					}
					else
					{
						PlayerPrefs.SetInt("missiles", ammo2);
					}
					break;
				}
			}
			#endregion
			// Saves the unlock, updates the in-memory flag so the truck button accepts taps, then
			// drives the bought truck in front.
			if(selectedTruck == Truck.Truck2)
			{
				GameObject.Find("btnUnlocked_2000").SetActiveRecursively(false);
				PlayerPrefs.SetString("playertruck_1locked","no");
				isTruck2Locked = PlayerPrefs.GetString("playertruck_1locked");
				selectTruck2();
			}
			else if(selectedTruck == Truck.Truck3)
			{
				GameObject.Find("btnUnlocked_3000").SetActiveRecursively(false);
				PlayerPrefs.SetString("playertruck_2locked","no");
				isTruck3Locked = PlayerPrefs.GetString("playertruck_2locked");
				selectTruck3();
			}
		}	
	}
	
	/// <summary>
	/// Drives back whichever truck is in front, then drives Truck1 forward; the last branch covers
	/// the case where no truck is flagged.
	/// </summary>
	private void selectTruck1()
	{
		if(blnTruck2)
		{
			MoveBackwardTruck(Truck2);
			blnTruck2 = false;
			
			MoveForwardTruck(Truck1);
			blnTruck1 = true;
		}
		else if(blnTruck3)
		{
			MoveBackwardTruck(Truck3);
			blnTruck3 = false;
			
			MoveForwardTruck(Truck1);
			blnTruck1 = true;
		}
		else
		{
			MoveForwardTruck(Truck1);
			blnTruck1 = true;
		}
		
		selectedTruck = Truck.Truck1;
		
		
		Debug.Log(blnTruck1+" "+blnTruck2+" "+blnTruck3);
	}
	
	private void selectTruck2()
	{
		if(blnTruck1)
		{
			MoveBackwardTruck(Truck1);
			blnTruck1 = false;
			
			MoveForwardTruck(Truck2);
			blnTruck2 = true;
		}
		else if(blnTruck3)
		{
			MoveBackwardTruck(Truck3);
			blnTruck3 = false;
			
			MoveForwardTruck(Truck2);
			blnTruck2 = true;
		}
		else
		{
			MoveForwardTruck(Truck2);
			blnTruck2 = true;
		}
		
		selectedTruck = Truck.Truck2;
		
		
		Debug.Log(blnTruck1+" "+blnTruck2+" "+blnTruck3);
	}
	
	private void selectTruck3()
	{
		if(blnTruck1)
		{
			MoveBackwardTruck(Truck1);
			blnTruck1 = false;
			
			MoveForwardTruck(Truck3);
			blnTruck3 = true;
		}
		else if(blnTruck2)
		{
			MoveBackwardTruck(Truck2);
			blnTruck2 = false;
			
			MoveForwardTruck(Truck3);
			blnTruck3 = true;
		}
		else
		{
			MoveForwardTruck(Truck3);
			blnTruck3 = true;
		}
		
		selectedTruck = Truck.Truck3;
	}
	
	/// <summary>
	/// Starts all four wheel rotators spinning at -50, with one chained assignment setting the same
	/// speed on each. The truck then tweens to its local z minus 15, and StopTruck on this object
	/// receives the truck when the tween completes.
	/// </summary>
	private void MoveForwardTruck(GameObject goTruck)
	{
		goTruck.transform.FindChild("FL").GetComponent<RotateObject>().enabled = true;
		goTruck.transform.FindChild("FR").GetComponent<RotateObject>().enabled = true;
		goTruck.transform.FindChild("RL").GetComponent<RotateObject>().enabled = true;
		goTruck.transform.FindChild("RR").GetComponent<RotateObject>().enabled = true;
		
		goTruck.transform.FindChild("FL").GetComponent<RotateObject>().rotationSpeed = 
		goTruck.transform.FindChild("FR").GetComponent<RotateObject>().rotationSpeed = 
		goTruck.transform.FindChild("RR").GetComponent<RotateObject>().rotationSpeed = 
		goTruck.transform.FindChild("RL").GetComponent<RotateObject>().rotationSpeed = -50.0f;
		
		
		iTween.MoveTo(goTruck, iTween.Hash("z", goTruck.transform.localPosition.z - 15, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.none,"oncomplete","StopTruck", "oncompleteparams" , goTruck, "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Mirrors MoveForwardTruck with speed +50 and z +15, so a forward move followed by a backward
	/// move returns a truck to where it started.
	/// </summary>
	private void MoveBackwardTruck(GameObject goTruck)
	{
		goTruck.transform.FindChild("FL").GetComponent<RotateObject>().enabled = true;
		goTruck.transform.FindChild("FR").GetComponent<RotateObject>().enabled = true;
		goTruck.transform.FindChild("RL").GetComponent<RotateObject>().enabled = true;
		goTruck.transform.FindChild("RR").GetComponent<RotateObject>().enabled = true;
		
		goTruck.transform.FindChild("FL").GetComponent<RotateObject>().rotationSpeed = 
		goTruck.transform.FindChild("FR").GetComponent<RotateObject>().rotationSpeed = 
		goTruck.transform.FindChild("RR").GetComponent<RotateObject>().rotationSpeed = 
		goTruck.transform.FindChild("RL").GetComponent<RotateObject>().rotationSpeed = 50.0f;
		
		
		iTween.MoveTo(goTruck, iTween.Hash("z", goTruck.transform.localPosition.z + 15, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.none,"oncomplete","StopTruck", "oncompleteparams" , goTruck, "oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// Called by the tween's completion, so the wheels spin only while the truck moves.
	/// </summary>
	private void StopTruck(GameObject goTruck)
	{
		goTruck.transform.FindChild("FL").GetComponent<RotateObject>().enabled = false;
		goTruck.transform.FindChild("FR").GetComponent<RotateObject>().enabled = false;
		goTruck.transform.FindChild("RL").GetComponent<RotateObject>().enabled = false;
		goTruck.transform.FindChild("RR").GetComponent<RotateObject>().enabled = false;
	}
	

	private void setPlayerTruckData()
	{
		
	}
	
	#region - scene navigation -
	/// <summary>
	/// The click sound plays again here after the caller's own play; the 0.1 s wait comes before
	/// the loading screen and the scene load.
	/// </summary>
	private IEnumerator gotoScene(string scenename)
	{
		arrSounds[(int)sounds.buttonclick].Play();
		
		yield return new WaitForSeconds(0.1f);
		#region - loading -
		CommonFunctions.ShowLoading(goLoading, null);
  		Application.LoadLevel(scenename);
		#endregion
	}
	#endregion
}
