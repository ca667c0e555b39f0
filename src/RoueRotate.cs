/*
 * Spins wheels each frame by the global "timeForce" pref plus a fixed step chosen by object name.
 * For "Egalisateur", a coroutine switches the extra step between -1 and 3 every 2 seconds. Steps
 * are degrees per frame and are not scaled by frame time.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using LionKit;

public class RoueRotate : MonoBehaviour
{
    float timeForce;
    float rot=-1;
    void Start()
    {
        if (gameObject.name=="Egalisateur")
        {
        StartCoroutine(RandomRotate());
        }
    }

    void Update()
    {
                timeForce = PlayerPrefs.GetFloat("timeForce");
    
        transform.Rotate(0,0,-timeForce);


        if (gameObject.name=="Egalisateur")
        {
        transform.Rotate(0,0,rot);
        }
        else if (gameObject.name=="RoueG")
        {
        transform.Rotate(0,0,-100);
        }        
        
        else if (gameObject.name=="RoueD")
        {
        transform.Rotate(0,0,100);
        }
    }

      IEnumerator RandomRotate()
    {
        rot =-1;
        yield return new WaitForSeconds(2f);
        rot =3;
        yield return new WaitForSeconds(2f);
        // Restarting from the end keeps one pending coroutine at a time, giving a 4-second cycle.
        StartCoroutine(RandomRotate());
    }
}
