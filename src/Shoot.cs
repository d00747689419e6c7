/*
 * Sets up the in-game fire buttons for the truck chosen on the selection screen and turns touches
 * on them into fire messages sent to the player truck. Start reads the two weapon codes stored for
 * TruckSelection.selectedTruck, hides every button, then re-shows and tints only the buttons those
 * codes name. Each press gives the button the glow-on material and fires; each release only
 * restores glow-off. NoOfWeapons, which becomes 2 only when a second weapon exists, decides which
 * of the truck's children the right bullet button fires.
 */
using UnityEngine;

public class Shoot  : MonoBehaviour{

	public ObserverCollider[] allColliders;
	public Material matGlowOn;
	public Material matGlowOff;
	public Transform trBulletLeft;
	public Transform trBulletRight;
	public Transform trGrnadeLeft;
	public Transform trRocketLeft;
	public Transform trMissileLeft;
	private string strWeapon1;
	private string strWeapon2;
	private Transform trWeapon1;
	private Transform trWeapon2;
	private Transform trPlayerTruck;
	/// <summary>
	/// Stays 1 unless Start finds a second weapon code; processButtonsDown reads it.
	/// </summary>
	private int NoOfWeapons = 1;
	public Material matTGBullet;
	public Material matSGBullet;
	public Material matMGBullet;
	private int tempCnt = 1;

	void  Start (){
		// Found by name; the fire methods depend on this object's first and second children being
		// the secondary and primary guns.
		trPlayerTruck = GameObject.Find("playertruck").transform;
		
		foreach(ObserverCollider col in allColliders)
		{
			//make sure that we're listening to all colliders' TouchDown events
			col.TouchDown += processButtonsDown;
			col.TouchUp += processButtonsUp;
			
			// Every button starts hidden, so only those re-activated below are visible.
			col.gameObject.SetActiveRecursively(false);		
		}
		
		//Showing weapons
		strWeapon1 = CommonFunctions.getGameDictionaryData("playertruck_"+ (int)TruckSelection.selectedTruck + "weapon1");
		strWeapon2 = CommonFunctions.getGameDictionaryData("playertruck_"+ (int)TruckSelection.selectedTruck + "weapon2");

		
		// These checks are independent; if no code matches, trWeapon1 stays unset. MG tints the
		// button's first child, while SG and TG tint the button itself.
		if(strWeapon1 == "MG")
		{
			trBulletRight.gameObject.SetActiveRecursively(true);
			trBulletRight.GetChild(0).GetComponent<Renderer>().material = matMGBullet;
			trWeapon1 = trBulletRight;
		}
		
		if(strWeapon1 == "SG")
		{
			trBulletRight.gameObject.SetActiveRecursively(true);
			trBulletRight.GetComponent<Renderer>().material = matSGBullet;
			trWeapon1 = trBulletRight;
		}
		
		if(strWeapon1 == "TG")
		{
			trBulletRight.gameObject.SetActiveRecursively(true);
			trBulletRight.GetComponent<Renderer>().material = matTGBullet;
			trWeapon1 = trBulletRight;
		}
		
		if(strWeapon1 == "GL")
		{
			trGrnadeLeft.gameObject.SetActiveRecursively(true);
			trWeapon1 = trGrnadeLeft;
		}
		

	
		
		if(strWeapon1 == "RL")
		{
			trRocketLeft.gameObject.SetActiveRecursively(true);
			trWeapon1 = trRocketLeft;
		}
		
		if(strWeapon1 == "ML")
		{
			trMissileLeft.gameObject.SetActiveRecursively(true);
			trWeapon1 = trMissileLeft;
		}
		
		
		// The dictionary stores the literal text "null" for a truck with one weapon.
		if(strWeapon2 == "null")
		{
		}
		else 
		{	
			NoOfWeapons = 2;
			if(strWeapon2 == "MG")
			{
				trBulletLeft.gameObject.SetActiveRecursively(true);
				trBulletLeft.GetComponent<Renderer>().material = matMGBullet;
				trWeapon2 = trBulletLeft;
			}
			
			if(strWeapon2 == "SG")
			{
				trBulletLeft.gameObject.SetActiveRecursively(true);
				trBulletLeft.GetComponent<Renderer>().material = matSGBullet;
				trWeapon2 = trBulletLeft;
			}
			
			if(strWeapon2 == "TG")
			{
				trBulletLeft.gameObject.SetActiveRecursively(true);
				trBulletLeft.GetComponent<Renderer>().material = matTGBullet;
				trWeapon2 = trBulletLeft;
			}
			
			if(strWeapon2 == "GL")
			{
				
			}
			
	
			if(strWeapon2 == "GL")
			{
				trGrnadeLeft.gameObject.SetActiveRecursively(true);
				trWeapon2 = trGrnadeLeft;
			}
			
			if(strWeapon2 == "RL")
			{
				trRocketLeft.gameObject.SetActiveRecursively(true);
				trWeapon2 = trRocketLeft;
			}
			
			if(strWeapon2 == "ML")
			{
				trMissileLeft.gameObject.SetActiveRecursively(true);
				trWeapon2 = trMissileLeft;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void Start_Machinegun_Left()
	{
		// SendMessage calls Fire_Secondary on every component of child 0 that has it.
		trPlayerTruck.GetChild(0).gameObject.SendMessage("Fire_Secondary");
	}
	
	void Start_Machinegun_Right()
	{
		trPlayerTruck.GetChild(1).gameObject.SendMessage("Fire_Primary");
	}
	
	public  void processButtonsDown(ObserverTouch source)
	{
		// Names not in the switch below only get the glow.
		string colliderName = source.TouchCollider.name; 
		source.TouchCollider.GetComponent<Renderer>().material = matGlowOn;
		
		
		//bullet press down
		switch(colliderName){
		
		case "btnGrenadeLeft":
			Start_Machinegun_Left();
		break;
		
		
		case "btnRocketLeft":
			Start_Machinegun_Left();
		break;
		
		
		case "btnBulletLeft":
			Start_Machinegun_Left();
			break;
		
		case "btnBulletRight":
			// With one weapon, the right bullet button fires child 0 like the other buttons; with
			// two, it fires child 1.
			if(NoOfWeapons == 2)
			{
				Start_Machinegun_Right();
			}
			else
			{
				Start_Machinegun_Left();
			}
		
		break;
		
		case "btnMissileLeft":
			Start_Machinegun_Left();
		break;
		}
	}
	
	public  void processButtonsUp(ObserverTouch source)
	{
		// Release only resets the material; nothing here stops firing.
		source.TouchCollider.GetComponent<Renderer>().material = matGlowOff;
		
	}
 }
