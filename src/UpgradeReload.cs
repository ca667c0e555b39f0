/*
 * Runs a reload-time upgrade for each stage, with the time and price kept in PlayerPrefs under
 * keys that end in the stage number. Start copies the unsuffixed keys into stage 0 once, fills in
 * a default price and a time of 1.5 seconds, then shows the time with two decimals and the price
 * with a K to ee suffix. Update reads the shared coinsCounter every frame to enable and color the
 * button. Buy spends coins, cuts the time by 0.05, doubles the price and calls Start to redraw. A
 * lower time is the upgraded state, so the maximum is reached as the time falls toward 0.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;
using Facebook.Unity;

public class UpgradeReload : MonoBehaviour {

    public Text priceReloadText;
    public Text timeReloadText;
    private float priceReload;
    /// <summary>
    /// Time in seconds shown in the label. Update uses this field as the last Start or Buy left it.
    /// </summary>
    private float timeReload;
    private float bbUnit;

    public GameObject Dollar;
    public GameObject Reload;
    public Color Yellow;
    public Color Desactive;
    public Color Desactive2;
    public GameObject Titre;
    public GameObject Particules;
    /// <summary>
    /// Key suffix; only stages 0 and 1 get a default price and time.
    /// </summary>
    public int stage;

    void Start()
    {
        bbUnit = 1e+18f;

        // Moves unsuffixed reload keys into stage 0 the first time, matching the hit-strength
        // button, so earlier saves carry over; a stage 0 time bought down to 0 stays.
        if (PlayerPrefs.GetFloat("timeReload" + 0, -1) < 0)
        {
            // The -1 default makes a missing key read as below 0, so only an absent stage 0 time
            // triggers this copy. Every instance runs the check in Start, whatever its stage.
            PlayerPrefs.SetFloat("priceReload" + 0, PlayerPrefs.GetFloat("priceReload"));
            PlayerPrefs.SetFloat("timeReload" + 0, PlayerPrefs.GetFloat("timeReload"));
        }

        timeReload = PlayerPrefs.GetFloat("timeReload" + stage.ToString());

        priceReload = PlayerPrefs.GetFloat("priceReload" + stage.ToString());
        // A missing price reads as 0 and gets the stage's starting value, 10 for stage 0 and 1000
        // for stage 1, saved at once.
        if (priceReload <= 0)
        {
            if (stage == 0)
            {
                priceReload = 10;
            }
            else if (stage == 1)
            {
                priceReload = 1000;
            }

            PlayerPrefs.SetFloat("priceReload" + stage.ToString(), priceReload);
        }
        //If the upgrade has no level yet and its price is at the default value, set the default reload time.
        if (stage == 0)
        {
            // The price test tells a fresh stage apart from one bought down to 0. A time of 0 with
            // a price of 10 resets to 1.5, but a time of 0 with a doubled price stays 0, and Start
            // then shows MAX.
            if (timeReload <= 0 && priceReload <= 10)
            {
                timeReload = 1.5f;
                PlayerPrefs.SetFloat("timeReload" + stage.ToString(), timeReload);
            }
        }
        else if (stage == 1)
        {
            // Same rule, using stage 1's starting price of 1000.
            if (timeReload <= 0 && priceReload <= 1000)
            {
                timeReload = 1.5f;
                PlayerPrefs.SetFloat("timeReload" + stage.ToString(), timeReload);
            }
        }
        // Two decimals plus "s": 1.5 shows as 1.50s, and 1.45 after one buy shows as 1.45s.
        timeReloadText.text = timeReload.ToString("f2") + "s";
        //If the upgrade is at its maximum, the price is at MAX and the button becomes inactive.
        if (timeReload <= 0.05f)
        {
            // Starting at 1.5 and dropping 0.05 per buy, the time nears 0.05 after 29 buys. From
            // then on the label shows MAX and Update keeps the button off, while Buy itself allows
            // purchases until the stored time is 0 or less.
            priceReloadText.text = "MAX";
            Dollar.SetActive(false);
            GetComponent<Button>().interactable = false;
        }
        //Number text format
        else if (priceReload > 1e+11f * bbUnit)
        {
            // There are three branches per suffix with one shared divisor. With strict
            // comparisons, a price of exactly 1e9 shows as $1000.00M rather than $1.00B.
            priceReloadText.text = "$" + (priceReload / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceReload > 1e+10f * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceReload > 1e+9f * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceReload > 1e+8f * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceReload > 1e+7f * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceReload > 1e+6f * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceReload > 100000 * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceReload > 10000 * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceReload > 1000 * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceReload > 100 * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceReload > 10 * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceReload > 1 * bbUnit)
        {
            priceReloadText.text = "$" + (priceReload / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceReload > 1e+17f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+15f).ToString("F") + "aa";
        }
        else if (priceReload > 1e+16f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+15f).ToString("F") + "aa";
        }
        else if (priceReload > 1e+15f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+15f).ToString("F") + "aa";
        }
        else if (priceReload > 1e+14f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+12f).ToString("F") + "T";
        }
        else if (priceReload > 1e+13f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+12f).ToString("F") + "T";
        }
        else if (priceReload > 1e+12f)
        {
            // Stage 1's price of 1000 doubled 30 times is about 1.07e12, which shows as $1.07T.
            priceReloadText.text = "$" + (priceReload / 1e+12f).ToString("F") + "T";
        }
        else if (priceReload > 1e+11f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+9f).ToString("F") + "B";
        }
        else if (priceReload > 1e+10f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+9f).ToString("F") + "B";
        }
        else if (priceReload > 1e+9f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+9f).ToString("F") + "B";
        }
        else if (priceReload > 1e+8f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+6f).ToString("F") + "M";
        }
        else if (priceReload > 1e+7f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+6f).ToString("F") + "M";
        }
        else if (priceReload > 1e+6f)
        {
            priceReloadText.text = "$" + (priceReload / 1e+6f).ToString("F") + "M";
        }
        else if (priceReload > 100000)
        {
            priceReloadText.text = "$" + (priceReload / 1000).ToString("F") + "K";
        }
        else if (priceReload > 10000)
        {
            priceReloadText.text = "$" + (priceReload / 1000).ToString("F") + "K";
        }
        else if (priceReload > 1000)
        {
            priceReloadText.text = "$" + (priceReload / 1000).ToString("F") + "K";
        }
        else if (priceReload <= 1000)
        {
            // Prices up to and including 1000 print as whole numbers, so stage 1's starting price
            // of 1000 shows as $1000.
            priceReloadText.text = "$" + priceReload.ToString("f0");
        }
    }

    void Update()
    {
        // Read every frame, so the button follows coin changes made by any other button.
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        priceReload = PlayerPrefs.GetFloat("priceReload" + stage.ToString());
        //If you have enough money and the upgrade is not at its maximum, the button to buy the upgrade becomes active.
        if (coins >= priceReload && timeReload > 0.05f)
        {
            // The test uses the timeReload field rather than the stored time, so the cutoff at
            // 0.05 follows the last Start or Buy.
            GetComponent<Button>().interactable = true;
            GetComponent<Image>().color = Yellow;
            priceReloadText.color = Color.black;
            Dollar.GetComponent<Image>().color = Color.white;
            Titre.GetComponent<Text>().color = Yellow;
        }
        //Otherwise, the button to buy the upgrade becomes inactive.
        else
        {
            GetComponent<Button>().interactable = false;
            GetComponent<Image>().color = Color.grey;
            priceReloadText.color = Desactive2;
            Dollar.GetComponent<Image>().color = Desactive;
            Titre.GetComponent<Text>().color = Color.white;
        }
    }

    //Function to buy an upgrade (called when the "Buy" button is pressed on the interface). It plays particles and haptic feedback when you buy the upgrade
    public void Buy()
    {
        // Reads coins, time and price from PlayerPrefs rather than from the fields.
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        timeReload = PlayerPrefs.GetFloat("timeReload" + stage.ToString());
        priceReload = PlayerPrefs.GetFloat("priceReload" + stage.ToString());
        //If the reload time is already at zero, you can't buy it.
        if (timeReload <= 0)
        {
            return;
        }

        // When coins are short, nothing is spent, but Start still runs at the end.
        if (coins >= priceReload)
        {
            Particules.GetComponent<ParticleSystem>().Play();

            //Facebook analytics
            FB.LogAppEvent("upgrade_machineLevel");

            // Example: with 30 coins and a stage 0 price of 10, coins become 20, the time goes
            // from 1.5 to 1.45 and the price becomes 20.
            coins -= priceReload;
            PlayerPrefs.SetFloat("coinsCounter", coins);

            timeReload -= 0.05f;
            PlayerPrefs.SetFloat("timeReload" + stage.ToString(), timeReload);
            priceReload *= 2;
            PlayerPrefs.SetFloat("priceReload" + stage.ToString(), priceReload);
            // Rereads the saved time, and any step that would go below 0 is saved as 0.
            timeReload = PlayerPrefs.GetFloat("timeReload" + stage.ToString());
            if (timeReload <= 0f)
            {
                timeReload = 0f;
                PlayerPrefs.SetFloat("timeReload" + stage.ToString(), timeReload);
            }

            //Haptic feedback
            if (PlayerPrefs.GetInt("Vib") == 0 && iOSHapticFeedback.Instance.IsSupported())
            {
                // Triggers only when the Vib preference is 0 and the device reports haptic
                // support.
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
            }
            // The Animator on Reload needs a state named Buy.
            Reload.GetComponent<Animator>().Play("Buy");
        }
        // Redraws both labels and reapplies MAX after every call, whether or not anything was
        // bought.
        Start();
    }
}
