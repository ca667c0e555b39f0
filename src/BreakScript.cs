using UnityEngine;
using UnityEngine.UI;

/**
 * \file              BreakScript.cs
 * \date              2019/03/04 17:31:10
 * \brief             handle all diferent stage and tuto of the game
 */
public class BreakScript : MonoBehaviour {

    //! tuto in game
    public GameObject[] Tuto;

    //! place in the tuto
    private int tutoStep;

    //! stage went to use this script
    public int stage;

    /**
     * \brief           animate if the stage is bought
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    private void Awake()
    {
        // Only stage 1 keeps its animator off while the stage is unbought.
        if (PlayerPrefs.GetInt("stage" + stage) == 0 && stage == 1)
        {
         GetComponent<Animator>().enabled = false;
        }
    }

    /**
     * \brief           activate tuto if needed
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
        // Tuto 0 shows the overlay and first step; 1 to 3 keep only the overlay; above 3 hides it.
        // Tuto needs at least five entries for TutoA.
        if (PlayerPrefs.GetInt("Tuto") == 0)
        {
            Tuto[0].SetActive(true);
            Tuto[1].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Tuto") <= 3)
        {
            Tuto[0].SetActive(true);
        }
        else
        {
            Tuto[0].SetActive(false);
        }
    }

    /**
     * \brief           Method to decide to break or not
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
        // Space allows testing without a touch screen.
        if (Input.touchCount > 0 || Input.GetKey(KeyCode.Space))
        {
            // Writing 1 here also stops TutoA, which advances only while Tuto is 0.
            if(PlayerPrefs.GetInt("Tuto") == 0)
            {
                PlayerPrefs.SetInt("Tuto", 1);
                Tuto[1].SetActive(false);
            }
            // No replay while either crush state runs on layer 0, so a held touch does not restart
            // the animation every frame.
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI") || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI2") )
            {
                   Debug.Log("isPlaying please wait !");
            }
            else
            {
                Debug.Log("NotPlaying");
                GetComponent<Animator>().Play("EcraseurUI");
            }
        }
    }

    /**
     * \brief           handle tuto
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void TutoA()
    {
        if (PlayerPrefs.GetInt("Tuto") == 0)
        {
            // tutoStep is not saved, so reloading the scene restarts the steps from the first.
            tutoStep++;
            if (tutoStep == 1)
            {
                Tuto[1].SetActive(false);
                Tuto[2].SetActive(true);
            }
            else if (tutoStep == 2)
            {
                Tuto[2].SetActive(false);
                Tuto[3].SetActive(true);
            }
            else if (tutoStep == 3)
            {
                Tuto[3].SetActive(false);
                Tuto[4].SetActive(true);
            }
            else if (tutoStep == 4)
            {
                Tuto[4].SetActive(false);
                Tuto[0].SetActive(false);
                PlayerPrefs.SetInt("Tuto", 1);
            }
        }
    }
}
