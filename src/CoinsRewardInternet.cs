/*
 * Pays coins for time away like the device-clock version, but takes the time from a web page that
 * answers "month-day-year/hours:minutes:seconds". It shares the "currentTime*", "endTime*",
 * "firstTime", "Total" and "coinsReward" keys with that version. SaveTime stores the start time
 * and the date as a day count. CalculTime stores the end time and day count, grants the daily
 * reward when the day of month has changed, then calls Reward. Start runs SaveTime on a first
 * launch and CalculTime afterwards, and a resume runs CalculTime again, so the start stays at the
 * last SaveTime until SaveAfterReward stores a new one. Reward pays only when the key
 * "stage"+stage is 1.
 */
using UnityEngine;
using System.Collections;
using System;

public class CoinsRewardInternet : MonoBehaviour
{
    public static CoinsRewardInternet sharedInstance = null;

    private string _timeData;
    private string _currentTime;
    private string _currentDate;
    private int popup;
    public int startDaily;

    private float currentDay;
    private float endDay;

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
    private bool paused;

    public GameObject GetCoins;
    public GameObject GetCoinsButton;
    public GameObject Cadeau;

    public int stage;

    private string _url = "http://timeserver.example/wp-content/uploads/2017/candlepin/getdate.php";
    // Use this for initialization
    void Awake()
    {
        // Stage 0 is switched on at first run so its rewards can be paid; other stages stay off
        // until their key is 1.
        if (PlayerPrefs.GetInt("stage" + 0) == 0)
        {
            PlayerPrefs.SetInt("stage" + 0, 1);
        }
    }

