using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes its object after a delay: 25 seconds for "Crack"-tagged objects, 3.5 seconds for any
/// other.
/// </summary>
public class DestroyParticules : MonoBehaviour
{
    private float time;
    // Start is called before the first frame update
    void Start()
    {

        if(this.gameObject.tag == "Crack")
        {
            time = 25f;
        }
        else
        {
            time = 3.5f;
        }
        StartCoroutine(DestroyIt());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator DestroyIt()
    {
        yield return new WaitForSeconds(time);
        Destroy(gameObject);
    }
}
