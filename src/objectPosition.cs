/*
 * Each frame, snaps this object to the player truck's x and z. While the jumbo power runs, it sits
 * 8 above the truck. Otherwise cylinder15(Clone) takes the truck's height, stormeffect sits at
 * ground level 0, and anything else sits 5 above.
 */
using UnityEngine;

public class objectPosition : MonoBehaviour {
	
	private Transform trPlayerTruck;
	private Transform thisTransform;
	
	void Start () {
		trPlayerTruck = GameObject.Find("playertruck").transform;
		thisTransform = transform;
	}
	
	void Update () {
		if(carscript.jumbostatus == carscript.JumboStatus.running) {
			thisTransform.position = new Vector3(trPlayerTruck.position.x ,trPlayerTruck.position.y + 8, trPlayerTruck.position.z);	
		}else if(thisTransform.name == "cylinder15(Clone)"){
			thisTransform.position = new Vector3(trPlayerTruck.position.x , trPlayerTruck.position.y, trPlayerTruck.position.z);	
		}else if(thisTransform.name == "stormeffect"){
			thisTransform.position = new Vector3(trPlayerTruck.position.x , 0, trPlayerTruck.position.z);	
		}else{
			thisTransform.position = new Vector3(trPlayerTruck.position.x , trPlayerTruck.position.y + 5, trPlayerTruck.position.z);	
		}
	}
}
