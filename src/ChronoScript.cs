using UnityEngine;
using UnityEngine.UI;

/**
 * \file              ChronoScript.cs
 * \date              2019/03/04 17:31:10
 * \brief             handle different timer
 */
public class ChronoScript : MonoBehaviour {

    //! normal time used to took a crystal
    private float timeScratch;

    //! normal time used to reload another crystal
    private float timeReload;

    //! stage on which the script work
    public int stage;

    /**
     * \brief           initialize fill amount
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
        GetComponent<Image>().fillAmount = 1;
        timeScratch = PlayerPrefs.GetFloat("timeScratch" + stage);
        timeReload = PlayerPrefs.GetFloat("timeReload" + stage);
    }

    /**
     * \brief           handle all timer
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
        // Only these two tags run a timer; objects with any other tag keep their fill.
        if (gameObject.tag == "WaitScratch")
        {
            timeScratch = PlayerPrefs.GetFloat("timeScratch" + stage);
            // Example: a timeScratch of 4 empties the fill in 4 seconds; rereading each frame lets
            // a changed time apply mid-cycle.
            GetComponent<Image>().fillAmount -= Time.deltaTime / timeScratch;
            if (GetComponent<Image>().fillAmount <= 0)
            {
                // Refills to 1 and rereads both times. A saved time of 0 makes the step infinite,
                // so the fill clamps to 0 and refills every frame.
                Start();
            }
        } else if (gameObject.tag == "WaitToScratch"){
            timeReload = PlayerPrefs.GetFloat("timeReload" + stage);
            GetComponent<Image>().fillAmount -= Time.deltaTime / timeReload;
            if (GetComponent<Image>().fillAmount <= 0)
            {
                Start();
            }
        }
    }
}
