using UnityEngine;
using UnityEngine.UI;

/**
 * \file              BuyNewStage.cs
 * \date              2019/03/04 17:31:10
 * \brief             Handle buy stage
 */
public class BuyNewStage : MonoBehaviour {

    //! level neede to buy the stage
    public int levelNeed;
    //! player level
    private int level;
    //! stage
    public int stage;
    //! price of the stage
    public float price;
    //! object of the confetti
    public GameObject Paillette;
    //! object to be able to buy the stage
    public GameObject Bouton;
    //! text to know the level needed
    public GameObject Text;

    /**
     * \brief           Stop production and machine rotation if the stage is bought or not
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
        // A bought stage hides the buy panel; otherwise production, both wheels and the conveyor
        // stay stopped until BuyStage.
        if (PlayerPrefs.GetInt("stage" + stage) == 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            Camera.main.GetComponent<GameController>().enabled = false;
            Camera.main.GetComponent<GameController>().StopAllCoroutines();
            // GameObject.Find only returns active objects, so these must be active when this runs.
            GameObject.Find("RoueG").GetComponent<RoueRotate>().enabled = false;
            GameObject.Find("RoueD").GetComponent<RoueRotate>().enabled = false;
            GameObject.Find("Convoyeur2").GetComponent<MoveConvoyeur>().enabled = false;
        }
    }

    /**
     * \brief           Get level and disactivated buy stage if not good level needed
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
        float coinsCounter = PlayerPrefs.GetFloat("coinsCounter");
        level = PlayerPrefs.GetInt("level");
        // The level gate comes first; coins only decide interactability once the level is reached.
        if (level >= levelNeed)
        {
            Bouton.SetActive(true);
            Text.SetActive(false);
            if (coinsCounter >= price)
            {
                Bouton.GetComponent<Button>().interactable = true;
            }
            else
            {
                Bouton.GetComponent<Button>().interactable = false;
            }
        }
        else
        {
            Bouton.SetActive(false);
            Text.SetActive(true);
            Bouton.GetComponent<Button>().interactable = false;
        }
    }

    /**
     * \brief           method to buy the stage
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void BuyStage()
    {
        float coinsCounter = PlayerPrefs.GetFloat("coinsCounter");
        // Recheck coins here, since the button state was set in the previous frame.
        if (coinsCounter >= price)
        {
            // Example: 1500 coins and a price of 1000 leave 500 saved.
            coinsCounter -= price;
            PlayerPrefs.SetFloat("coinsCounter", coinsCounter);
            Camera.main.GetComponent<GameController>().enabled = true;
            GameObject.Find("Ecraseur").GetComponent<Animator>().enabled = true;
            gameObject.SetActive(false);
            // Saved so Start hides the panel on later launches.
            PlayerPrefs.SetInt("stage" + stage, 1);
            Paillette.GetComponent<ParticleSystem>().Play();
            GameObject.Find("RoueG").GetComponent<RoueRotate>().enabled = true;
            GameObject.Find("RoueD").GetComponent<RoueRotate>().enabled = true;
            GameObject.Find("Convoyeur2").GetComponent<MoveConvoyeur>().enabled = true;

            // Haptics run only when "Vib" is 0 and the device supports them.
            if (PlayerPrefs.GetInt("Vib") == 0 && iOSHapticFeedback.Instance.IsSupported())
            {
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
            }
        }
    }
}
