/*
 * Drives the player's truck along the track: it plays an intro camera sequence, moves the truck
 * forward each physics step, steers it from device tilt, and reacts to pickups, enemy hits and
 * trigger zones. Start launches the intro coroutine, and when it ends it clears isStartingScenario
 * so Update starts steering and tracking distance. Forward speed lives in the static
 * carInitialSpeed, which the intro, the storm power and its expiry overwrite and FixedUpdate
 * reads. The storm and hollow powers are state machines advanced once per frame in Update, and
 * they share one blink timer, during which DecreasePlayerLife ignores hits. Totals are stored in
 * PlayerPrefs, and the static isGameOver and blnPause flags freeze Update and FixedUpdate.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class carscript : MonoBehaviour
{
	#region Declarations

	/// <summary>
	/// The order of these entries is the arrSounds index. length must stay last, because it sizes
	/// the array. The weapon-range callout picks from military_CoverMe up to, not including,
	/// military_letsfight.
	/// </summary>
	private enum sounds
	{
		bg,
		buttonclick,
		coincollect,
		ammocollect,
		nitro,
		jumbocollect,
		military_CoverMe,
		military_DoOrLeft,
		military_GetDown,
		military_GoGoGo,
		military_TargetAngage,
		military_TheyEverywhere,	
		military_letsfight,
		military_alarm,
		length
	}

	#region Inspector Variables

	private float translation;
	private float carTurnAngle;
	private float turnAngle;
	private float fWheelSpeed = 50f;
	private float fWheelInitialSpeed = 50;
	private float fWheelPowerSpeed = 60;
	/// <summary>
	/// Current forward speed in units per second, read by FixedUpdate; several code paths overwrite
	/// it.
	/// </summary>
	public static float carInitialSpeed;
	public static float carMaxSpeed;
	public static float carPowerSpeed;
	private int achievementCash;
	public static bool isStartingScenario = true;
	
	private Transform carTransform;
	private float biasFraction;
	private float roadBoundary;
	private Vector3 accel1;
	private Vector3 oldAccel1;	
	private Vector3 accel2;
	private Vector3 oldAccel2;

	private GameObject goSnow;
	private float speedBooster;
	
	
	/// <summary>
	/// Blink state shared by every power: Update counts BlinkingStartTime up to BlinkingEndTime (3
	/// s), then ends the blink and moves each blinking power to finished.
	/// </summary>
	private bool isBlinking = false;
	private float BlinkingStartTime = 0.0f;
	private float BlinkingEndTime = 3.0f;
	private float flickerReset;
	private Renderer[] carRenderers;
	private int carLifes;
	public static bool isGameOver = false;
	private bool isCameraShaking = false;
	float LevelTime;
	float LevelDistance;
	public static bool isLevelUnlocked;

	/// <summary>
	/// Static, so other scripts can read the points gathered this run; addPoints adds
	/// cashValueIncrement to it per coin.
	/// </summary>
	public static int collectedPoints;
	private bool isCountDown = true;
	private TextMesh textTime, textSpeed, textPoints, textCountDown;
	private float countDown = 0;
	#endregion	
	#region Private Variables
	
	private AudioSource auCarRun, auCollect, auCountDown, auBtnClick, auVroom, auBG, auCarCrash, auAirPlane,
						auLevelCleared, auGameOver, auTimeOut, auThree, auTwo, auOne, auGo;
	
	private GameObject goWheelFL,goWheelFR,goWheelRL,goWheelRR, goStromPower, goStormEffect, goTruckBody;
	private int cashValue;
	private bool blnShotAnimation;
	public Transform trPlayerTruck;
	private Camera camMain;
	private Color fogColor, effectColor, effectSpecColor,effectEmissionColor;
	public int playerResistance;
	private float fStromPowerStartTimer = 0;
	private float fStromPowerEndTimer=12f;
	private float fHollowPowerStartTimer;
	private float fHollowPowerEndTimer = 12f;
	private float fJumboPowerStartTimer;
	private float fJumboPowerEndTimer = 12f;			
	public GameObject[] cameraShot;
	public GameObject[] listOfWeapons;
	private int cashValueIncrement = 20;

	/// <summary>
	/// Distance covered since the intro ended, summed frame by frame in Update and turned into the
	/// longestfight record on death.
	/// </summary>
	public static float runDistance;
	private Vector3 lastPosition;
	public  static bool blnPause = false;
	public GameObject explosion;
	public static int cntPlayerLife;
	private int achievementHollow;
	private int achievementJumbo;
	private int achievementStorm;
	public static bool isTruckCrashed;
	public GameObject playerExplosion;

	/// <summary>
	/// Storm power lifecycle in Update: running (12 s) → blinking (3 s) → finished → FOV (camera
	/// zoom eases back) → deactive.
	/// </summary>
	public enum StromStatus{deactive,running,blinking,finished,FOV};
	public static StromStatus stromstatus;

	/// <summary>
	/// Hollow power lifecycle: running (12 s, swapped materials) → blinking (3 s, materials
	/// restored) → finished → deactive on the next frame.
	/// </summary>
	public enum HollowStatus{deactive,running,blinking,finished,FOV};
	public static HollowStatus hollowstatus;
	public Material matHollowbody;
	public Material matHollowtyre;
	/// <summary>
	/// Hold the truck's own body and tyre materials while the hollow materials are applied, so
	/// Update can put them back when the power expires.
	/// </summary>
	private Material matTempBody;
	private Material matTempTyre;

	public enum JumboStatus{deactive,running,blinking,finished,FOV};
	public static JumboStatus jumbostatus;

	private GameObject goGround;
	private GameObject goGround1;
	private GameObject goGround2;
	private GameObject goGround3;

	private GameObject goRoad;
	private GameObject goRoad1;
	private GameObject goRoad2;
	private GameObject goRoad3;

	private Color normalSkyColor;
	private Color normalGroundColor;
	private Color normalRoadColor;
	private Color normalRoadColorSide;
	private Material matTemp;
	private string weaponRight;
	private string weaponLeft;

	private GameObject objGamePlayUI;
	private GameObject objLight;
	private Camera mainCamera;
	private bool blnGameOver;
	private GameObject achievementBox;
	/// <summary>
	/// Indexed by the sounds enum and filled in Start; anything that plays a sound must run after
	/// Start has filled it.
	/// </summary>
	private AudioSource[] arrSounds;
	
	#endregion
	#endregion
	#region Handlers

	#region Private Handlers

	/// <summary>
	/// Counts every load of this scene as one fight in PlayerPrefs, and keeps the main camera off
	/// until the intro coroutine hands over to it.
	/// </summary>
	void Awake()
	{
		// NeverSleep keeps the screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		PlayerPrefs.SetInt("totalfights", PlayerPrefs.GetInt("totalfights") + 1);
		isTruckCrashed = false;
		achievementCash = PlayerPrefs.GetInt("achievement_cash");
		isStartingScenario = true;
		mainCamera = Camera.main;
		mainCamera.enabled=false;
		runDistance = 0;
		 goWheelFL = GameObject.Find("FL").gameObject;
		 goWheelFR = GameObject.Find("FR").gameObject;
		 goWheelRL = GameObject.Find("RL").gameObject;
		 goWheelRR = GameObject.Find("RR").gameObject;
		 goTruckBody = transform.FindChild("body").gameObject;
		 goStromPower = GameObject.Find("power1").gameObject;
		 goStromPower.SetActiveRecursively(false);
		 camMain = GameObject.Find("Main Camera").GetComponent<Camera>();
		goGround = GameObject.Find("track_jungle/ground");
		goGround1 = GameObject.Find("track_jungle1/ground1");
		goGround2 = GameObject.Find("track_jungle2/ground2");
		goGround3 = GameObject.Find("track_jungle3/0/ground3");		
	}	
	
	void OnApplicationFocus()
	{
	}

	/// <summary>
	/// The intro coroutine is started first but waits 0.2 s before its first yield returns, so
	/// arrSounds and carTransform below are set before it uses them.
	/// </summary>
	void Start()
	{
		StartCoroutine(StartingScenario());
		objGamePlayUI = GameObject.Find("scriptObject");
		objLight = GameObject.Find("Directional_light");		
		achievementBox = GameObject.Find("achievement_box");
		playerExplosion = GameObject.Find("playerexplosion");
		playerExplosion.SetActiveRecursively(false);		

		weaponRight = CommonFunctions.getGameDictionaryData("playertruck_" + (int) TruckSelection.selectedTruck + "weapon1");
		weaponLeft = CommonFunctions.getGameDictionaryData("playertruck_" + (int) TruckSelection.selectedTruck + "weapon2");

		arrSounds = new AudioSource[(int)sounds.length];
		// The integer Random.Range excludes its upper bound, so this picks one of snd_bg1, snd_bg2
		// or snd_bg3.
		arrSounds[(int)sounds.bg] = GameObject.Find("sounds/snd_bg" + UnityEngine.Random.Range(1,4)).GetComponent<AudioSource>();
		arrSounds[(int)sounds.buttonclick] = GameObject.Find("sounds/snd_btnclick").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.ammocollect] = GameObject.Find("sounds/snd_collect_ammo").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.coincollect] = GameObject.Find("sounds/snd_collect_coin").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.jumbocollect] = GameObject.Find("sounds/snd_collect_jumbo").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.nitro] = GameObject.Find("sounds/snd_collect_nitro").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_alarm] = GameObject.Find("sounds/snd_military_alarm").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_CoverMe] = GameObject.Find("sounds/snd_military_CoverMe").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_DoOrLeft] = GameObject.Find("sounds/snd_military_DoOrLeft").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_GetDown] = GameObject.Find("sounds/snd_military_GetDown").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_GoGoGo] = GameObject.Find("sounds/snd_military_GoGoGo").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_letsfight] = GameObject.Find("sounds/snd_military_letsfight").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_TargetAngage] = GameObject.Find("sounds/snd_military_TargetAngage").GetComponent<AudioSource> ();
		arrSounds[(int)sounds.military_TheyEverywhere] = GameObject.Find("sounds/snd_military_TheyEverywhere").GetComponent<AudioSource> ();

		// The background music starts one second after Start, underneath the intro's alarm and
		// callouts.
		Invoke("StartBGMusic",1.0f);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		carInitialSpeed = 20;

		carMaxSpeed = 80;
		speedBooster = 2f;
		carPowerSpeed = 150f;

		carTransform = gameObject.transform;
		roadBoundary = 6.5f;
		carTurnAngle = 40;
		biasFraction = 0;
		carRenderers=gameObject.GetComponentsInChildren<Renderer>();
		stromstatus = StromStatus.deactive;
		lastPosition=transform.position;	
		blnPause =false;
	}

	/// <summary>
	/// Scripted intro, about 4.2 s long: an explosion and two callouts play, the intro camera
	/// swings behind the truck at height 7, 10 units back in z, and the main camera then takes over
	/// from that position.
	/// </summary>
	IEnumerator StartingScenario()
	{
		GameObject startingScenarioCam = GameObject.Find("startingscenario_cam");
		yield return new WaitForSeconds(0.2f);
		GameObject.Find("startingscenario/BasicExplosion").SetActiveRecursively(true);	
		arrSounds[(int)sounds.military_alarm].Play();
		arrSounds[(int)sounds.military_GoGoGo].Play();
		yield return new WaitForSeconds(1.2f);
		arrSounds[(int)sounds.military_TheyEverywhere].Play();
		yield return new WaitForSeconds(1.8f);
		startingScenarioCam.GetComponent<ObjectLookAt>().enabled=false;		
		iTween.MoveTo(startingScenarioCam, iTween.Hash("x", 0f,"y", 7, "time", .5f,"easetype", iTween.EaseType.linear));	
		iTween.RotateTo(startingScenarioCam,iTween.Hash("x", 18,"y", 180,"z", 0, "time", .5f,"easetype", iTween.EaseType.linear));	
		yield return new WaitForSeconds(0.5f);

		iTween.MoveTo(startingScenarioCam, iTween.Hash("z", carTransform.position.z-10f, "time", .5f,"easetype", iTween.EaseType.linear));	

		yield return new WaitForSeconds(0.5f);		
		
		mainCamera.transform.position = startingScenarioCam.transform.position;
		startingScenarioCam.GetComponent<Camera>().enabled=false;
		mainCamera.enabled=true;
		// Clearing this flag is what lets Update run past its early return. The intro speed of 40
		// set by Update is replaced by the cruising speed of 80.
		isStartingScenario = false;
		carInitialSpeed = 80;
	}

	void StartBGMusic()
	{
		arrSounds[(int)sounds.bg].Play();
	}

	/// <summary>
	/// Each frame: tracks distance, bobs the truck, steers from tilt, then advances the blink timer
	/// and the storm, hollow and jumbo state machines in that order.
	/// </summary>
	void Update()
	{
		if (isGameOver || blnPause)		
			return;
		
		// While the intro plays the truck crawls forward at 40 and cannot be steered, and no
		// distance is counted.
		if (isStartingScenario) 
		{
			carInitialSpeed = 40;
			return;
		}

		// Each frame's distance is added whole, fractions included.
		runDistance += Vector3.Distance(transform.position, lastPosition);
		lastPosition =transform.position;		
		// Above a speed of 10 the truck's height is rerolled between 0.5 and 0.55 every frame,
		// which gives it a small bounce.
		if(carInitialSpeed > 10)
		{
			Vector3 temp= carTransform.position;
			temp.y = UnityEngine.Random.Range(0.5f,0.55f);
			carTransform.position = temp;
			
		}

		#region New Controlling System Steering With G Sensor
		// Beyond ±6.5 on x the tilt steering is cut from 40 to 10 degrees.
		if(carTransform.position.x>roadBoundary || carTransform.position.x<-roadBoundary)
		{
			turnAngle = 10;
		}
		else
		{
		turnAngle =carTurnAngle;
		}

		// Yaw is the tilt's x component times turnAngle, so a normalized x of 0.5 on the road
		// gives 20 degrees.
		carTransform.eulerAngles=new Vector3(0,Input.acceleration.normalized.x*turnAngle,0);
		accel1 = Vector3.Lerp(oldAccel1, Input.acceleration*-70, biasFraction);
		oldAccel1 = accel1;
		// Clamp the truck back inside ±roadBoundary after steering. This runs every frame, so x
		// never stays past 6.5.
		if(carTransform.position.x>roadBoundary)
		carTransform.position=new Vector3(roadBoundary,carTransform.position.y,carTransform.position.z);

		if(carTransform.position.x<-roadBoundary)
		carTransform.position=new Vector3(-roadBoundary,carTransform.position.y,carTransform.position.z);
		
		// && binds tighter than ||, so this is (x ≥ 0.6) or (0 < x < 0.05) in normalized units.
		// For x = 0.7 it gives 70 ≥ 60 and the yaw resets to zero; for x = 0.03 it is a dead zone
		// and also resets.
		if((Input.acceleration.normalized.x*100>=60) || (Input.acceleration.normalized.x*100>0) && (Input.acceleration.normalized.x*100<5))
		{
			carTransform.eulerAngles=new Vector3(0,0,0);
		}

		
		// The same test for negative tilt: x ≤ -0.6 or -0.05 < x < 0 zeroes the yaw.
		if((Input.acceleration.normalized.x*100<=-60) || (Input.acceleration.normalized.x*100<0) && (Input.acceleration.normalized.x*100>-5))
		{
			carTransform.eulerAngles=new Vector3(0,0,0);
		}
		#endregion

		// Keyboard input snaps the truck to a fixed lane at x = +4 or -4 instead of steering it.
		if(Input.GetKey(KeyCode.LeftArrow))
		carTransform.position=new Vector3(4,carTransform.position.y,carTransform.position.z);
		
		if(Input.GetKey(KeyCode.RightArrow))
		carTransform.position=new Vector3(-4,carTransform.position.y,carTransform.position.z);

		// Shaking jitters the camera by up to 0.05 on each axis from wherever it is this frame.
		if(isCameraShaking)
		CameraShake(mainCamera.gameObject);

		if(isBlinking)
		{
			flickerReset += Time.deltaTime;
			foreach (Renderer r in carRenderers) 
			{
				if(r.name!="muzzle_flash")
				{
					// The renderer is hidden for the first 0.125 s of every 0.5 s cycle. At
					// flickerReset 0.1, 0.1 - 0.125 floors to -1, so it is hidden; at 0.3, 0.175
					// floors to 0, so it is shown.
					r.enabled = Mathf.Floor(flickerReset % 0.5f - 0.125f) >= 0 ? true : false;
				}
			}
			BlinkingStartTime += Time.deltaTime;			
		}

		// After 3 s of blinking, every renderer is turned back on and any power still in blinking
		// moves to finished, which its own switch below handles.
		if(BlinkingStartTime >= BlinkingEndTime)
		{
			flickerReset = 0.0f;
			BlinkingStartTime = 0.0f;
			isBlinking = false;
			StopBlinking();
			if(hollowstatus == HollowStatus.blinking)
			{
				hollowstatus = HollowStatus.finished;
			}
			if(jumbostatus == JumboStatus.blinking)
			{
				jumbostatus = JumboStatus.finished;
			
			}
			if(stromstatus == StromStatus.blinking)
			{
				stromstatus = StromStatus.finished;
			}
		}

		switch(stromstatus)
		{
			case StromStatus.running:
			isCameraShaking=true;
			carInitialSpeed = carPowerSpeed;
			// The field of view grows by 1 per frame while it is at or below 100, so it stops at
			// 101.
			if(camMain.fieldOfView <= 100)
			{
			camMain.fieldOfView++;
			}	
			fStromPowerStartTimer += Time.deltaTime;
			break;

			case StromStatus.finished:
			stromstatus=StromStatus.FOV;
			break;

			case StromStatus.FOV:
			// FOV eases back by 1 per frame; at 60 or below the storm becomes deactive and can be
			// collected again.
			camMain.fieldOfView--;

			if(camMain.fieldOfView <= 60)
			{
			stromstatus = StromStatus.deactive;
			}
			break;
		}

		// After 12 s of running the storm shuts down: effect destroyed, shake and light flicker
		// off, speed back to carMaxSpeed, and the shared blink starts.
		if(fStromPowerStartTimer >= fStromPowerEndTimer)
		{
			isBlinking = true;
			Destroy(goStormEffect);
			isCameraShaking = false;
			objLight.GetComponent<lightflicker>().enabled=false;
			goStromPower.SetActiveRecursively(false);
			fStromPowerStartTimer = 0;
			stromstatus = StromStatus.blinking;
			carInitialSpeed = carMaxSpeed;
		}

		switch(hollowstatus)
		{
			case HollowStatus.running:
			fHollowPowerStartTimer += Time.deltaTime;			
			break;

			case HollowStatus.finished:
			hollowstatus = HollowStatus.deactive;
			break;
		}	

		// Expiry restores the materials saved in OnTriggerEnter. The blink that follows keeps the
		// truck safe for 3 more seconds.
		if(fHollowPowerStartTimer >= fHollowPowerEndTimer)
		{
			fHollowPowerStartTimer=0;	
			hollowstatus = HollowStatus.blinking;
			goTruckBody.GetComponent<Renderer>().material = matTempBody;
			goWheelFL.GetComponent<Renderer>().material = goWheelRR.GetComponent<Renderer>().material = goWheelRL.GetComponent<Renderer>().material = goWheelFR.GetComponent<Renderer>().material = matTempTyre;
			isBlinking = true;
		}
		

		switch (jumbostatus)
		{
			case JumboStatus.running:				
			fJumboPowerStartTimer += Time.deltaTime;
			
			break;

			case JumboStatus.finished:
			jumbostatus = JumboStatus.deactive;
			break;
		}

		// On jumbo expiry the truck is scaled to 5 on each axis over 2 s before blinking begins.
		if(fJumboPowerStartTimer >= fJumboPowerEndTimer)
		{
			isBlinking = true;
			fJumboPowerStartTimer=0;
			iTween.ScaleTo(gameObject, iTween.Hash("x", 5,"y", 5,"z",5, "time", 2f,"easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.none));
			jumbostatus = JumboStatus.blinking;
		}
	}

	/// <summary>
	/// Turns every renderer back on after a blink, except ones named muzzle_flash, whose visibility
	/// is left as it was.
	/// </summary>
	void StopBlinking()
	{
		foreach (Renderer r in carRenderers) 
		{			
			if(r.name!="muzzle_flash")
			{
				r.enabled = true;
			}
		}
	}

	void StartCameraShaking()
	{
		isCameraShaking=true;
	}

	void StopCameraShaking()
	{
		{
			isCameraShaking=false;
			
		}
	}
	
	/// <summary>
	/// Moves the camera by a random offset of up to ±0.05 on each axis; called every frame while
	/// isCameraShaking is set.
	/// </summary>
	void CameraShake(GameObject objCam)
	{
		Vector3 posCam=objCam.transform.position;
		posCam.x =  UnityEngine.Random.Range(posCam.x -.05f, posCam.x + 0.05f);
		posCam.y =  UnityEngine.Random.Range(posCam.y -.05f, posCam.y + 0.05f);
		posCam.z =  UnityEngine.Random.Range(posCam.z -.05f, posCam.z + 0.05f);
		objCam.transform.position = posCam;
	}
	
	/// <summary>
	/// Spins the wheels a fixed amount per physics step and moves the truck along local -z. Inside
	/// FixedUpdate, Time.deltaTime is the fixed step, so at speed 80 and a 0.02 s step the truck
	/// moves 1.6 units.
	/// </summary>
	void FixedUpdate()
	{
		if(isGameOver || blnPause)
			return;

		goWheelFL.transform.Rotate(-Vector3.forward * fWheelSpeed);
		goWheelFR.transform.Rotate(-Vector3.forward * fWheelSpeed);
		goWheelRL.transform.Rotate(-Vector3.forward * fWheelSpeed);
		goWheelRR.transform.Rotate(-Vector3.forward * fWheelSpeed);

		translation = Time.deltaTime * carInitialSpeed;
		carTransform.Translate( 0, 0, -translation );	
		
	}

	/// <summary>
	/// SendMessage reaches every component on this GameObject that has a Fire method.
	/// </summary>
	void Start_Machinegun()
	{
		SendMessage("Fire");
	}

	void Start_Machinegun_Seconday()
	{
		GameObject.Find("Weapon_Secondary").SendMessage("Fire_Secondary");

	}

	void Start_Machinegun_Primary()
	{
		GameObject.Find("Weapon_Primary").SendMessage("Fire_Primary");
		
	}

	
	/// <summary>
	/// Each coin adds 20 to collectedPoints and to totalearning. totalcash is only raised when the
	/// key already exists in PlayerPrefs.
	/// </summary>
	private void addPoints()
	{
		collectedPoints += cashValueIncrement;							
		PlayerPrefs.SetInt("totalearning", PlayerPrefs.GetInt("totalearning") + cashValueIncrement);

		if(PlayerPrefs.HasKey("totalcash"))
		{
			cashValue = PlayerPrefs.GetInt("totalcash");
			cashValue += cashValueIncrement;
			PlayerPrefs.SetInt("totalcash",cashValue);
		}	
	}

	/// <summary>
	/// Punches the scale to 6.5, then after 0.3 s tweens the scale to 6.5.
	/// </summary>
	IEnumerator punchScale()
	{
		float scaleSize = 6.5f;
		iTween.PunchScale(gameObject, iTween.Hash("x", scaleSize,"y", scaleSize,"z",scaleSize, "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.none));
		yield return new WaitForSeconds(0.3f);
		iTween.ScaleTo(gameObject, iTween.Hash("x", scaleSize,"y", scaleSize,"z",scaleSize, "easetype", iTween.EaseType.linear,"looptype", iTween.LoopType.none));
	}
	
	/// <summary>
	/// Damage depends on the projectile's object name: bullet 1, grenade 3, rocket 5, missile 10.
	/// Hits are skipped once lives reach 0 or below.
	/// </summary>
	private void OnCollisionEnter(Collision collision)
	{
		if(isGameOver)
			return;

		switch(collision.gameObject.name.ToString())
		{
			case "enemybullet":
			if(cntPlayerLife > 0)
			{						
				DecreasePlayerLife(1);
			}		
			break;
			
			case "enemygrenade":
			if(cntPlayerLife > 0)
			{			
				DecreasePlayerLife(3);
			}			
			break;

			case "enemyrocket":
			if(cntPlayerLife > 0)
			{				
				DecreasePlayerLife(5);
			}			
			break;

			case "enemymissile":
			if(cntPlayerLife > 0)
			{				
				DecreasePlayerLife(10);
			}			
			break;
	}
}

	/// <summary>
	/// While any power is running or blinking, hits are ignored. Otherwise lives can go below zero:
	/// with 4 lives a rocket leaves -1, which ends the game.
	/// </summary>
	private void DecreasePlayerLife(int damage)
	{

		if(jumbostatus == carscript.JumboStatus.running || stromstatus == carscript.StromStatus.running || hollowstatus == carscript.HollowStatus.running || jumbostatus == carscript.JumboStatus.blinking || stromstatus == carscript.StromStatus.blinking || hollowstatus == carscript.HollowStatus.blinking)
		{
			return;
		}

		cntPlayerLife -= damage;		
		objGamePlayUI.SendMessage("LifebarMinus",damage);
		if(cntPlayerLife <= 0)
		{
			// The record is stored only when this scaled distance beats the saved longestfight
			// value.
			float tempdistance = runDistance * 0.0005399568f;
			if(PlayerPrefs.GetFloat("longestfight") < tempdistance)
			{
				PlayerPrefs.SetFloat("longestfight",tempdistance);
			}
			// The detonation coroutine starts before isGameOver is set. Setting the flag stops
			// Update, FixedUpdate and later hits.
			StartCoroutine(DetonatePlayer());
			PlayerPrefs.SetInt("achievement_cash", achievementCash);			
			isGameOver = true;
		}
	}

	/// <summary>
	/// Stops the music, shows the explosion at height 3 for 1.5 s, leaves a fire effect at the
	/// truck, and after one more second disables all the cameraShot cameras.
	/// </summary>
	IEnumerator DetonatePlayer()
	{
		arrSounds[(int)sounds.bg].Stop();
		playerExplosion.transform.position = new Vector3(transform.position.x,3,transform.position.z);
		playerExplosion.SetActiveRecursively(true);
		yield return new WaitForSeconds(1.5f);
		playerExplosion.SetActiveRecursively(false);			
		Instantiate(Resources.Load("Prefabs/Effects/explosions/fireafterexplosion"), new Vector3(transform.position.x,1.5f,transform.position.z),transform.rotation);
		Invoke("StopCameraShot",1.0f);
	}

	void ChangeCameraShot()
	{
		if(cameraShot.Length > 0)
		{
			// The integer Random.Range excludes Length, so any index from 0 to Length-1 can be
			// chosen.
			cameraShot[UnityEngine.Random.Range(0,cameraShot.Length)].GetComponent<Camera>().enabled=true;
		}
	}
	
	void StopCameraShot()
	{
		if(cameraShot.Length > 0)
		{
			for (int i = 0; i < cameraShot.Length; i++) 
			{
				cameraShot[i].GetComponent<Camera>().enabled=false;
			}
		}
	}

	/// <summary>
	/// Reacts to entering triggers: callouts, enemy start, difficulty steps, coins, powers and
	/// ammo. The name switch runs first, then the tag checks.
	/// </summary>
	private void OnTriggerEnter(Collider collision)
	{
		if(isGameOver)
			return;

		string colissionName = collision.gameObject.name;
		string tagName = collision.gameObject.tag;
		switch(colissionName)
		{
			case "weaponrange":

			// The roll is 1 to 6, so odd values give a callout half the time.
			int conditionCall = UnityEngine.Random.Range(1,7);
			if(conditionCall == 1 || conditionCall == 3 || conditionCall == 5)
			{
				// The upper bound is excluded, so this picks military_CoverMe through
				// military_TheyEverywhere. It never picks military_letsfight or military_alarm.
				arrSounds[UnityEngine.Random.Range((int)sounds.military_CoverMe,(int)sounds.military_letsfight)].Play();
			}
			
			
			break;
			
			case "startInstance":
			createtrack.blnStopEnemy = false;
			break;

			// Each difficulty marker steps the UI on in a cycle: low leads to mid, mid to high,
			// and high back to low.
			case "lowdiff(Clone)":
			objGamePlayUI.SendMessage("ChangeDifficulty","mid");
			break;
			
			case "middiff(Clone)":
			objGamePlayUI.SendMessage("ChangeDifficulty","high");
			break;
			
			case "highdiff(Clone)":
			objGamePlayUI.SendMessage("ChangeDifficulty","low");
			
			break;
		}
		
		// A coin is deactivated as it is collected, so the same object cannot trigger a second
		// pickup.
		if(tagName == "tagCash")
		{
			collision.gameObject.SetActiveRecursively(false);
			arrSounds[(int)sounds.coincollect].Play();
			addPoints();
		}
		else if(tagName == "tagPowers")
		{
			switch(colissionName)
			{
				// A storm pickup during a running storm is ignored. The early return also skips
				// any later checks in this call.
				case "power_strom":				
				if(stromstatus == carscript.StromStatus.running)
				{
					return;
				}
				objLight.GetComponent<lightflicker>().enabled=true;				
				arrSounds[(int)sounds.nitro].Play();				
				achievementStorm ++;
				stromstatus = carscript.StromStatus.running;
				goStromPower.SetActiveRecursively(true);
				// Kept in goStormEffect so Update can destroy it when the storm expires.
				goStormEffect = Instantiate(Resources.Load("prefabs/Effects/power/stormeffect"),new Vector3(transform.position.x,0,transform.position.z),Quaternion.identity) as GameObject;
				goStormEffect.name = "stormeffect";
				carInitialSpeed = carPowerSpeed;
				break;

				case "power_hollow":				

				if(hollowstatus == carscript.HollowStatus.running)
				{
					return;
				}
				arrSounds[(int)sounds.jumbocollect].Play();				
				achievementHollow ++;
				hollowstatus = carscript.HollowStatus.running;
				
				// The current materials are saved before the swap. The hollow materials take the
				// truck's own textures, so the paint job stays while the look changes.
				matTempBody = goTruckBody.GetComponent<Renderer>().material;				
				matTempTyre = goWheelFL.GetComponent<Renderer>().material;

				matHollowbody.mainTexture = goTruckBody.GetComponent<Renderer>().material.mainTexture; 
				matHollowtyre.mainTexture = goWheelFL.GetComponent<Renderer>().material.mainTexture;
				goTruckBody.GetComponent<Renderer>().material = matHollowbody;
				// All four wheels share the FL tyre material's texture and the one restore
				// material saved from FL.
				goWheelFL.GetComponent<Renderer>().material = goWheelRR.GetComponent<Renderer>().material = goWheelRL.GetComponent<Renderer>().material = goWheelFR.GetComponent<Renderer>().material = matHollowtyre;

				break;
				
				// A jumbo pickup does not set jumbostatus. It spawns its effect above the truck
				// and adds one life on the UI.
				case "power_jumbo":				
				arrSounds[(int)sounds.jumbocollect].Play();				
				Instantiate(Resources.Load("prefabs/Effects/power/jumbo"),new Vector3(transform.position.x,transform.position.y +5,transform.position.z),Quaternion.identity);
				objGamePlayUI.SendMessage("LifebarPlus",1);				
				break;
			}
		}
		else if(tagName == "tagAmmos")
		{
			arrSounds[(int)sounds.ammocollect].Play();
			collision.gameObject.SetActiveRecursively(false);
			switch(colissionName)
			{
				// Machine-gun type ammo refills listOfWeapons[0], the right-hand counter.
				// Grenades, missiles and rockets all refill listOfWeapons[1] and the left counter,
				// 10 rounds each.
				case "ammo_bullet_MG(Clone)":
				case "ammo_bullet_TG(Clone)":
				case "ammo_bullet_SG(Clone)":
				listOfWeapons[0].SendMessage("AddBullets",10);
				objGamePlayUI.SendMessage("BulletCounterRight");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;

				case "ammo_grenade(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",10);
				objGamePlayUI.SendMessage("BulletCounterLeft");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;

				case "ammo_missile(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",10);
				objGamePlayUI.SendMessage("BulletCounterLeft");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;

				case "ammo_rocket(Clone)":
				listOfWeapons[1].SendMessage("AddBullets",10);
				objGamePlayUI.SendMessage("BulletCounterLeft");
				Instantiate(Resources.Load("prefabs/Effects/power/cylinder15"),new Vector3(transform.position.x,transform.position.y,transform.position.z),Quaternion.identity);
				break;
			}
		}	
	}
	
	#endregion
	
	#region Public handlers
	#endregion
	#endregion
}
