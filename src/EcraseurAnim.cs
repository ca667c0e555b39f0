using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pauses the crusher Animator between strokes and resumes it at the per-stage speed saved in
/// PlayerPrefs.
/// </summary>
public class EcraseurAnim : MonoBehaviour
{
    private float timeScratch;
    private float timeReload;
    private float timeSpeed;
    private float speed;
    
    public GameObject Chrono1;
    public GameObject Chrono2;
    
    public GameObject Ecras1;
    public GameObject Ecras2;

    public int stage;

    // Start is called before the first frame update

    private void Start()
    {
        timeReload = PlayerPrefs.GetFloat("timeReload" + stage);
        timeScratch = PlayerPrefs.GetFloat("timeScratch" + stage);
        timeSpeed = PlayerPrefs.GetFloat("timeSpeed" + stage);

        // A missing or zero speed would freeze the Animator, so the defaults are seeded here.
        // Stage 0 falls back to the unsuffixed "timeSpeed" key, any stage still without one to 1.
        if(timeSpeed <= 0)
        {
            // Stage 0's key takes the unsuffixed one whichever stage runs first.
            if(PlayerPrefs.GetFloat("timeSpeed" + 0) <= 0)
            {
                timeSpeed = PlayerPrefs.GetFloat("timeSpeed");
                PlayerPrefs.SetFloat("timeSpeed" + 0, PlayerPrefs.GetFloat("timeSpeed"));
            }
            if(PlayerPrefs.GetFloat("timeSpeed" + stage) <= 0)
            {
                timeSpeed = 1;
                PlayerPrefs.SetFloat("timeSpeed" + stage, timeSpeed);
            }
        }

        GetComponent<Animator>().speed = timeSpeed;
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator WaitSraching()
    {
        timeScratch = PlayerPrefs.GetFloat("timeScratch" + stage);
        timeSpeed = PlayerPrefs.GetFloat("timeSpeed" + stage);

        Chrono1.SetActive(true);
        // Speed 0 freezes the animation on its current frame during the wait.
        GetComponent<Animator>().speed = 0;

        yield return new WaitForSeconds(timeScratch);

        GetComponent<Animator>().Play("EcraseurUI2");
        GetComponent<Animator>().speed = timeSpeed;
        Chrono1.SetActive(false);
        // Start is called again to reload the saved timings and reapply the speed, including any
        // seeding.
        Start();
    }

    IEnumerator WaitforSrach()
    {
        timeReload = PlayerPrefs.GetFloat("timeReload" + stage);
        timeSpeed = PlayerPrefs.GetFloat("timeSpeed" + stage);

        Chrono2.SetActive(true);
        GetComponent<Animator>().speed = 0;

        yield return new WaitForSeconds(timeReload);

        GetComponent<Animator>().speed = timeSpeed;
        Chrono2.SetActive(false);

        Start();

        // Only when "Loop" is 1 does the cycle restart; otherwise the Animator resumes the current
        // clip.
        if (PlayerPrefs.GetInt("Loop") == 1)
        {
            GetComponent<Animator>().Play("EcraseurUI");
        }
    }
}
