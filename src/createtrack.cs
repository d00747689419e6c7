/*
 * Spawns the endless road's content ahead of the camera and recycles road patches. Start builds
 * object pools from the children of named scene containers, picks ammo pickups by the selected
 * truck, and schedules timed spawners with InvokeRepeating. The obstacle timer alternates pooled
 * obstacles with enemies. Update stops the timers at game over, moves each road patch that has
 * fallen 300 units behind the camera to the far end of the track, and re-arms the bridge trigger
 * at each change distance. ChangeDifficulty rotates the obstacle interval and places the next
 * difficulty marker.
 */
using System;
using UnityEngine;

public class createtrack : MonoBehaviour {
	
	enum  Difficulty {
		low = 0,
		mid = 1,
		high = 2,
		}
	
	/// <summary>
	/// Negative z at which the next recycled road patch is placed. Update adds 520 per patch moved,
	/// so the values run 2080, 2600, 3120 and so on.
	/// </summary>
	private int Addroad = 2080;
	private int AddEnvObjectDist = 100;
	/// <summary>
	/// Distances ahead of the camera, along negative z, at which obstacles and enemies, cash, power
	/// items and ammo spawn.
	/// </summary>
	private int AddObstaclesDist = 800;
	private int AddPointsCollectDist = 510;
	private int AddPowerCollectDist = 710;
	private int AddWeaponsCollectDist = 1500; 
	
	System.Random rnd = new System.Random();
	private int noOfRoadPatch = 3;
	/// <summary>
	/// Prefab names under prefabs/power, set in Start from the selected truck. Index 0 is the
	/// primary weapon's ammo and index 1 the secondary's.
	/// </summary>
	private string[] weaponsCollectibles;
	public GameObject[] trackPatch;
	/// <summary>
	/// Obstacles spawned since the last enemy. AddObstacles resets it after reaching 2.
	/// </summary>
	private int countObstacles = 0;
	private int addTrafficVehicleInterval = 0;
	private int trafficVehicleLoopMin = 0;
	private int trafficVehicleLoopMax = 0;
	private int addCollectibleInterval = 0;
	private int nextCar = 0;
	private int countTrafficCars = 0;	
	private int distBetCarMin = 6; // minimum distance from last car must be greater
	private int distBetCarMax = 30; // maximum distance from last car must be greater
	/// <summary>
	/// An ammo pickup for a weapon spawns only while that weapon's bulletsLeft is below these
	/// counts: 30 for primary, 10 for secondary.
	/// </summary>
	private int addAmmoCollectiblePrimaryAfter = 30;
	private int addAmmoCollectibleSecondaryAfter = 10;
	private int changeDist = 5000;
	/// <summary>
	/// Next runDistance threshold for re-arming the bridge trigger. It advances by changeDist,
	/// giving 5000, then 10000, then 15000.
	/// </summary>
	private int cntDist = 5000;
	
	/// <summary>
	/// Set to 6.5 in Start. Pickups spawn at a random x between -6.5 and 6.5.
	/// </summary>
	private float roadBoundary = 0f;
	private float trackYPos = 0f;
	public static int cntRaodPatch = 0;
	public static int cntEnvObjects = 0;
	public static int totalTrafficVehicles = 0;
	public static string planePosition = null;
	/// <summary>
	/// Distance ahead of the camera at which each difficulty marker is placed. All three are 800.
	/// </summary>
	private int lowDiffDist = 800;
	private int midDiffDist = 800;
	private int highDiffDist = 800;
	private string strData = string.Empty;
	private bool changeEnvFlag = false;	
	
	
	private GameObject Weapon_Primary, Weapon_Secondary;
	
	
	protected GameObjectPool cashPool;
	protected GameObjectPool enemiesPool;
	protected GameObjectPool obstPool;
	protected GameObjectPool powerItemsPool;
	protected GameObjectPool powerLifePool;
	public GameObjectPool bulletPool;
	public GameObjectPool smallExpPool;
	public GameObjectPool shellPool;
	public GameObjectPool grenadesPool;
	public GameObjectPool missilesPool;
	public GameObjectPool rocketsPool;

