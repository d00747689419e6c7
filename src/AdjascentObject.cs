/*
 * Lets a block be knocked loose by a nearby blast and then put back when it is disabled. OnEnable
 * records its position, rotation and colour. DetonateChild greys the block, unfreezes its
 * rigidbody, pushes it and starts it spinning. OnDisable calls ResetObject, which restores the
 * recorded state and freezes the body again, so a pooled block reappears intact. Awake has to find
 * the object named scriptObject before Start reads the explosion pool from its createtrack
 * component.
 */
using UnityEngine;

public class AdjascentObject : MonoBehaviour {

    Color effectColor;
    Color effectSpecColor;
    Color effectEmissionColor;
    Color actualColor;
    Color actualSpecColor;
    Color actualEmissionColor;
    public float ForceVolume=1000;			// how hard to push at first
    public GameObject explosion;		// manually add a car explosion on the prefab
    public Vector3 ForceDirection;			// the direction to kick from
    private Vector3 actualPosition;
    private Quaternion actualRotation;
    private GameObjectPool smallExpPool;
    private GameObject objCreateTrack;
    // Initialization
    void Awake() {
        objCreateTrack = GameObject.Find("scriptObject");
    }
    // Use this for initialization
    void Start () {
        smallExpPool=objCreateTrack.GetComponent<createtrack>().smallExpPool;
   	}

    // Update is called once per frame
    void Update () {
	}

    //save actual info
    void OnEnable() {
        actualPosition = transform.gameObject.transform.position;
        actualRotation = transform.gameObject.transform.rotation;
        actualColor = transform.gameObject.transform.GetComponent<Renderer>().material.GetColor("_Color");   
    }

    //reset renderer to original state after disable
    void OnDisable() {
       ResetObject();
    }



    //detonate reacheble object (called from SphericalExplode)
    void DetonateChild()
    {
        // The explosion field is only tested as a flag, because the effect itself comes from the
        // shared small explosion pool; if the field is unset, no blast effect appears.
        if (explosion)
        {
            smallExpPool.SpawnRandom(transform.position, transform.rotation);

        }
        effectColor = new Color(0.22f, 0.22f, 0.22f);
        transform.gameObject.transform.GetComponent<Renderer>().material.SetColor("_Color", effectColor); 
        // Every axis must be freed here, because ResetObject left the body frozen in position and
        // rotation and AddForce below could not move it otherwise.
        transform.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
        if (transform.gameObject.GetComponent<Animation>()) 
        {
            transform.gameObject.GetComponent<Animation>().enabled = false;
        }
  
        // With the default ForceVolume of 1000, a ForceDirection of (0,1,0) gives one AddForce
        // call of (0,1000,0) in the default force mode.
        transform.gameObject.GetComponent<Rigidbody>().AddForce(ForceDirection * ForceVolume);
        transform.gameObject.transform.GetComponent<RotateObject>().enabled = true;
        if (transform.gameObject.GetComponent<AudioSource>())
        {
            transform.gameObject.GetComponent<AudioSource>().Play();
        }
    }


    //restore original info
    void ResetObject()
    {
        transform.gameObject.transform.GetComponent<Renderer>().material.SetColor("_Color", actualColor);

        if (transform.gameObject.GetComponent<Animation>())
        {
            transform.gameObject.GetComponent<Animation>().enabled = true;
        }

        // Velocity is cleared so the block does not keep drifting away from the restored position
        // before the constraints are set again.
        transform.gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;

        transform.gameObject.transform.position = actualPosition;
        transform.gameObject.transform.rotation = actualRotation;
        transform.gameObject.transform.GetComponent<RotateObject>().enabled = false;
        transform.gameObject.GetComponent<Collider>().enabled = true;
        transform.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
    }
}
