using UnityEngine;

public class zoominzoomout : MonoBehaviour {
	public  int MaxScaleX;
	public int MaxScaleY;
	public float speed;

	GameObject gothis;

	// Use this for initialization
	void  Start (){
		gothis = gameObject;

	}
	
	// Update is called once per frame
	void Update () {
	// Runs every frame, so a new looping scale tween is requested on each Update rather than once.
	iTween.ScaleTo(gothis, iTween.Hash("x", MaxScaleX, "y", MaxScaleY, "time", speed, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
	 
	}
}
