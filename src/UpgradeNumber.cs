/*
 * Runs a four-level upgrade kept under the unsuffixed PlayerPrefs keys timeNumber and priceNumber.
 * Start sets level 1 and a price of 1000 when nothing is stored, then shows the level and the
 * price with a K to ee suffix. Buy spends coins from the shared coinsCounter key, raises the level
 * by 1, multiplies the price by 1000 and restarts the GameController on the main camera. Update is
 * empty, so only Start changes the button state: it disables the button at level 4 and otherwise
 * leaves it as it is, whatever the coin count.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;
using Facebook.Unity;

public class UpgradeNumber : MonoBehaviour {

    public Text priceNumberText;
    public Text timeNumberText;
    private float priceNumber;
    private float timeNumber;
    private float bbUnit;

    void Start()
    {
        bbUnit = 1e+18f;

        timeNumber = PlayerPrefs.GetFloat("timeNumber");

        priceNumber = PlayerPrefs.GetFloat("priceNumber");
        // A missing key reads as 0, so a fresh save gets the starting price of 1000, stored at
        // once.
        if (priceNumber <= 0)
        {
            priceNumber = 1000;
            PlayerPrefs.SetFloat("priceNumber", priceNumber);
        }
        //If the upgrade has no level yet and its price is at the default value, set it to level 1.
        if (timeNumber <= 0 && priceNumber <= 1000)
        {
            // The price test means a level is filled in only while the price is still the starting
            // one. A missing level with a price above 1000 stays 0 and shows as 0.
            timeNumber = 1;
            PlayerPrefs.SetFloat("timeNumber", timeNumber);
        }        
        // Concatenation prints the float without fixed decimals, so level 2 shows as 2.
        timeNumberText.text = "" + timeNumber;
        //If the upgrade is at level 4, the price is at MAX and the button becomes inactive.
        if (timeNumber >= 4)
        {
            // Levels 1 to 4 go with the prices 1000, 1e6, 1e9 and 1e12, so the third purchase
            // reaches level 4 and MAX.
            priceNumberText.text = "MAX";
            GetComponent<Button>().interactable = false;
        }
        //Number text format
        else if (priceNumber >= 1e+11f * bbUnit)
        {
            // These comparisons use >=, so each price lands in the higher band at its boundary:
            // 1000 shows $1.00K, 1e6 shows $1.00M and 1e9 shows $1.00B. Each suffix again has
            // three branches with one divisor.
            priceNumberText.text = "$" + (priceNumber / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceNumber >= 1e+10f * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceNumber >= 1e+9f * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1e+9f * bbUnit)).ToString("F") + "ee";
        }
        else if (priceNumber >= 1e+8f * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceNumber >= 1e+7f * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceNumber >= 1e+6f * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1e+6f * bbUnit)).ToString("F") + "dd";
        }
        else if (priceNumber >= 100000 * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceNumber >= 10000 * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceNumber >= 1000 * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (priceNumber >= 100 * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceNumber >= 10 * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceNumber >= 1 * bbUnit)
        {
            priceNumberText.text = "$" + (priceNumber / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (priceNumber >= 1e+17f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+15f).ToString("F") + "aa";
        }
        else if (priceNumber >= 1e+16f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+15f).ToString("F") + "aa";
        }
        else if (priceNumber >= 1e+15f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+15f).ToString("F") + "aa";
        }
        else if (priceNumber >= 1e+14f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+12f).ToString("F") + "T";
        }
        else if (priceNumber >= 1e+13f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+12f).ToString("F") + "T";
        }
        else if (priceNumber >= 1e+12f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+12f).ToString("F") + "T";
        }
        else if (priceNumber >= 1e+11f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+9f).ToString("F") + "B";
        }
        else if (priceNumber >= 1e+10f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+9f).ToString("F") + "B";
        }
        else if (priceNumber >= 1e+9f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+9f).ToString("F") + "B";
        }
        else if (priceNumber >= 1e+8f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+6f).ToString("F") + "M";
        }
        else if (priceNumber >= 1e+7f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+6f).ToString("F") + "M";
        }
        else if (priceNumber >= 1e+6f)
        {
            priceNumberText.text = "$" + (priceNumber / 1e+6f).ToString("F") + "M";
        }
        else if (priceNumber >= 100000)
        {
            priceNumberText.text = "$" + (priceNumber / 1000).ToString("F") + "K";
        }
        else if (priceNumber >= 10000)
        {
            priceNumberText.text = "$" + (priceNumber / 1000).ToString("F") + "K";
        }
        else if (priceNumber >= 1000)
        {
            priceNumberText.text = "$" + (priceNumber / 1000).ToString("F") + "K";
        }
        else if (priceNumber < 1000)
        {
            // Only a stored price below 1000 reaches this branch, because Start's default is
            // exactly 1000.
            priceNumberText.text = "$" + priceNumber.ToString("f0");
        }

    }

    void Update()
    {

    }

    //Function to buy an upgrade (called when the "Buy" button is pressed on the interface). It restarts the game controller when you buy the upgrade
    public void Buy()
    {
        // Reads the stored values rather than the fields, so a purchase always starts from
        // PlayerPrefs.
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        timeNumber = PlayerPrefs.GetFloat("timeNumber");
        priceNumber = PlayerPrefs.GetFloat("priceNumber");
        //If the upgrade is already at level 4, you can't buy it.
        if (timeNumber >= 4)
        {
            return;
        }

        // Nothing in Update disables the button when coins are short, so this test is what blocks
        // an unaffordable purchase. Start still runs afterwards.
        if (coins >= priceNumber)
        {
            //Facebook analytics
            FB.LogAppEvent("upgrade_machineLevel");

            // Example: with 5000 coins at level 1, coins drop to 4000, the level becomes 2 and the
            // price 1e6.
            coins -= priceNumber;
            PlayerPrefs.SetFloat("coinsCounter", coins);

            timeNumber = timeNumber + 1;
            PlayerPrefs.SetFloat("timeNumber", timeNumber);
            priceNumber *= 1000;
            PlayerPrefs.SetFloat("priceNumber", priceNumber);
            // Rereads the saved level and caps it at 4.
            timeNumber = PlayerPrefs.GetFloat("timeNumber");
            if (timeNumber >= 4)
            {
                timeNumber = 4;
                PlayerPrefs.SetFloat("timeNumber", timeNumber);
            }

            // Stops every coroutine on the camera's GameController and then calls its Start again.
            // The new level is already saved in PlayerPrefs by this point. Camera.main must exist
            // and must carry a GameController.
            Camera.main.GetComponent<GameController>().StopAllCoroutines();
            Camera.main.GetComponent<GameController>().Start();
        }
        // Redraws the labels and sets MAX when level 4 is reached, whether or not anything was
        // bought.
        Start();
    }
}
