using UnityEngine;

public class startachopper : MonoBehaviour {
	public	GameObject msgObject;
	
	// Use this for initialization
	void  Start (){
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void  OnTriggerEnter ( Collider collision   ){
		if (collision.gameObject.name=="playertruck") {
			// No chopper attack starts while the storm status is running.
			if(carscript.stromstatus == carscript.StromStatus.running)
				return;
			// Skipped quietly when no message target is assigned.
			if(msgObject)
				msgObject.SendMessage("StartChopper");
		}
	}
}