    public void OnApplicationPause(bool pause)
    {

        // A pause only sets the flag; no start time is saved here.
        if (pause)
        {
            paused = true;
        }


        // The engine also sends false once at launch, with no pause before it; Start asks then.
        else if (paused)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Error. Check internet connection!");
            }
            else
            {
                // While UnityAdsScript.pubReload is true, no reward check runs on resume;
                // CrusherManager sets that flag after a completed rewarded ad.
                if (!UnityAdsScript.pubReload)
                {
                    StartCoroutine(CalculTime());
                }
            }
        }
    }

    void Start()
    {
        // Once a SaveTime has succeeded, each launch measures from the saved start; before that, a
        // launch only records a start.
        if (PlayerPrefs.GetInt("firstTime") == 1)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                Debug.Log("Error. Check internet connection!");
            }
            else
            {
                StartCoroutine(CalculTime());
            }
        }
        else
        {
            StartCoroutine(SaveTime());
        }
    }

    void Update()
    {

    }


    void Reward()
    {
        if (PlayerPrefs.GetInt("stage" + stage) == 1)
        {
            currentTimeHours = PlayerPrefs.GetFloat("currentTimeHours");
            currentTimeMinuts = PlayerPrefs.GetFloat("currentTimeMinuts");
            currentTimeSecond = PlayerPrefs.GetFloat("currentTimeSecond");

            endTimeHours = PlayerPrefs.GetFloat("endTimeHours");
            endTimeMinuts = PlayerPrefs.GetFloat("endTimeMinuts");
            endTimeSecond = PlayerPrefs.GetFloat("endTimeSecond");

            int Item = PlayerPrefs.GetInt("Items");
            // Stage 0 counts at most 8 items, for both the multiplier and the "valueItems" key.
            // Other stages use the saved count as it is.
            if (stage == 0)
            {
                if (Item > 8)
                {
                    Item = 8;
                }
            }

            else if (stage == 1)
            {

            }

            float timeCadenceValue = PlayerPrefs.GetFloat("timeCadence" + stage);
            float valueItems = PlayerPrefs.GetFloat("valueItems" + Item.ToString());

            // Whole days between the saved dates; a start saved without its date counts none.
            float days = PlayerPrefs.GetFloat("endTimeDays") - PlayerPrefs.GetFloat("currentTimeDays", PlayerPrefs.GetFloat("endTimeDays"));
            currentTimeTotal = currentTimeHours * 3600 + currentTimeMinuts * 60 + currentTimeSecond;
            endTimeTotal = endTimeHours * 3600 + endTimeMinuts * 60 + endTimeSecond;

            if (endTimeTotal >= currentTimeTotal)
            {
                // Example: start 10:00:00, end two days later at 12:30:00. Then days = 2, hours =
                // 2 + 48 = 50, and Total = 180000 + 1800 = 181800 seconds.
                TotalTimeHours = endTimeHours - currentTimeHours + 24 * days;
                TotalTimeMinuts = endTimeMinuts - currentTimeMinuts;
                TotalTimeSecond = endTimeSecond - currentTimeSecond;

                Total = TotalTimeHours * 3600 + TotalTimeMinuts * 60 + TotalTimeSecond;

                PlayerPrefs.SetFloat("Total", Total);
                Debug.Log(Total);
            }
            else if (endTimeTotal < currentTimeTotal)
            {
                // A time of day below the start's has passed midnight at least once.
                TotalTimeHours = 24 * Math.Max(days, 1) - currentTimeHours + endTimeHours;
                TotalTimeMinuts = endTimeMinuts - currentTimeMinuts;
                TotalTimeSecond = endTimeSecond - currentTimeSecond;

                // Example: 23:50:00 to 00:10:00 with days 0 or 1 gives 1 hour minus 40 minutes =
                // 1200 seconds.
                Total = TotalTimeHours * 3600 + TotalTimeMinuts * 60 + TotalTimeSecond;

                PlayerPrefs.SetFloat("Total", Total);
                Debug.Log(Total);
            }

            // Same formula as the device-clock version, but the cadence is read from this stage's
            // key.
            coinsReward = ((PlayerPrefs.GetFloat("Total") * Item) * ((valueItems / 30)) / timeCadenceValue);

            // A zero or negative result, for example with no items or no elapsed time, still pays
            // 1 coin.
            if (coinsReward <= 0)
            {
                coinsReward = 1;
            }

            PlayerPrefs.SetFloat("coinsReward", coinsReward);

            GetCoins.SetActive(true);
            GetCoins.GetComponent<Animator>().Play("CoinsReward");
            GetCoinsButton.GetComponent<GetReward>().Start();
            Cadeau.GetComponent<GiftTimer>().TimeRemove();
        }

    }

    public IEnumerator SaveTime()
    {
        Debug.Log("connecting to php");
        WWW www = new WWW(_url);
        // The coroutine resumes only when the request has finished, so the reply text is complete
        // below.
        yield return www;

        // On a failed request nothing is saved, so the earlier start time, if any, stays in use.
        if (www.error != null)
        {
            Debug.Log("Error");
        }

        else
        {
            Debug.Log("SaveTime");
            Debug.Log("got the php information");

            _timeData = www.text;
            Debug.Log("TimeData" + _timeData);

            // Index 0 is the date and index 1 the time of day.
            string[] informationData = _timeData.Split('/');   // divise les donnees en deux                

            Debug.Log("The date is : " + informationData[0]);  // imprime la premiere date
            Debug.Log("The time is : " + informationData[1]);  // imprime la deuxieme date ( timezones ne sont as les meme)

            _currentDate = informationData[0];
            _currentTime = informationData[1];

            // Tokenise the string:
            string[] heure = _currentTime.Split(':');
            // The date parts are month, day of month and year, in that order.
            string[] day = _currentDate.Split('-');

            startDaily = PlayerPrefs.GetInt("startDaily");

            // Only the day of month is kept for the daily-reward check.
            currentDay = float.Parse(day[1]);
            endDay = float.Parse(day[1]);

            // "currentDay" is written once, on the first successful save; CalculTime updates it
            // after that.
            if (startDaily == 0)
            {

                PlayerPrefs.SetFloat("currentDay", currentDay);
                startDaily = 1;
                PlayerPrefs.SetInt("startDaily", startDaily);
            }

            currentTimeHours = float.Parse(heure[0]);
            currentTimeMinuts = float.Parse(heure[1]);
            currentTimeSecond = float.Parse(heure[2]);

            PlayerPrefs.SetFloat("currentTimeHours", currentTimeHours);
            PlayerPrefs.SetFloat("currentTimeMinuts", currentTimeMinuts);
            PlayerPrefs.SetFloat("currentTimeSecond", currentTimeSecond);
            // The date as a day count (month, day, year), so absences of days are measured too.
            PlayerPrefs.SetFloat("currentTimeDays", new DateTime(int.Parse(day[2]), int.Parse(day[0]), int.Parse(day[1])).Ticks / TimeSpan.TicksPerDay);

            // From now on, Start takes the CalculTime path.
            PlayerPrefs.SetInt("firstTime", 1);

            PlayerPrefs.SetInt("SaveTime", 1);
            Debug.Log(currentTimeHours);
            Debug.Log(currentTimeMinuts);
            Debug.Log(currentTimeSecond);
        }
    }

    public IEnumerator CalculTime()
    {
        Debug.Log("connecting to php");
        WWW www = new WWW(_url);
        yield return www;

        if (www.error != null)
        {
            Debug.Log("Error");
        }

        else
        {
            if (!UnityAdsScript.pubReload)
            {
                Debug.Log("got the php information");

                _timeData = www.text;
                Debug.Log("TimeData" + _timeData);

                string[] informationData = _timeData.Split('/');   // divise les donnees en deux                

                Debug.Log("The date is : " + informationData[0]);  // imprime la premiere date
                Debug.Log("The time is : " + informationData[1]);  // imprime la deuxieme date ( timezones ne sont as les meme)

                _currentDate = informationData[0];
                _currentTime = informationData[1];

                // Tokenise the string:
                string[] heure = _currentTime.Split(':');
                string[] day = _currentDate.Split('-');

                startDaily = PlayerPrefs.GetInt("startDaily");

                currentDay = float.Parse(day[1]);
                endDay = float.Parse(day[1]);

                // The day from the reply is replaced by the saved day, so the test below compares
                // the saved day with today's day of month.
                currentDay = PlayerPrefs.GetFloat("currentDay");

                // Any change in day of month, up or down (for example 31 to 1 at a month end),
                // grants the daily reward and saves today as the new day. The same day does
                // nothing.
                if (endDay > currentDay)
                {
                    PlayerPrefs.SetInt("DailyReward", 1);
                    PlayerPrefs.SetFloat("currentDay", endDay);
                    Camera.main.GetComponent<DailyReward>().CheckDay();
                }
                else if (endDay < currentDay)
                {
                    PlayerPrefs.SetInt("DailyReward", 1);
                    PlayerPrefs.SetFloat("currentDay", endDay);
                    Camera.main.GetComponent<DailyReward>().CheckDay();
                }

                endTimeHours = float.Parse(heure[0]);
                endTimeMinuts = float.Parse(heure[1]);
                endTimeSecond = float.Parse(heure[2]);

                PlayerPrefs.SetFloat("endTimeHours", endTimeHours);
                PlayerPrefs.SetFloat("endTimeMinuts", endTimeMinuts);
                PlayerPrefs.SetFloat("endTimeSecond", endTimeSecond);
                // Uses the same day count as the start, so their difference in Reward is whole
                // days. The count (days since year 1, under a million) is exact in a float.
                PlayerPrefs.SetFloat("endTimeDays", new DateTime(int.Parse(day[2]), int.Parse(day[0]), int.Parse(day[1])).Ticks / TimeSpan.TicksPerDay);
                Debug.Log(endTimeHours);
                Debug.Log(endTimeMinuts);
                Debug.Log(endTimeSecond);
                // Reward reads everything from PlayerPrefs, so it must run after the end keys
                // above are written.
                Reward();

            }

        }
    }

    public void SaveAfterReward()
    {
        // Starts a new measurement from the server's current time, so the next reward counts only
        // time after this call.
        StartCoroutine(SaveTime());
    }
}
