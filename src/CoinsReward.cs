/*
 * Pays coins for time away, measured with the device's UTC clock. A pause saves the hour, minute
 * and second and sets "firstTime". Then either a resume after that pause, or the next Start once
 * "firstTime" is 1, saves the end time and calls Reward. Reward reads both times back from
 * PlayerPrefs, turns them into elapsed seconds and scales that by the item count and item value.
 * It saves the result as "coinsReward" and shows the reward panel. Only a time of day is kept, so
 * the measured absence always lies within one day.
 */
using UnityEngine;
using System;

public class CoinsReward : MonoBehaviour
{
    private float currentTimeHours;
    private float currentTimeMinuts;
    private float currentTimeSecond;
    private float currentTimeTotal;

    private float endTimeHours;
    private float endTimeMinuts;
    private float endTimeSecond;
    private float endTimeTotal;

    private float TotalTimeHours;
    private float TotalTimeMinuts;
    private float TotalTimeSecond;

    private float Total;

    private float coinsReward;
    /// <summary>
    /// Set by the first pause and never cleared, so every later resume in this session pays a
    /// reward.
    /// </summary>
    private bool paused;

    public GameObject GetCoins;
    public GameObject GetCoinsButton;

    void Awake()
    {

    }

    public void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            paused = true;
            currentTimeHours = DateTime.UtcNow.Hour;
            currentTimeMinuts = DateTime.UtcNow.Minute;
            currentTimeSecond = DateTime.UtcNow.Second;

            PlayerPrefs.SetFloat("currentTimeHours", currentTimeHours);
            PlayerPrefs.SetFloat("currentTimeMinuts", currentTimeMinuts);
            PlayerPrefs.SetFloat("currentTimeSecond", currentTimeSecond);

            Debug.Log(currentTimeHours);
            Debug.Log(currentTimeMinuts);
            Debug.Log(currentTimeSecond);

            // Marks that a start time exists, so a fresh launch's Start pays for the time since
            // this pause.
            PlayerPrefs.SetInt("firstTime", 1);
        }
        // The engine also sends false once at launch, with no pause before it; Start pays that.
        else if (paused)
        {
            endTimeHours = DateTime.UtcNow.Hour;
            endTimeMinuts = DateTime.UtcNow.Minute;
            endTimeSecond = DateTime.UtcNow.Second;

            PlayerPrefs.SetFloat("endTimeHours", endTimeHours);
            PlayerPrefs.SetFloat("endTimeMinuts", endTimeMinuts);
            PlayerPrefs.SetFloat("endTimeSecond", endTimeSecond);
            Debug.Log(endTimeHours);
            Debug.Log(endTimeMinuts);
            Debug.Log(endTimeSecond);
            Reward();
        }
    }


    void Start()
    {
        // "firstTime" stays 1 after the first pause, so every later launch pays from the last
        // saved pause time.
        if (PlayerPrefs.GetInt("firstTime") == 1)
        {
            endTimeHours = DateTime.UtcNow.Hour;
            endTimeMinuts = DateTime.UtcNow.Minute;
            endTimeSecond = DateTime.UtcNow.Second;
            PlayerPrefs.SetFloat("endTimeHours", endTimeHours);
            PlayerPrefs.SetFloat("endTimeMinuts", endTimeMinuts);
            PlayerPrefs.SetFloat("endTimeSecond", endTimeSecond);
            Debug.Log(endTimeHours);
            Debug.Log(endTimeMinuts);
            Debug.Log(endTimeSecond);
            Reward();
        }
    }

    void Update ()
    {
       
	}


    void Reward()
    {
        // Both times come from PlayerPrefs rather than fields, so the same path works after a
        // restart, when only the saved keys survive.
        currentTimeHours = PlayerPrefs.GetFloat("currentTimeHours");
        currentTimeMinuts = PlayerPrefs.GetFloat("currentTimeMinuts");
        currentTimeSecond = PlayerPrefs.GetFloat("currentTimeSecond");

        endTimeHours = PlayerPrefs.GetFloat("endTimeHours");
        endTimeMinuts = PlayerPrefs.GetFloat("endTimeMinuts");
        endTimeSecond = PlayerPrefs.GetFloat("endTimeSecond");

        // "Items" chooses which "valueItems" key is read and also multiplies the reward. Only
        // cadence key 0 is used.
        int Item = PlayerPrefs.GetInt("Items");
        float timeCadenceValue = PlayerPrefs.GetFloat("timeCadence" + 0);
        float valueItems = PlayerPrefs.GetFloat("valueItems" + Item.ToString());

        currentTimeTotal = currentTimeHours * 3600 + currentTimeMinuts * 60 + currentTimeSecond;
        endTimeTotal = endTimeHours * 3600 + endTimeMinuts * 60 + endTimeSecond;

        // When the time of day wrapped past midnight, 24 hours are added; for example 23:50:00 to
        // 00:10:00 gives (1 * 3600) + (-40 * 60) = 1200 seconds.
        if (endTimeTotal >= currentTimeTotal)
        {
            TotalTimeHours = endTimeHours - currentTimeHours;
            TotalTimeMinuts = endTimeMinuts - currentTimeMinuts;
            TotalTimeSecond = endTimeSecond - currentTimeSecond;
            
            Total = TotalTimeHours * 3600 + TotalTimeMinuts * 60 + TotalTimeSecond;

            PlayerPrefs.SetFloat("Total", Total);
            Debug.Log(Total);
        }
        else if (endTimeTotal < currentTimeTotal)
        {
            TotalTimeHours = 24 - currentTimeHours + endTimeHours;
            TotalTimeMinuts = endTimeMinuts - currentTimeMinuts;
            TotalTimeSecond = endTimeSecond - currentTimeSecond;

            Total = TotalTimeHours * 3600 + TotalTimeMinuts * 60 + TotalTimeSecond;

            PlayerPrefs.SetFloat("Total", Total);
            Debug.Log(Total);
        }

        // Reward = seconds × item count × (item value / 30) / cadence. For example, 1200 s, 3
        // items, value 2 and cadence 1 give 1200 × 3 × 0.0667 = 240. The seconds are read back
        // from the saved "Total", not from the field.
        coinsReward = ((PlayerPrefs.GetFloat("Total") * Item) * ((valueItems/30)) / timeCadenceValue);

        PlayerPrefs.SetFloat("coinsReward", coinsReward);

        GetCoins.SetActive(true);
        GetCoins.GetComponent<Animator>().Play("CoinsReward");
        // Runs after "coinsReward" is saved, so GetReward's Start finds the new value already
        // stored.
        GetCoinsButton.GetComponent<GetReward>().Start();
        
    }
}
