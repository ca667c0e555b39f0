/*
 * Shows the saved coin total as a dollar amount in a Text, scaled into a suffix tier with two
 * decimals. The total is read from PlayerPrefs every frame, and this class never writes it. On
 * Start, while "Tuto" is 0, it sets the first item's value to 2. While the saved "Tuto" step is 1
 * or 2 and the total reaches 10 or 200 coins, it shows the matching tutorial panel and locks a
 * scroll view at its left edge.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsCounter : MonoBehaviour
{
    public Text uiText;

    /// <summary>
    /// Local copy of the saved "coinsCounter" value, refreshed each frame and never written back.
    /// </summary>
    private float coinsCounter;

    public GameObject Tuto;
    public GameObject Tuto2;
    public GameObject Bouton;
    public GameObject Menu;
    public GameObject Scroll;
    public GameObject Scroll2;
    public GameObject Unclick;

    float bbUnit;
    // Use this for initialization
    void Start ()
    {
        // One unit of the "bb" tier is 1e18, so every tier from "bb" upward is a power of a
        // thousand times bbUnit; for example 2.5e21 coins shows as "$2.50cc".
        bbUnit = 1000000000000000000; // Superieur à Trillion
        if (PlayerPrefs.GetInt("Tuto") == 0)
        {
            // Runs on every start while "Tuto" is still 0, so "valueItems0" is reset to 2 until
            // the tutorial step moves on.
            PlayerPrefs.SetFloat("valueItems" + 0, 2);
        }
        coinsCounter = PlayerPrefs.GetFloat("coinsCounter");
	}

    // Update is called once per frame
    void Update ()
    {
        // Re-read every frame, so the label follows changes saved by any other script within one
        // frame.
        coinsCounter = PlayerPrefs.GetFloat("coinsCounter");

        // Tiers are tested from largest to smallest. Each tier has three thresholds (1, 10 and 100
        // times its unit), and all three divide by the same unit, so only the lowest threshold
        // changes the result. Above 1e27 every value stays in "ee", so 5e30 shows "$5000.00ee".
        if (coinsCounter > 100000000000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (coinsCounter > 10000000000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (coinsCounter > 1000000000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (coinsCounter > 100000000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (coinsCounter > 10000000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (coinsCounter > 1000000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (coinsCounter > 100000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (coinsCounter > 10000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (coinsCounter > 1000 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (coinsCounter > 100 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (coinsCounter > 10 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (coinsCounter > 1 * bbUnit)
        {
            uiText.text = "$" + (coinsCounter / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (coinsCounter > 100000000000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000000000).ToString("F") + "aa";
        }
        else if (coinsCounter > 10000000000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000000000).ToString("F") + "aa";
        }
        else if (coinsCounter > 1000000000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000000000).ToString("F") + "aa";
        }
        else if (coinsCounter > 100000000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000000).ToString("F") + "T";
        }
        else if (coinsCounter > 10000000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000000).ToString("F") + "T";
        }
        else if (coinsCounter > 1000000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000000).ToString("F") + "T";
        }
        else if (coinsCounter > 100000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000).ToString("F") + "B";
        }
        else if (coinsCounter > 10000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000).ToString("F") + "B";
        }
        else if (coinsCounter > 1000000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000000).ToString("F") + "B";
        }
        else if (coinsCounter > 100000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000).ToString("F") + "M";
        }
        else if (coinsCounter > 10000000)
        {
            uiText.text = "$" + (coinsCounter / 1000000).ToString("F") + "M";
        }
        else if (coinsCounter > 1000000)
        {
            // Example: 2,345,678 is above 1,000,000 and below 10,000,000, so it becomes 2.345678,
            // and "F" (two decimals) gives "$2.35M".
            uiText.text = "$" + (coinsCounter / 1000000).ToString("F") + "M";
        }
        else if (coinsCounter > 100000)
        {
            uiText.text = "$" + (coinsCounter / 1000).ToString("F") + "K";
        }
        else if (coinsCounter > 10000)
        {
            uiText.text = "$" + (coinsCounter / 1000).ToString("F") + "K";
        }
        else if (coinsCounter > 1000)
        {
            uiText.text = "$" + (coinsCounter / 1000).ToString("F") + "K";
        }
        else if (coinsCounter <= 1000)
        {
            // Values up to 1000 are rounded with no decimals, so 999.6 shows "$1000", while 1000.4
            // passes the test above and shows "$1.00K". Negative totals also land here.
            uiText.text = "$" + coinsCounter.ToString("f0");
        }


        // Tutorial step 1: once 10 coins are saved, the first panel is shown, the menu and Bouton
        // are hidden, and Scroll is shown at horizontal position 0 (its left end) with its
        // ScrollRect disabled so it cannot be dragged. Nothing here changes "Tuto", so these
        // objects are forced again every frame until other code moves the step on.
        if (PlayerPrefs.GetInt("Tuto") == 1)
        {
            if (coinsCounter >= 10)
            {
                Tuto.SetActive(true);
                Menu.SetActive(false);
                Bouton.SetActive(false);
                Scroll.SetActive(true);
                Scroll.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
                Scroll.GetComponent<ScrollRect>().enabled = false;
                Unclick.SetActive(true);
            }
        }

        // Step 2 works the same way at 200 coins, but it shows Bouton, hides Scroll and locks
        // Scroll2 instead.
        if (PlayerPrefs.GetInt("Tuto") == 2)
        {
            if (coinsCounter >= 200)
            {
                Tuto2.SetActive(true);
                Menu.SetActive(false);
                Bouton.SetActive(true);
                Scroll.SetActive(false);
                Scroll2.GetComponent<ScrollRect>().horizontalNormalizedPosition = 0;
                Scroll2.GetComponent<ScrollRect>().enabled = false;
                Unclick.SetActive(true);
            }
        }
    }
}
