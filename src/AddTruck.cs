using UnityEngine;

public class AddTruck:MonoBehaviour {
	private GameObject playerTruck;
	private string carname;
	int TruckNo;
	string truckName;
	
	//pick the truck prefab and create it in function Awake using the Instantiate function
	void  Awake (){
		TruckNo=(int)TruckSelection.selectedTruck;
		// The path comes from the selected number, e.g. 3 gives
		// "prefabs/playertrucks/3_playertruck". The prefab must sit under a Resources folder.
		truckName="prefabs/playertrucks/"+TruckNo+"_playertruck";
		print(truckName);
		playerTruck=Instantiate(Resources.Load(truckName), new Vector3(0,0.55f,-15), Quaternion.Euler(0,0,0)) as GameObject;
		// Other scripts find the truck by this exact name.
		playerTruck.name="playertruck";
		//make the camera look at the player tuck
		GameObject.Find("startingscenario_cam").GetComponent<ObjectLookAt>().target=playerTruck.transform;
	}
	
	
	void  Start (){
		
	}
	
}
