/*
 * When the static pubReload flag is raised, this clears it after 3 seconds; active stops a second
 * coroutine from starting in the meantime.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

using System.Collections;

using System.Collections.Generic;

public class UnityAdsScript : MonoBehaviour
{

    /// <summary>
    /// Public and static, so other scripts can set it.
    /// </summary>
    public static bool pubReload = false;
    bool active;
    void Start()
    {

    }

    void Update()
    {
        if (pubReload && !active)
        {
            StartCoroutine(Wait3s());
            active=true;
        }
    }

    

    IEnumerator Wait3s()
    {
        yield return new WaitForSeconds(3);
        pubReload = false;
        active=false;
    }


}