	private GameObject[] arrCashItems;
	private GameObject[] arrPowerItems;
	public GameObject[] arrEnemies = null;
	public GameObject[] arrObstacles = null;
	public GameObject[] arrEnemiesLevel2 = null;
	public GameObject[] arrObstaclesLevel2 = null;
	public GameObject[] arrEnemiesLevel3 = null;
	public GameObject[] arrObstaclesLevel3 = null;
	public GameObject[] arrEnemiesLevel4 = null;
	private GameObject[] arrBullets = null;
	private GameObject[] arrGrenades = null;
	private GameObject[] arrMissiles = null;
	private GameObject[] arrRockets = null;
	private GameObject[] arrSmallExp = null;
	private GameObject[] arrShell = null;
	private GameObject[] arrPowerLife;
	
	private Difficulty currDifficulty;
	private int trackCount = 0;
	
	/// <summary>
	/// When true, AddObstacles spawns nothing. Awake clears it because the static value would
	/// otherwise carry over from an earlier instance.
	/// </summary>
	public static bool blnStopEnemy = false;
	
	
	/*
	 * Return first layer childs
	 */
	private GameObject[] getChilds (GameObject objMain) {
		// Takes direct children only. If GameObject.Find returned null because a container is
		// missing, this line throws.
		GameObject[] arrObjects = new GameObject[objMain.transform.childCount];
		for(int cnt = 0; cnt < objMain.transform.childCount; cnt++) {
			arrObjects[cnt] = objMain.transform.GetChild(cnt).gameObject;
		}
		return arrObjects;
	}

    private void Awake()
    {
        blnStopEnemy = false;
    }
	
	/*
	 * START
	 */
	private GameObject goPower;
	void Start () {
		// Each container's children become the contents of a pool, so every named container must
		// exist in the scene.
		arrCashItems 	= getChilds(GameObject.Find("_cashCollectibles"));
	    arrPowerItems 	= getChilds(GameObject.Find("_powerItems"));
		arrBullets 		= getChilds(GameObject.Find("_bullets"));
		arrGrenades 	= getChilds(GameObject.Find("_grenades"));
		arrRockets 		= getChilds(GameObject.Find("_rockets"));
		arrMissiles 	= getChilds(GameObject.Find("_missiles"));
		arrSmallExp 	= getChilds(GameObject.Find("_explosions"));
		arrShell 		= getChilds(GameObject.Find("_bulletShell"));	
	    arrPowerLife    = getChilds(GameObject.Find("_powerLife"));
		
		cashPool = new GameObjectPool(arrCashItems,true);
		bulletPool = new GameObjectPool(arrBullets,true);
		powerItemsPool = new GameObjectPool(arrPowerItems,true);
		smallExpPool = new GameObjectPool(arrSmallExp,true);
		shellPool = new GameObjectPool(arrShell,true);
		grenadesPool = new GameObjectPool(arrGrenades,true);
		rocketsPool = new GameObjectPool(arrRockets,true);
		missilesPool = new GameObjectPool(arrMissiles,true);	
		// Enemies come from the level 4 enemy array and obstacles from the level 3 obstacle array,
		// both assigned in the inspector.
		enemiesPool = new GameObjectPool(arrEnemiesLevel4,true);
		obstPool = new GameObjectPool(arrObstaclesLevel3,true);
		powerLifePool = new GameObjectPool(arrPowerLife, true);
		
		currDifficulty = Difficulty.low;
		// The first marker, as ChangeDifficulty places the later ones; Camera.main is still off here.
		Instantiate (Resources.Load ("prefabs/obstacles/middiff"), new Vector3 (0, 0, GameObject.Find("Main Camera").transform.position.z - lowDiffDist), Quaternion.identity);
		Weapon_Primary = GameObject.Find("playertruck/Weapon_Primary");
		Weapon_Secondary = GameObject.Find("playertruck/Weapon_Secondary");
		cntRaodPatch = 0;
		cntEnvObjects = 0;		
		totalTrafficVehicles = 0;
		// Truck 0 gets only primary ammo. Trucks 1 and 2 add missile or rocket ammo as the
		// secondary. Any other value leaves weaponsCollectibles null.
		switch ((int)TruckSelection.selectedTruck)
		{
			case 0:		
				weaponsCollectibles = new string[1]{"ammo_bullet_SG"};
				break;
			case 1:
				weaponsCollectibles = new string[2]{"ammo_bullet_SG","ammo_missile"};
				break;
			case 2:
				weaponsCollectibles = new string[2]{"ammo_bullet_SG","ammo_rocket"};
				break;
		}
		
		roadBoundary = 6.5f;	
		// Each timer first fires after a delay equal to its period. For example, cash spawns every
		// 2 seconds from 2 seconds on, and obstacles every 5 seconds until setDifficulty replaces
		// that timer.
		InvokeRepeating ("AddObstacles", 5,5);
		InvokeRepeating ("AddPowerCollectibles", 20,20);
		InvokeRepeating ("AddPointsCollectibles", 2, 2);
		InvokeRepeating ("AddWeaponsCollectiblePrimary", 17, 17);
		InvokeRepeating ("AddWeaponsCollectibleSecondary", 25, 25);
		
	}

