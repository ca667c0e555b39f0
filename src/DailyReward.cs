/*
 * Grants crushers on a day counter kept in PlayerPrefs. On start CheckDayUpdate rewrites the
 * unlock keys for every threshold the stored day has reached; CheckDay, when the "DailyReward"
 * flag is 1, calls GetDailyReward to advance the day, unlock, show the new crusher and play the
 * reward animation, then clear the flag. The UnlockDay methods only show a crusher and the
 * animation.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class DailyReward : MonoBehaviour
{
    private int dailyReward;
    private int day;

    /// <summary>
    /// Indexed directly by day, so it needs at least 11 entries for day values up to 10.
    /// </summary>
    public Sprite[] Ecraseur;
    public GameObject EcraseurO;
    public GameObject Reward;

    // Start is called before the first frame update
    void Start()
    {
        CheckDayUpdate();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CheckDay()
    {
        // Only a stored value of 1 counts as a pending reward; 0 or a missing key does nothing.
        dailyReward = PlayerPrefs.GetInt("DailyReward");
        
        if(dailyReward == 1)
        {
            GetDailyReward();
        }
    }
    
    public void GetDailyReward()
    {
        day = PlayerPrefs.GetInt("day");
        // The day is advanced and saved before the range check, so even a call that ends past 10
        // still stores the higher count.
        day ++;
        PlayerPrefs.SetInt("day", day);
        
        if(day <= 10)
        {
            EcraseurO.GetComponent<Image>().sprite = Ecraseur[day];
            
            FB.LogAppEvent("unlocked_newCrusher");

            // Thresholds are cumulative: day 5 sets Achete0, Achete1, Achete3 and Achete5, and
            // each matching block restarts the same animation. Days 2, 4, 6 and 8 add no key.
            if (day >= 0)
            {
                PlayerPrefs.SetInt("Achete" + 0, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
            if (day >= 1)
            {
                PlayerPrefs.SetInt("Achete" + 1, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
            if (day >= 3)
            {
                PlayerPrefs.SetInt("Achete" + 3, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
            if (day >= 5)
            {
                PlayerPrefs.SetInt("Achete" + 5, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
            if (day >= 7)
            {
                PlayerPrefs.SetInt("Achete" + 7, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
            if (day >= 9)
            {
                PlayerPrefs.SetInt("Achete" + 9, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
            if (day >= 10)
            {
                PlayerPrefs.SetInt("Achete" + 10, 1);
                Reward.SetActive(true);
                Reward.GetComponent<Animator>().Play("CoinsReward");
            }
        }
        else if(day > 10)
        {
            // Leaving here skips clearing the flag below, so it stays at 1.
            return;
        }

        PlayerPrefs.SetInt("DailyReward", 0);
    }

    public void CheckDayUpdate()
    {
        // Reapplies the same thresholds without advancing day or animating; a stored day of 4
        // rewrites Achete0, Achete1 and Achete3.
        day = PlayerPrefs.GetInt("day");

        if (day >= 0)
        {
            PlayerPrefs.SetInt("Achete" + 0, 1);
        }
        if (day >= 1)
        {
            PlayerPrefs.SetInt("Achete" + 1, 1);
        }
        if (day >= 3)
        {
            PlayerPrefs.SetInt("Achete" + 3, 1);
        }
        if (day >= 5)
        {
            PlayerPrefs.SetInt("Achete" + 5, 1);
        }
        if (day >= 7)
        {
            PlayerPrefs.SetInt("Achete" + 7, 1);
        }
        if (day >= 9)
        {
            PlayerPrefs.SetInt("Achete" + 9, 1);
        }
        if (day >= 10)
        {
            PlayerPrefs.SetInt("Achete" + 10, 1);
        }
    }
    
    /// <summary>
    /// Shows the day 2 crusher and the reward animation but writes no PlayerPrefs key.
    /// </summary>
    public void UnlockDay2()
    {
        Reward.SetActive(true);
        Reward.GetComponent<Animator>().Play("CoinsReward");
        EcraseurO.GetComponent<Image>().sprite = Ecraseur[2];
    }    
    
    public void UnlockDay6()
    {
        Reward.SetActive(true);
        Reward.GetComponent<Animator>().Play("CoinsReward");
        EcraseurO.GetComponent<Image>().sprite = Ecraseur[6];
    }

    public void UnlockDay4()
    {
        Reward.SetActive(true);
        Reward.GetComponent<Animator>().Play("CoinsReward");
        EcraseurO.GetComponent<Image>().sprite = Ecraseur[4];
    }

    public void UnlockDay8()
    {
        Reward.SetActive(true);
        Reward.GetComponent<Animator>().Play("CoinsReward");
        EcraseurO.GetComponent<Image>().sprite = Ecraseur[8];
    }
}
