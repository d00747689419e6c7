/*
 * Switches the scenery each time the player truck passes through a bridge-start trigger, cycling
 * through grass, snow and dry ground. Start caches the four ground objects and the Level1 road
 * sections of the three tracks. OnTriggerEnter reads the current ground material to pick the next
 * stage, hides the current road level, swaps the ground material and activates the matching road
 * level. OnTriggerExit turns the trigger off and clears the shared statucChangeEnv flag.
 */
using UnityEngine;

public class ChangeRoadEnv:MonoBehaviour {
	
	public Material matSkyLevel1;
	public Material matSkyLevel2;
	public Material matSkyLevel3;
	public Material matSkyLevel4;
	public Material matGroundJungle;
	public Material matGroundSnow;
	public Material matGroundDry;
	
	GameObject goRoad;
	GameObject goRoad1;
	GameObject goRoad2;
	GameObject goRoad3;
	GameObject goGround;
	GameObject goGround1;
	GameObject goGround2;
	GameObject goGround3;

	/// <summary>
	/// Holds the words of the current ground material name; only the first word is used to tell
	/// which stage is showing.
	/// </summary>
	string[] strGround;
	Color fogColor;
    Color effectColor;
    Color effectSpecColor;
    Color effectEmissionColor;
	/// <summary>
	/// This is static, so all instances share it. It is set to 0 when the truck leaves a
	/// bridge-start trigger, and back to 1 by createtrack when the run passes the change distance.
	/// </summary>
	public static int statucChangeEnv=1;
	GameObject goTestRoad;
    public GameObject rain;
    public GameObject snow;
    // Use this for initialization
    
    void Start() {
        goGround = GameObject.Find("ground");
        goGround1 = GameObject.Find("ground1");
        goGround2 = GameObject.Find("ground2");
        goGround3 = GameObject.Find("ground3");
        setLevel();
        // The trigger starts switched off. OnTriggerEnter only fires after createtrack enables the
        // collider again at the change distance.
        transform.GetComponent<Collider>().enabled = false;
    }
    
   // Update is called once per frame
	void  Update (){
	}

	void  OnTriggerEnter (Collider collision){
        Transform temp = collision.gameObject.transform;
        if (temp.name == "playertruck" && gameObject.tag=="tagBridgeStart")
        {
            // Taking the first space-separated word makes an instanced name such as "grassground
            // (Instance)" compare as "grassground".
            strGround=goGround.GetComponent<Renderer>().material.name.Split(new char[]{' '});
            // Each current level is deactivated together with all its children, and then only its
            // root is switched back on, so its contents stay hidden while the root itself remains
            // active.
            goRoad.SetActiveRecursively(false);
			goRoad1.SetActiveRecursively(false);
			goRoad2.SetActiveRecursively(false);
			goRoad.active=true;
			goRoad1.active=true;
			goRoad2.active=true;

			GameObject.Find("playertruck/body/FX_Water").GetComponent<ParticleEmitter>().emit=true;
			// The cycle goes from grassground to snow, from snowground to dry, and from dryground
			// back to jungle. A name that matches none of these leaves the ground unchanged and
			// the old level's contents hidden.
			switch (strGround[0])
			{
				case "grassground":
                    
                    rain.GetComponent<ParticleEmitter>().emit = false;
                    // For the snow stage, rain is switched off and snow is switched on.
                    snow.GetComponent<ParticleEmitter>().emit = true;

				    //ground materials
					goGround.GetComponent<Renderer>().material=matGroundSnow;
					goGround3.GetComponent<Renderer>().material=matGroundSnow;
					goGround2.GetComponent<Renderer>().material=matGroundSnow;
					goGround1.GetComponent<Renderer>().material=matGroundSnow;
					

				    //actives the road to level 2 of jungle
					goRoad=GameObject.Find("track_jungle/Level2");
					// The road fields now point at this level, so the next crossing hides it
					// before moving on.
					goRoad1=GameObject.Find("track_jungle1/Level2");
					goRoad2=GameObject.Find("track_jungle2/Level2");
					goRoad.SetActiveRecursively(true);
					goRoad1.SetActiveRecursively(true);
					goRoad2.SetActiveRecursively(true);
					break;
				case "snowground":

                    // Only the snow emitter is changed in this case.
                    snow.GetComponent<ParticleEmitter>().emit = false;

					goGround.GetComponent<Renderer>().material=matGroundDry;
					goGround3.GetComponent<Renderer>().material=matGroundDry;
					goGround2.GetComponent<Renderer>().material=matGroundDry;
					goGround1.GetComponent<Renderer>().material=matGroundDry;
					
					goRoad=GameObject.Find("track_jungle/Level3");
					goRoad1=GameObject.Find("track_jungle1/Level3");
					goRoad2=GameObject.Find("track_jungle2/Level3");
					goRoad.SetActiveRecursively(true);
					goRoad1.SetActiveRecursively(true);
					goRoad2.SetActiveRecursively(true);
					break;
				case "dryground":

                    // Returning to the jungle turns rain back on, and the snow emitter is left as
                    // the snow case set it.
                    rain.GetComponent<ParticleEmitter>().emit = true;

					goGround.GetComponent<Renderer>().material=matGroundJungle;
					goGround3.GetComponent<Renderer>().material=matGroundJungle;
					goGround2.GetComponent<Renderer>().material=matGroundJungle;
					goGround1.GetComponent<Renderer>().material=matGroundJungle;
					
					goRoad=GameObject.Find("track_jungle/Level1");
					goRoad1=GameObject.Find("track_jungle1/Level1");
					goRoad2=GameObject.Find("track_jungle2/Level1");
					goRoad.SetActiveRecursively(true);
					goRoad1.SetActiveRecursively(true);
					goRoad2.SetActiveRecursively(true);
					break;
			}
				
		}
		
   }
	
	void  OnTriggerExit (Collider collision){

        if (collision.gameObject.name == "playertruck" && gameObject.tag == "tagBridgeStart")
        {
            strGround=goGround.GetComponent<Renderer>().material.name.Split(new char[]{' '});
        
			statucChangeEnv=0;
			
            // Disabling the collider right after the exit means each crossing changes the scenery
            // only once.
            gameObject.GetComponent<Collider>().enabled=false;
		}
	}
	// The road starts on Level1 of the three tracks, on the grass ground.
	void  setLevel (){
		goRoad=GameObject.Find("track_jungle/Level1");
		goRoad1=GameObject.Find("track_jungle1/Level1");
		goRoad2=GameObject.Find("track_jungle2/Level1");
	}
	
}
