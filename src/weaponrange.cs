using UnityEngine;

public class weaponrange : MonoBehaviour {
	public	GameObject msgObject;
	
	// Use this for initialization
	void  Start (){
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void  OnTriggerEnter ( Collider collision   ){
		if (collision.gameObject.name=="playertruck") {
			// The target must carry a MachineGun component when assigned.
			if(msgObject)
				msgObject.GetComponent<MachineGun>().StartFiring();
		}
	}
	
	
}
