/*
 * Runs one stage's gameplay. A coroutine that restarts itself spawns waves of falling prefabs, and
 * Update ticks several countdowns each frame. Start reads the stage's item tier and spawn interval
 * from PlayerPrefs, then starts Spawn. Each wave queues InvokeBall calls, and each call picks a
 * random prefab from the first tier-plus-one entries of a fixed list. Update reads each countdown
 * from PlayerPrefs, lowers it and writes it back, so the remaining time survives scene loads. When
 * a countdown expires, Update changes static flags on AdsLevelUp, AdsX2 and AdsSuperPower, and
 * Spawn reads the last of these. Setting the static isLose makes the next Update vibrate the
 * device and reload build scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using EasyMobile;

public class GameController : MonoBehaviour
{
    public GameObject TransStart;
    public GameObject TransEnd;
    /// <summary>
    /// Static, so any script can raise a loss without holding a reference to this controller.
    /// </summary>
    public static bool isLose = false;
    public static bool isWin;
    public GameObject Ball;
    public GameObject Carote;
    public GameObject GSM;
    public GameObject Tortue;
    public GameObject Pomme;
    public GameObject Licorne;
    public GameObject Caca;
    public GameObject Scientifique;
    public GameObject Mémé;
    public GameObject Tuto4;
    public GameObject Tuto;
    /// <summary>
    /// Seconds between spawn waves: the stage's saved value, 3 when none is saved, or 0.1 while the
    /// super power is on.
    /// </summary>
    float timeCadence;
    /// <summary>
    /// Item tier of this stage, read once in Start. It sets how many spawns a wave queues, while
    /// InvokeBall rereads the tier on every call to choose the prefab.
    /// </summary>
    float BallNumber;
    public int stage;
    public GameObject Cadeau;
    public GameObject Boost;
    /// <summary>
    /// Seconds played in this scene, counted only until the gift tutorial has been shown.
    /// </summary>
    float time = 0f;
    public static float rateTime;
    /// <summary>
    /// Static, so the alternation between the two parachute animations carries on across scene
    /// reloads.
    /// </summary>
    public static int parachute = 0;

    private void Awake()
    {
        // For stage 1 with no saved "stage1" value, the component disables itself, so Start and
        // Update do not run and there is no spawning and no timer ticking until it is enabled
        // again.
        if (PlayerPrefs.GetInt("stage" + stage.ToString()) == 0 && stage == 1)
        {
            GetComponent<GameController>().enabled = false;
        }
        // Every scene load resets the gift countdown, so the first parachute gift drops 90 s in
        // and later ones every 75 s (see Update).
        PlayerPrefs.SetFloat("timeCadeau", 90f);
    }

    private void InvokeBall()
    {
        // The tier is read before the ItemsNumber0 seeding below, so on stage 0 a freshly seeded
        // value takes effect from the next call.
        int itemsNumber = PlayerPrefs.GetInt("ItemsNumber" + stage.ToString());
        if (PlayerPrefs.GetInt("ItemsNumber" + 0) == 0)
        {
            PlayerPrefs.SetInt("ItemsNumber" + 0, PlayerPrefs.GetInt("Items"));
        }
        // Tier k picks uniformly among the first k+1 of Ball, Carote, GSM, Tortue, Pomme, Licorne,
        // Caca, Scientifique, Mémé, because Random.Range with int bounds excludes the maximum. For
        // tier 2, Range(0, 3) returns 0, 1 or 2, so Ball, Carote and GSM each appear a third of
        // the time. A tier outside 0 to 8 spawns nothing.
        if (itemsNumber == 0)
        {
            // Instantiate without a position places each copy at the transform stored in the
            // prefab.
            Instantiate(Ball);
        }
        if (itemsNumber == 1)
        {
            int spawnObject = Random.Range(0, 2);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
        }
        if (itemsNumber == 2)
        {
            int spawnObject = Random.Range(0, 3);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
        }
        if (itemsNumber == 3)
        {
            int spawnObject = Random.Range(0, 4);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
            if (spawnObject == 3)
            {
                Instantiate(Tortue);
            }
        }
        if (itemsNumber == 4)
        {
            int spawnObject = Random.Range(0, 5);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
            if (spawnObject == 3)
            {
                Instantiate(Tortue);
            }
            if (spawnObject == 4)
            {
                Instantiate(Pomme);
            }
        }
        if (itemsNumber == 5)
        {
            int spawnObject = Random.Range(0, 6);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
            if (spawnObject == 3)
            {
                Instantiate(Tortue);
            }
            if (spawnObject == 4)
            {
                Instantiate(Pomme);
            }
            if (spawnObject == 5)
            {
                Instantiate(Licorne);
            }
        }
        if (itemsNumber == 6)
        {
            int spawnObject = Random.Range(0, 7);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
            if (spawnObject == 3)
            {
                Instantiate(Tortue);
            }
            if (spawnObject == 4)
            {
                Instantiate(Pomme);
            }
            if (spawnObject == 5)
            {
                Instantiate(Licorne);
            }
            if (spawnObject == 6)
            {
                Instantiate(Caca);
            }
        }
        if (itemsNumber == 7)
        {
            int spawnObject = Random.Range(0, 8);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
            if (spawnObject == 3)
            {
                Instantiate(Tortue);
            }
            if (spawnObject == 4)
            {
                Instantiate(Pomme);
            }
            if (spawnObject == 5)
            {
                Instantiate(Licorne);
            }
            if (spawnObject == 6)
            {
                Instantiate(Caca);
            }
            if (spawnObject == 7)
            {
                Instantiate(Scientifique);
            }
        }
        if (itemsNumber == 8)
        {
            int spawnObject = Random.Range(0, 9);
            if (spawnObject == 0)
            {
                Instantiate(Ball);

            }
            if (spawnObject == 1)
            {
                Instantiate(Carote);
            }
            if (spawnObject == 2)
            {
                Instantiate(GSM);
            }
            if (spawnObject == 3)
            {
                Instantiate(Tortue);
            }
            if (spawnObject == 4)
            {
                Instantiate(Pomme);
            }
            if (spawnObject == 5)
            {
                Instantiate(Licorne);
            }
            if (spawnObject == 6)
            {
                Instantiate(Caca);
            }
            if (spawnObject == 7)
            {
                Instantiate(Scientifique);
            }
            if (spawnObject == 8)
            {
                Instantiate(Mémé);
            }
        }
    }

    public void Start()
    {
        Advertising.ShowBannerAd(BannerAdPosition.Bottom);
        BallNumber = PlayerPrefs.GetInt("ItemsNumber" + stage.ToString());
        if (PlayerPrefs.GetInt("ItemsNumber" + 0) == 0)
        {
            PlayerPrefs.SetInt("ItemsNumber" + 0, PlayerPrefs.GetInt("Items"));
        }
        timeCadence = PlayerPrefs.GetFloat("timeCadence" + stage.ToString());
        // A missing key reads as 0, so a stage's first run gets 3 s and saves it for later runs.
        if (timeCadence <= 0)
        {
            timeCadence = 3f;
            PlayerPrefs.SetFloat("timeCadence" + stage.ToString(), timeCadence);
        }

        // Spawn starts itself again after each wait, so this single call keeps waves coming for
        // the life of the object.
        StartCoroutine(Spawn());
    }
    private void Update()
    {
        // The rating timer adds up play time across sessions in PlayerPrefs. While "GDPR" stays at
        // 4 this whole block is skipped.
        if (PlayerPrefs.GetInt("GDPR") < 4)
        {
            rateTime = PlayerPrefs.GetFloat("rateTime");
            rateTime += Time.deltaTime;
            PlayerPrefs.SetFloat("rateTime", rateTime);
            Debug.Log(rateTime);
            // The 1000 s check comes first, or the 180 s branch would keep matching. Between 180
            // and 1000 s the rating is asked once, while "GDPR" is still below 3.
            if (rateTime >= 1000f)
            {
                StoreReview.RequestRating();
                PlayerPrefs.SetInt("GDPR", 4);
                rateTime = 0f;
                
            }
            else if (rateTime >= 180f && PlayerPrefs.GetInt("GDPR") < 3)
            {
                StoreReview.RequestRating();
                PlayerPrefs.SetInt("GDPR", 3);
            }
        }

        // The gift tutorial appears after 60 s of play in one scene. The saved flag keeps it from
        // showing in any later scene.
        if (PlayerPrefs.GetInt("TutoCadeau") == 0)
            {
                time += Time.deltaTime;
                if (time >= 60f)
                {
                    Tuto.SetActive(true);
                    Tuto4.SetActive(true);
                    PlayerPrefs.SetInt("TutoCadeau", 1);
                }
            }

        // Each timer below is read, lowered by the frame time and written back every frame. Its
        // value lives in PlayerPrefs rather than in this object, and it keeps falling below zero
        // after it expires.
        float timeCadeau = PlayerPrefs.GetFloat("timeCadeau");
        timeCadeau -= Time.deltaTime;
        PlayerPrefs.SetFloat("timeCadeau", timeCadeau);
        // On expiry the gift appears and the countdown restarts at 75 s. Starting from parachute
        // 0, drops 1, 3 and 5 play ParachuteBonus and drops 2 and 4 play ParachuteBonus1.
        if (timeCadeau <= 0)
        {
            Cadeau.SetActive(true);
            PlayerPrefs.SetFloat("timeCadeau", 75f);
            if (parachute == 0)
            {
                Cadeau.GetComponent<Animator>().Play("ParachuteBonus");
                parachute = 1;
            }
            else
            {
                Cadeau.GetComponent<Animator>().Play("ParachuteBonus1");
                parachute = 0;
            }
        }

        float timeLevel = PlayerPrefs.GetFloat("timeLevel");
        timeLevel -= Time.deltaTime;
        PlayerPrefs.SetFloat("timeLevel", timeLevel);
        // This only clears the level-up flag; nothing in this class sets it back to true.
        if (timeLevel <= 0)
        {
            AdsLevelUp.levelUp = false;
        }
        // The double-money flag follows the same pattern as the level-up flag above.
        float timeX2 = PlayerPrefs.GetFloat("timeX2");
        timeX2 -= Time.deltaTime;
        PlayerPrefs.SetFloat("timeX2", timeX2);
        if (timeX2 <= 0)
        {
            AdsX2.doubleMoney = false;
        }
        // This timer is counted down like the others, but no flag in this class depends on it.
        float timePower = PlayerPrefs.GetFloat("timePower");
        timePower -= Time.deltaTime;
        PlayerPrefs.SetFloat("timePower", timePower);

        float timeBonus = PlayerPrefs.GetFloat("timeBonus");
        timeBonus -= Time.deltaTime;
        PlayerPrefs.SetFloat("timeBonus", timeBonus);
        // Unlike the flags above, superPower is set and cleared each frame from the sign of
        // timeBonus, so Spawn sees the bonus start or end at its next wave.
        if (timeBonus <= 0)
        {
            AdsSuperPower.superPower = false;
        }
        else
        {
            AdsSuperPower.superPower = true;
        }
        // The Boost animator runs while either the double-money timer or the bonus timer has
        // expired. It stops only while both are still positive.
        if (timeX2 <= 0 || timeBonus <= 0 || timeBonus <= 0)
        {
            Boost.GetComponent<Animator>().enabled = true;
        }
        else
        {
            Boost.GetComponent<Animator>().enabled = false;
        }
        // The flag is cleared first, so later frames do not start a second LoseGame while the
        // reload is waiting.
        if (isLose)
        {
            isLose = false;
            StartCoroutine(LoseGame());

        }
    }

    IEnumerator LoseGame()
    {
        Handheld.Vibrate();
        // This 0.1 s wait, in scaled time, sits between the vibration call and the load of build
        // scene 0.
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(0);
    }

    IEnumerator Spawn()
    {
        // Random.Range with int arguments returns 0 or 1, so every extra spawn in a wave arrives
        // either at once or all together one second later.
        float timeSpawn = Random.Range(0, 2);
        // With the super power on, waves come every 0.1 s and hold tier+1 spawns, capped at 5 from
        // tier 4 up. For tier 2 that is one spawn at once plus two at timeSpawn.
        if (AdsSuperPower.superPower) 
        {
            timeCadence = 0.1f;
            if (BallNumber >= 4)
            {
                // Invoke finds the method by this name string, so renaming InvokeBall without
                // changing these strings stops all spawning.
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 3)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 2)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 1)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 0)
            {
                Invoke("InvokeBall", 0f);
            }        
        }
        else
        {
            // Reloading the saved cadence here restores the normal interval once the super power
            // ends.
            timeCadence = PlayerPrefs.GetFloat("timeCadence" + stage.ToString());
            // Saved cadences under 0.15, 0.25 and 0.35 s override the tier and queue 5, 6 and 7
            // spawns. The smallest limit is tested first, so each range gets its own count.
            if (PlayerPrefs.GetFloat("timeCadence" + stage.ToString()) < 0.15f)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (PlayerPrefs.GetFloat("timeCadence" + stage.ToString()) < 0.25f)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (PlayerPrefs.GetFloat("timeCadence" + stage.ToString()) < 0.35f)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 9)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 8)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 7)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 6)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 5)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 4)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 3)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 2)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 1)
            {
                Invoke("InvokeBall", 0f);
                Invoke("InvokeBall", timeSpawn);
            }
            else if (BallNumber >= 0)
            {
                Invoke("InvokeBall", 0f);
            }
        }

        // StartCoroutine begins a new coroutine for each wave instead of looping, and the new
        // coroutine rereads superPower and the saved cadence when it starts.
        yield return new WaitForSeconds(timeCadence);
        StartCoroutine(Spawn());
    }
}
