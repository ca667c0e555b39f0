/*
 * Runs one upgrade button whose level and price are kept in PlayerPrefs under keys that end in the
 * stage number, so each stage has its own pair. Start fills in a default price and level, then
 * writes the price with a K to ee suffix and the level to the labels. Update reads the stored coin
 * count every frame to color the button and to enable or disable it. Buy spends coins, raises the
 * level by 0.4, doubles the price and calls Start again to redraw. The coin total under
 * coinsCounter is shared with the other upgrade buttons, which read and write the same key.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;
using Facebook.Unity;

public class UpgradeForce : MonoBehaviour
{

    public Text priceForceText;
    public Text timeForceText;
    /// <summary>
    /// Cached copy of the stored price. Update and Buy reread it from PlayerPrefs before they use
    /// it, so PlayerPrefs holds the value that counts.
    /// </summary>
    private float priceForce;
    /// <summary>
    /// Level shown in the label. Update reads this field without going back to PlayerPrefs, so it
    /// holds whatever the last Start or Buy set.
    /// </summary>
    private float timeForce;
    private float bbUnit;

    public GameObject Dollar;
    public GameObject Force;
    public Color Yellow;
    public Color Desactive;
    public Color Desactive2;
    public GameObject Titre;
    public GameObject Particules;
    /// <summary>
    /// Suffix for every PlayerPrefs key of this button; only stages 0 and 1 get a default price.
    /// </summary>
    public int stage;

    void Start()
    {
        // When the stage 0 level is missing or not positive, copies the unsuffixed price and level
        // keys into the stage 0 keys, so values kept under those names carry over. Every instance
        // runs this check in each Start, whatever its stage.
        if (PlayerPrefs.GetFloat("timeForce" + 0) <= 0)
        {
            PlayerPrefs.SetFloat("priceForce" + 0, PlayerPrefs.GetFloat("priceForce"));
            PlayerPrefs.SetFloat("timeForce" + 0, PlayerPrefs.GetFloat("timeForce"));
        }

        // Scale for the suffixes above T: bbUnit is 1e18, so "bb" starts at 1e18, "cc" at 1e21, "dd"
        // at 1e24 and "ee" at 1e27.
        bbUnit = 1e+18f;

        timeForce = PlayerPrefs.GetFloat("timeForce" + stage.ToString());

        priceForce = PlayerPrefs.GetFloat("priceForce" + stage.ToString());
        // A missing key reads as 0, so this gives a fresh stage its starting price: 10 for stage 0
        // and 1000 for stage 1. The price is saved at once so that Update and Buy find it.
        if (priceForce <= 0)
        {
            if (stage == 0)
            {
                priceForce = 10;
            }
            else if (stage == 1)
            {
                priceForce = 1000;
            }
            PlayerPrefs.SetFloat("priceForce" + stage.ToString(), priceForce);
        }
        //If the upgrade has no level yet, set it to level 1.
        if (timeForce <= 0)
        {
            timeForce = 1;
            PlayerPrefs.SetFloat("timeForce" + stage.ToString(), timeForce);
        }
        //If the upgrade is at its maximum, the price is at MAX and the button becomes inactive.
        if (timeForce >= 15.9f)
        {
            // Levels start at 1 and step by 0.4. After 37 buys the level is about 15.8, and the
            // 38th buy gives 16.2, which Buy clamps to 16. That is the only value at or above 15.9
            // that Buy can store.
            priceForceText.text = "MAX";
            Dollar.SetActive(false);
            PlayerPrefs.SetFloat("timeForce", 20f);
            GetComponent<Button>().interactable = false;
        }
        //Number text format
        else if (priceForce > 1e+11f * bbUnit)
        {
            // Each suffix has three branches with the same divisor and the same output, so each
            // band spans three powers of ten. The comparisons are strict: a price of exactly 1e6
            // falls to the K band and shows $1000.00K, and exactly 1000 shows $1000. "F" uses the
            // culture's default number of decimals.
            priceForceText.text = "$" + (priceForce / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceForce > 1e+10f * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceForce > 1e+9f * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceForce > 1e+8f * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceForce > 1e+7f * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceForce > 1e+6f * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceForce > 100000 * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceForce > 10000 * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceForce > 1000 * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceForce > 100 * bbUnit)
        {
            // With bbUnit = 1e18, a price of 2.5e19 shows as "$25.00bb".
            priceForceText.text = "$" + (priceForce / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceForce > 10 * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceForce > 1 * bbUnit)
        {
            priceForceText.text = "$" + (priceForce / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceForce > 1e+17f)
        {
            // Prices above 1e15 and up to 1e18 use aa with the divisor 1e15. For example, 3e16
            // gives $30.00aa.
            priceForceText.text = "$" + (priceForce / 1e+15f).ToString("F") + "aa";
        }
        else if (priceForce > 1e+16f)
        {
            priceForceText.text = "$" + (priceForce / 1e+15f).ToString("F") + "aa";
        }
        else if (priceForce > 1e+15f)
        {
            priceForceText.text = "$" + (priceForce / 1e+15f).ToString("F") + "aa";
        }
        else if (priceForce > 1e+14f)
        {
            priceForceText.text = "$" + (priceForce / 1e+12f).ToString("F") + "T";
        }
        else if (priceForce > 1e+13f)
        {
            priceForceText.text = "$" + (priceForce / 1e+12f).ToString("F") + "T";
        }
        else if (priceForce > 1e+12f)
        {
            // After 38 doublings of the stage 0 price of 10, the price is about 2.75e12, which
            // shows as $2.75T.
            priceForceText.text = "$" + (priceForce / 1e+12f).ToString("F") + "T";
        }
        else if (priceForce > 1e+11f)
        {
            priceForceText.text = "$" + (priceForce / 1e+9f).ToString("F") + "B";
        }
        else if (priceForce > 1e+10f)
        {
            priceForceText.text = "$" + (priceForce / 1e+9f).ToString("F") + "B";
        }
        else if (priceForce > 1e+9f)
        {
            priceForceText.text = "$" + (priceForce / 1e+9f).ToString("F") + "B";
        }
        else if (priceForce > 1e+8f)
        {
            priceForceText.text = "$" + (priceForce / 1e+6f).ToString("F") + "M";
        }
        else if (priceForce > 1e+7f)
        {
            priceForceText.text = "$" + (priceForce / 1e+6f).ToString("F") + "M";
        }
        else if (priceForce > 1e+6f)
        {
            priceForceText.text = "$" + (priceForce / 1e+6f).ToString("F") + "M";
        }
        else if (priceForce > 100000)
        {
            priceForceText.text = "$" + (priceForce / 1000).ToString("F") + "K";
        }
        else if (priceForce > 10000)
        {
            priceForceText.text = "$" + (priceForce / 1000).ToString("F") + "K";
        }
        else if (priceForce > 1000)
        {
            // After seven doublings of 10 the price is 1280, which shows as $1.28K.
            priceForceText.text = "$" + (priceForce / 1000).ToString("F") + "K";
        }
        else if (priceForce <= 1000)
        {
            // "f0" rounds to a whole number, so 640 shows as $640.
            priceForceText.text = "$" + priceForce.ToString("f0");
        }
        // Shows one decimal, so the level of 1.4 after one buy appears as 1.4.
        timeForceText.text = timeForce.ToString("f1");
    }

    void Update()
    {
        // Read every frame, so the button follows coin changes made anywhere, including by the Buy
        // of another upgrade button.
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        priceForce = PlayerPrefs.GetFloat("priceForce" + stage.ToString());
        //If you have enough money and the upgrade is not at its maximum, the button to buy the upgrade becomes active.
        if (coins >= priceForce && timeForce < 15.9f)
        {
            GetComponent<Button>().interactable = true;        
            GetComponent<Image>().color = Yellow;
            priceForceText.color = Color.black;
            Dollar.GetComponent<Image>().color = Color.white;
            Titre.GetComponent<Text>().color = Yellow;
        }
        //Otherwise, the button to buy the upgrade becomes inactive.
        else
        {
            // Prices you can't afford end up here, and so does the maximum level, because the
            // level test fails. The Desactive and Desactive2 colors come from the inspector.
            GetComponent<Button>().interactable = false;   
            GetComponent<Image>().color = Color.grey;
            priceForceText.color = Desactive2;
            Dollar.GetComponent<Image>().color = Desactive;
            Titre.GetComponent<Text>().color = Color.white;
        }
    }

    //Function to buy an upgrade (called when the "Buy" button is pressed on the interface). It plays particles and haptic feedback when you buy the upgrade.
    public void Buy()
    {
        // Reads coins, level and price from PlayerPrefs rather than from the fields, so the
        // purchase works on the stored values.
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        timeForce = PlayerPrefs.GetFloat("timeForce" + stage.ToString());
        priceForce = PlayerPrefs.GetFloat("priceForce" + stage.ToString());
        //If the upgrade is already at its maximum, you can't buy it.
        if (timeForce >= 16)
        {
            return;
        }

        // When coins are short, nothing is spent, but the Start call at the end still runs.
        if (coins >= priceForce)
        {
            // Particules must carry a ParticleSystem component.
            Particules.GetComponent<ParticleSystem>().Play();

            //Facebook analytics
            FB.LogAppEvent("upgrade_machineLevel");

            // Example: with 25 coins and a stage 0 price of 10, coins become 15, the level goes
            // from 1 to 1.4 and the price becomes 20.
            coins -= priceForce;
            PlayerPrefs.SetFloat("coinsCounter", coins);

            timeForce += 0.4f;
            PlayerPrefs.SetFloat("timeForce" + stage.ToString(), timeForce);
            priceForce *= 2;
            PlayerPrefs.SetFloat("priceForce" + stage.ToString(), priceForce);
            // Rereads the level just stored, then caps it at 16, so the 16.2 from the 38th buy is
            // saved as 16.
            timeForce = PlayerPrefs.GetFloat("timeForce" + stage.ToString());
            if (timeForce >= 16)
            {
                timeForce = 16;
                PlayerPrefs.SetFloat("timeForce" + stage.ToString(), timeForce);
            }

            //Haptic feedback
            if (PlayerPrefs.GetInt("Vib") == 0 && iOSHapticFeedback.Instance.IsSupported())
            {
                // Triggers only when the Vib preference is 0 and the device reports haptic
                // support.
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
            }
            // The Animator on Force needs a state named Buy.
            Force.GetComponent<Animator>().Play("Buy");
        }
        // Runs after every call, whether or not a purchase happened, to redraw both labels and
        // reapply MAX. This also repeats the stage 0 copy check and the default setup.
        Start();
    }
}