	/*
	 * Change dfficulty
	 */
	private void ChangeDifficulty(string difficulty) {
		// Advances difficulty in a cycle. "low" switches to high and places the lowdiff marker,
		// "high" switches to mid and places highdiff, and "mid" switches to low and places
		// middiff. Each marker is placed 800 units ahead of the camera.
		switch(difficulty){
		case "low":
			setDifficulty("high");
			Instantiate (Resources.Load ("prefabs/obstacles/lowdiff"), new Vector3 (0, 0, Camera.main.transform.position.z - highDiffDist), Quaternion.identity);
			break;
		case "mid":
			setDifficulty("low");
			Instantiate (Resources.Load ("prefabs/obstacles/middiff"), new Vector3 (0, 0, Camera.main.transform.position.z - lowDiffDist), Quaternion.identity);
			break;
		case "high":
			setDifficulty("mid");
			Instantiate (Resources.Load ("prefabs/obstacles/highdiff"), new Vector3 (0, 0, Camera.main.transform.position.z - midDiffDist), Quaternion.identity);
			break;
		}
	}
	
	/*
	 * Set dfficulty
	 */
	private void setDifficulty(string difficulty) {
		// Restarts the obstacle timer immediately with 5, 3.5 or 2.5 seconds between spawns.
		// CancelInvoke runs first so that only one obstacle timer exists. An unknown string
		// changes nothing.
		switch(difficulty){
		case "low":
			Debug.Log("low difficulty start");
			CancelInvoke("AddObstacles");
			InvokeRepeating ("AddObstacles",0,5);		
			break;
		case "mid":
            Debug.Log("mid difficulty start");
			CancelInvoke("AddObstacles");
			InvokeRepeating ("AddObstacles",0,3.5f);
			break;
		case "high":
            Debug.Log("high difficulty start");
			CancelInvoke("AddObstacles");			
			InvokeRepeating ("AddObstacles",0,2.5f);
			break;		
		}
	}
	
	/*
	 * UPDATE
	 */	
	void Update () {
		// Cancels the obstacle, power and cash timers. The primary and secondary ammo spawners
		// stop by their own isGameOver check.
		if(carscript.isGameOver == true) {	
			CancelInvoke("AddObstacles");
			CancelInvoke("AddPowerCollectibles");
			CancelInvoke("AddPointsCollectibles");
			CancelInvoke("AddWeaponsCollectibles");
			return;	
		}
		// if is is start game scenario, do not add anything
		if (carscript.isStartingScenario == true) return;

		//Code to get new PatchArraySize
		if (trackCount < trackPatch.Length) {
			strData = "change dist: " + cntDist + "\n RunDist: " + carscript.runDistance + "\n cntChagneEnv: " + ChangeRoadEnv.statucChangeEnv;
			
			// Past each change distance the bridge start's trigger is switched on again, so the
			// next bridge changes the environment once more.
			if (carscript.runDistance > cntDist && changeEnvFlag == false) {
				cntDist += changeDist;
				ChangeRoadEnv.statucChangeEnv = 1;
				// FindWithTag returns null when no object carries this tag, and the line then
				// throws.
				GameObject.FindWithTag("tagBridgeStart").GetComponent<Collider>().enabled = true;
			}		
			// A patch counts as passed once its z is at least 300 behind the camera. It is then
			// moved to z = -Addroad: the first to -2080, the next to -2600, so patches leapfrog
			// forward in 520-unit steps.
			if (trackPatch[trackCount].transform.position.z >= Camera.main.transform.position.z + 300) {
				trackPatch [trackCount].transform.position = new Vector3 (0, trackYPos,  -Addroad);
				trackCount++;
				Addroad += 520;
				noOfRoadPatch++;				
			}
		} else {
			trackCount = 0;
		}
	}
	
