using UnityEngine;

public class stormeffect : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Forwards storm damage to the object named playertruck, which must exist in the scene.
	/// </summary>
	void DecreasePlayerLife(int damage){
		GameObject player = GameObject.Find ("playertruck");
		player.SendMessage("DecreasePlayerLife", damage);
	}


}
