/*
 * Each frame, moves this object along its local x by 0.01 times a per-stage speed read from
 * PlayerPrefs, jumping back to x = -0.78 once it reaches 2.43.
 */
using UnityEngine;

public class MoveConvoyeur : MonoBehaviour {

    float timeForce;
    public int stage;

	// Use this for initialization
	void Start () {
     
    }
	
	// Update is called once per frame
	void Update () {

        timeForce = PlayerPrefs.GetFloat("timeForce" + stage);

        if (this.transform.position.x >= 2.43f)
        {
            this.transform.position = new Vector3(-0.78f, this.transform.position.y, this.transform.position.z);
        }



        else
        {
            this.transform.Translate(0.01f*timeForce,0,0);
        }
        
    }





}