	void OnGUI1() {
		GUI.Box(new Rect(0,0,150,100), "" + strData);
	}
	
	/*
	 * Add enemy car with obstacle
	 */		
	private void AddEnemy() {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;
		// Reached only from AddObstacles, on every third tick of its timer.
		enemiesPool.SpawnRandom(new Vector3 (0, 0, Camera.main.transform.position.z - AddObstaclesDist), Quaternion.identity);
	}
	
	/*
	 * Add power life
	 */
	private void AddPowerCollectibles() {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;
		// Spawns an extra life only while the player has 1 to 4 lives.
		if((carscript.cntPlayerLife < 5) && (carscript.cntPlayerLife >= 1)) {
			powerLifePool.Spawn(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0,Camera.main.transform.position.z - AddPowerCollectDist),Quaternion.identity, false);
		}
		// Power items are held back while the storm or hollow power is running.
		if(carscript.stromstatus != carscript.StromStatus.running && carscript.hollowstatus != carscript.HollowStatus.running) {
			goPower = powerItemsPool.SpawnRandom(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary), 0,Camera.main.transform.position.z - AddPowerCollectDist),Quaternion.identity);
		}
	}
	
	/*
	 * Add bullet collectible for primary weapon
	 */
	private void AddWeaponsCollectiblePrimary() {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;
		// Weapon_Primary must exist with a MachineGun, or this line throws.
		if(Weapon_Primary.GetComponent<MachineGun>().bulletsLeft < addAmmoCollectiblePrimaryAfter) {
			Instantiate(Resources.Load("prefabs/power/" + weaponsCollectibles[0]), new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary),0 ,Camera.main.transform.position.z - AddWeaponsCollectDist), Quaternion.identity);
		}
	}
	
	/*
	 * Add bullet collectible for secondary weapon
	 */	
	private void AddWeaponsCollectibleSecondary() {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;
		// The null check covers trucks with no secondary weapon. Index 1 needs the two-entry array
		// that trucks 1 and 2 get.
		if(Weapon_Secondary && Weapon_Secondary.GetComponent<MachineGun>().bulletsLeft < addAmmoCollectibleSecondaryAfter) {
			Instantiate(Resources.Load("prefabs/power/" + weaponsCollectibles[1]), new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary),0 ,Camera.main.transform.position.z - AddWeaponsCollectDist), Quaternion.identity);	
		}
	}

	/*
	 * Add bullet collectibles
	 */
	private void AddWeaponsCollectibles() {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;		
		// The int overload of Random.Range excludes its maximum, so any entry can be picked. With
		// one entry, index 0 is always chosen.
		Instantiate (Resources.Load ("prefabs/power/" + weaponsCollectibles[UnityEngine.Random.Range(0, weaponsCollectibles.Length)]), new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary),0 ,Camera.main.transform.position.z - AddWeaponsCollectDist), Quaternion.identity);	
		
	}
	
	/*
	 * Add points collectibles
	 */
	private void AddPointsCollectibles() {
		if(carscript.blnPause == true || carscript.isGameOver == true) return;		
		if (carscript.isStartingScenario == true) return;
		cashPool.Spawn(new Vector3(UnityEngine.Random.Range(-roadBoundary, roadBoundary),0 ,Camera.main.transform.position.z - AddPointsCollectDist), Quaternion.identity,true);
	}

	/*
	 * Add obstacles
	 */
	private void AddObstacles() {
		if(carscript.blnPause == true || blnStopEnemy == true || carscript.isGameOver == true) return;
		// Spawns obstacle, obstacle, enemy, and repeats: a count of 0 or 1 spawns an obstacle and
		// increments, and a count of 2 spawns an enemy and resets to 0.
		if(countObstacles == 2){
			AddEnemy();
			countObstacles=0;
		} else {
			obstPool.SpawnRandom(new Vector3(0,0,Camera.main.transform.position.z - AddObstaclesDist),Quaternion.identity);
			countObstacles++;
		}
	}
}
