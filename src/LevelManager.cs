/*
 * Runs the level loop: each frame it reads the crushed-item count and the target from PlayerPrefs,
 * fills the level bar and shows the level-up panel once the target is met. PassLevel and OpenCadeu
 * compute a bonus from the stored item value and show it as a short money string. The X1 and X3
 * claim methods then pay that bonus into coinsCounter, either at once or after an interstitial or
 * rewarded ad, through EasyMobile event handlers. Claim advances the level, raises the target,
 * resets the count and reruns Start. The bonus fields are shared, so a claim pays whatever the
 * last PassLevel or OpenCadeu stored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using Facebook.Unity;

using EasyMobile;


public class LevelManager : MonoBehaviour
{
    public Text uiText;
    public Image levelFill;

    /// <summary>
    /// Current level, reloaded from the "level" key by Start and after each Claim; the label shows
    /// it every frame.
    /// </summary>
    int level;
    float levelBar;
    /// <summary>
    /// Static copy of the "itemsCrush" key, refreshed by Start and every Update, so a value written
    /// to the field itself is replaced on the next frame.
    /// </summary>
    public static int itemsCrush;
    public GameObject LevelUp;

    public GameObject Bonus;
    public Text BonusValue;
    /// <summary>
    /// Level bonus set by PassLevel and paid by ClaimX1, ClaimX3 and their handlers; it stays 0
    /// until PassLevel runs.
    /// </summary>
    float bonusValue;
    /// <summary>
    /// Cadeau bonus set by OpenCadeu and paid only by the cadeau claim methods and handlers.
    /// </summary>
    float bonusCadeau;
    /// <summary>
    /// Items needed for the current level; the 50 here only holds until Start loads the "nbrCrush"
    /// key.
    /// </summary>
    float nbrCrush = 50;
    /// <summary>
    /// 10^18, the divisor of the "bb" suffix; the thresholds for "bb" through "ee" are multiples of
    /// it.
    /// </summary>
    float bbUnit;

    public GameObject CoinsRewardAnim;
    public GameObject CrusherReward;
    public GameObject BonusCadeau;
    public Text BonuscadeauValue;
    public GameObject Tuto5;
    public GameObject Tuto;

    /// <summary>
    /// Its NoNetwork component is called when a rewarded ad is not ready, and it shows itself only
    /// when the device is offline.
    /// </summary>
    public GameObject DetectNetwork;


    void Start()
    {
        // Set here rather than at the declaration, so PassLevel and OpenCadeu depend on Start
        // having run before their thresholds mean anything.
        bbUnit = 1000000000000000000;

        level = PlayerPrefs.GetInt("level");
        // A missing key reads as 0, which the check below handles.
        nbrCrush = PlayerPrefs.GetFloat("nbrCrush");


        itemsCrush = PlayerPrefs.GetInt("itemsCrush");

        // A stored level of 0 means no save yet, so the game starts at level 1.
        if (level == 0)
        {
            level = 1;
            PlayerPrefs.SetInt("level", 1);
        }

        // Seeds a target of 50 in PlayerPrefs only; the field keeps its 0 until Update rereads the
        // key on the next frame.
        if(nbrCrush <= 0)
        {
            PlayerPrefs.SetFloat("nbrCrush", 50);
        }



    }

    void Update()
    {
        // Both values are reread every frame, so counts saved by other scripts, or by Claim,
        // appear without calling into this class.
        itemsCrush = PlayerPrefs.GetInt("itemsCrush");
        nbrCrush = PlayerPrefs.GetFloat("nbrCrush");

        // Float division because nbrCrush is a float: 30 items against a target of 50 fill 0.6 of
        // the bar.
        levelBar = itemsCrush / nbrCrush;

        // Only switches the panel on; it stays up until Claim hides it.
        if (itemsCrush >= nbrCrush)
        {
            LevelUp.SetActive(true);
        }

        uiText.text = "Lvl " + level;
        levelFill.fillAmount = (levelBar);

    }
    /// <summary>
    /// Looks up the item value under a key built from the stored item count, so Items = 3 reads
    /// "valueItems3"; a missing key gives 0 and a $0 bonus.
    /// </summary>
    public void PassLevel()
    {
        int itemsNum = PlayerPrefs.GetInt("Items",0);
        float itemsValue = PlayerPrefs.GetFloat("valueItems" + itemsNum.ToString(),0);


        // The level bonus is 150 times that value, twice the factor OpenCadeu uses.
        bonusValue = itemsValue * 150;
        Bonus.SetActive(true);

        // Each suffix has three branches sharing one divisor, so it covers a factor of 1000, and
        // the value is divided by its lower bound: K from 10^3, M 10^6, B 10^9, T 10^12, aa 10^15,
        // bb 10^18, cc 10^21, dd 10^24, and ee from 10^27 with no upper bound. For example,
        // 2,500,000 first matches >= 10^6 and shows as $2.50M.
        if (bonusValue >= 100000000000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (bonusValue >= 10000000000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (bonusValue >= 1000000000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000 * bbUnit)).ToString("F") + "ee";
        }

        else if (bonusValue >= 100000000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (bonusValue >= 10000000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (bonusValue >= 1000000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000000 * bbUnit)).ToString("F") + "dd";
        }

        else if (bonusValue >= 100000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (bonusValue >= 10000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (bonusValue >= 1000f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1000 * bbUnit)).ToString("F") + "cc";
        }

        else if (bonusValue >= 100f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (bonusValue >= 10f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (bonusValue >= 1f * bbUnit)
        {
            BonusValue.text = "$" + (bonusValue / (1 * bbUnit)).ToString("F") + "bb";
        }

        else if (bonusValue >= 100000000000000000f)
        {
            // aa values are divided by 10^15, so 3.2×10^16 shows as $32.00aa.
            BonusValue.text = "$" + (bonusValue / (1000000000000000f)).ToString("F") + "aa";
        }
        else if (bonusValue >= 10000000000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000000000f)).ToString("F") + "aa";
        }
        else if (bonusValue >= 1000000000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000000000f)).ToString("F") + "aa";
        }

        else if (bonusValue >= 100000000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000000f)).ToString("F") + "T";
        }
        else if (bonusValue >= 10000000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000000f)).ToString("F") + "T";
        }
        else if (bonusValue >= 1000000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000000f)).ToString("F") + "T";
        }

        else if (bonusValue >= 100000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000f)).ToString("F") + "B";
        }
        else if (bonusValue >= 10000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000f)).ToString("F") + "B";
        }
        else if (bonusValue >= 1000000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000000f)).ToString("F") + "B";
        }

        else if (bonusValue >= 100000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000f)).ToString("F") + "M";
        }
        else if (bonusValue >= 10000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000f)).ToString("F") + "M";
        }
        else if (bonusValue >= 1000000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000000f)).ToString("F") + "M";
        }

        else if (bonusValue >= 100000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000f)).ToString("F") + "K";
        }
        else if (bonusValue >= 10000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000f)).ToString("F") + "K";
        }
        else if (bonusValue >= 1000f)
        {
            BonusValue.text = "$" + (bonusValue / (1000f)).ToString("F") + "K";
        }
        else if (bonusValue < 1000)
        {
            // Below 1000 no suffix is added and "f0" rounds to a whole number, so 149.6 shows as
            // $150.
            BonusValue.text = "$" + bonusValue.ToString("f0");
        }

    }

    public void ClaimX3()
    {
        // Only Unity Ads under the "LevelX3" placement is tried; when it is not ready, nothing is
        // paid and the NoNetwork panel checks connectivity.
        if (Advertising.IsRewardedAdReady(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("LevelX3")))
        {
            Advertising.ShowRewardedAd(RewardedAdNetwork.UnityAds,AdPlacement.PlacementWithName("LevelX3"));
            // Subscribed after ShowRewardedAd, once; the handler removes itself first so a later
            // completion does not pay this bonus twice.
            Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
            Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;

        }

        else
        {
            DetectNetwork.GetComponent<NoNetwork>().DetectNetwork();
        }

    }
    /// <summary>
    /// Offline players, and online ones with no interstitial ready, get the bonus straight away;
    /// otherwise an interstitial plays first and the handler pays out on close.
    /// </summary>
    public void ClaimX1()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            float coinsCounter = PlayerPrefs.GetFloat("coinsCounter", 0);
            coinsCounter += bonusValue;

            PlayerPrefs.SetFloat("coinsCounter", coinsCounter);

            Claim();
        }


        else
        {
            // Online, the ad path runs only once the TutoCadeau key has reached 2; below that,
            // this method returns without paying or showing anything.
            if (PlayerPrefs.GetInt("TutoCadeau") >= 2)
            {
                // AdMob with the "Level" placement comes first, and Unity Ads with its default
                // placement is the fallback.
                if (Advertising.IsInterstitialAdReady(InterstitialAdNetwork.AdMob, AdPlacement.PlacementWithName("Level")))
                {
                    Advertising.ShowInterstitialAd(InterstitialAdNetwork.AdMob, AdPlacement.PlacementWithName("Level"));

                }

                else if (Advertising.IsInterstitialAdReady(InterstitialAdNetwork.UnityAds))
                {
                    Advertising.ShowInterstitialAd(InterstitialAdNetwork.UnityAds, AdPlacement.Default);
                }
                // With neither network ready, the bonus is paid at once, as offline.
                else
                {
                    PlayerPrefs.SetFloat("coinsCounter", PlayerPrefs.GetFloat("coinsCounter", 0) + bonusValue);
                    Claim();
                    return;
                }
                // Reached only after an interstitial was shown, because the branch with no ad
                // returns early.
                UnityAdsScript.pubReload = true;
                // Subscribed once, whatever the taps, for the interstitial just shown.
                Advertising.InterstitialAdCompleted -= InterstitialAdCompletedHandler;
                Advertising.InterstitialAdCompleted += InterstitialAdCompletedHandler;
            }
        }

    }

    /// <summary>
    /// Runs when EasyMobile reports an interstitial closed; it adds the 1x bonus, runs Claim and
    /// then unsubscribes, so the next interstitial does not pay again.
    /// </summary>
    void InterstitialAdCompletedHandler(InterstitialAdNetwork network, AdLocation location)
    {
        Debug.Log("Interstitial ad has been closed.");


        float coinsCounter = PlayerPrefs.GetFloat("coinsCounter", 0);
        coinsCounter += bonusValue;

        PlayerPrefs.SetFloat("coinsCounter", coinsCounter);

        Claim();

        Advertising.InterstitialAdCompleted -= InterstitialAdCompletedHandler;
    }

    void RewardedAdCompletedHandler(RewardedAdNetwork network, AdLocation location)
    {
        // Every rewarded completion reaches this handler while it is subscribed, so it returns
        // early for other placements such as "CadeauX3" and stays subscribed for its own.
        if (location.Name != "LevelX3") return;
        Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
        float coinsCounter = PlayerPrefs.GetFloat("coinsCounter", 0);
        // Triple payout: a bonus of 2,000 adds 6,000 to coinsCounter.
        coinsCounter += (bonusValue * 3);

        PlayerPrefs.SetFloat("coinsCounter", coinsCounter);
        UnityAdsScript.pubReload = true;

        Claim();

    }


    public void Claim()
    {
        // The level is reread from PlayerPrefs rather than taken from the field, then incremented
        // and saved before anything else.
        level = PlayerPrefs.GetInt("level");
        level++;

        PlayerPrefs.SetInt("level", level);

        // Sends the new level to the Facebook app-event log under level_achieved.
        FB.LogAppEvent("level_achieved", level);

        nbrCrush = PlayerPrefs.GetFloat("nbrCrush", 0);

        // The target grows by a step chosen from the new level: +50 up to 5, +100 up to 10, +200
        // up to 20, +500 up to 30, +700 up to 40, +1000 up to 50, and nothing after 50. From a
        // fresh target of 50, level 2 gives 100 and level 6 gives 350.
        if (level <= 5)
        {
            nbrCrush += 50;
        }

        else if (level <= 10)
        {
            nbrCrush += 100;
        }

        else if (level <= 20)
        {
            nbrCrush += 200;
        }

        else if (level <= 30)
        {
            nbrCrush += 500;
        }

        else if (level <= 40)
        {
            nbrCrush += 700;
        }

        else if (level <= 50)
        {
            nbrCrush += 1000;
        }





        PlayerPrefs.SetFloat("nbrCrush", nbrCrush);

        // Resetting the count here is what keeps Update from reopening LevelUp on the next frame.
        PlayerPrefs.SetInt("itemsCrush", 0);

        // The Animator is enabled before Play so the "Scenes" state runs even if the component was
        // disabled.
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().Play("Scenes");
        Bonus.SetActive(false);

        LevelUp.SetActive(false);

        CoinsRewardAnim.SetActive(true);
        CoinsRewardAnim.GetComponent<Animator>().Play("CoinsRewardAnim");

        // A Vib value of 0, which is also the default when the key is unset, turns haptics on; the
        // impact fires only where the iOS haptic plugin reports support.
        if (PlayerPrefs.GetInt("Vib", 0) == 0)
        {
            if (iOSHapticFeedback.Instance.IsSupported())
            {
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
            }
        }




        // Both tutorial objects are switched on together, at levels 4 and 25 only.
        if (level == 4 || level == 25)
        {
            Tuto.SetActive(true);
            Tuto5.SetActive(true);
        }


        //Unlock crushers
        if (level == 10)
        {
            // Sets the key "Achete2" to 1, logs unlocked_newCrusher and calls UnlockDay2 on the
            // main camera's DailyReward; level 30 does the same with "Achete6" and UnlockDay6.
            PlayerPrefs.SetInt("Achete" + 2, 1);
            FB.LogAppEvent("unlocked_newCrusher");
            Camera.main.GetComponent<DailyReward>().UnlockDay2();
        }

        if (level == 30)
        {
            PlayerPrefs.SetInt("Achete" + 6, 1);
            FB.LogAppEvent("unlocked_newCrusher");
            Camera.main.GetComponent<DailyReward>().UnlockDay6();
        }


        // Rerunning Start reloads level, nbrCrush and itemsCrush from the values just saved,
        // keeping the fields in step with PlayerPrefs.
        Start();
    }






    //Open Cadeau
    public void OpenCadeu()
    {
        int itemsNum = PlayerPrefs.GetInt("Items",0);
        float itemsValue = PlayerPrefs.GetFloat("valueItems" + itemsNum.ToString(),0);

        // Same item-value lookup as PassLevel, but at 75 times, half the level bonus.
        bonusCadeau = itemsValue * 75;

        BonusCadeau.SetActive(true);


        // Same suffix ladder as PassLevel, written to BonuscadeauValue; 750,000, for example,
        // shows as $750.00K.
        if (bonusCadeau >= 100000000000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (bonusCadeau >= 10000000000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000 * bbUnit)).ToString("F") + "ee";
        }
        else if (bonusCadeau >= 1000000000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000 * bbUnit)).ToString("F") + "ee";
        }

        else if (bonusCadeau >= 100000000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (bonusCadeau >= 10000000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000 * bbUnit)).ToString("F") + "dd";
        }
        else if (bonusCadeau >= 1000000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000 * bbUnit)).ToString("F") + "dd";
        }

        else if (bonusCadeau >= 100000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (bonusCadeau >= 10000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000 * bbUnit)).ToString("F") + "cc";
        }
        else if (bonusCadeau >= 1000f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000 * bbUnit)).ToString("F") + "cc";
        }

        else if (bonusCadeau >= 100f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (bonusCadeau >= 10f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1 * bbUnit)).ToString("F") + "bb";
        }
        else if (bonusCadeau >= 1f * bbUnit)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1 * bbUnit)).ToString("F") + "bb";
        }

        else if (bonusCadeau >= 100000000000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000000000f)).ToString("F") + "aa";
        }
        else if (bonusCadeau >= 10000000000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000000000f)).ToString("F") + "aa";
        }
        else if (bonusCadeau >= 1000000000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000000000f)).ToString("F") + "aa";
        }

        else if (bonusCadeau >= 100000000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000000f)).ToString("F") + "T";
        }
        else if (bonusCadeau >= 10000000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000000f)).ToString("F") + "T";
        }
        else if (bonusCadeau >= 1000000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000000f)).ToString("F") + "T";
        }

        else if (bonusCadeau >= 100000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000f)).ToString("F") + "B";
        }
        else if (bonusCadeau >= 10000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000f)).ToString("F") + "B";
        }
        else if (bonusCadeau >= 1000000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000000f)).ToString("F") + "B";
        }

        else if (bonusCadeau >= 100000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000f)).ToString("F") + "M";
        }
        else if (bonusCadeau >= 10000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000f)).ToString("F") + "M";
        }
        else if (bonusCadeau >= 1000000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000000f)).ToString("F") + "M";
        }

        else if (bonusCadeau >= 100000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000f)).ToString("F") + "K";
        }
        else if (bonusCadeau >= 10000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000f)).ToString("F") + "K";
        }
        else if (bonusCadeau >= 1000f)
        {
            BonuscadeauValue.text = "$" + (bonusCadeau / (1000f)).ToString("F") + "K";
        }
        else if (bonusCadeau < 1000)
        {
            BonuscadeauValue.text = "$" + bonusCadeau.ToString("f0");
        }



    }


    public void ClaimcadeauX3()
    {
        // Mirrors ClaimX3 for the "CadeauX3" placement, with its own handler so level and cadeau
        // rewards stay separate.
        if (Advertising.IsRewardedAdReady(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("CadeauX3")))
        {
            Advertising.ShowRewardedAd(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("CadeauX3"));

            Advertising.RewardedAdCompleted -= RewardedAdCompletedHandlerCadeau;
            Advertising.RewardedAdCompleted += RewardedAdCompletedHandlerCadeau;
        }

        else
        {
            DetectNetwork.GetComponent<NoNetwork>().DetectNetwork();
        }
    }

    void RewardedAdCompletedHandlerCadeau(RewardedAdNetwork network, AdLocation location)
    {
        if (location.Name != "CadeauX3") return;
        Advertising.RewardedAdCompleted -= RewardedAdCompletedHandlerCadeau;

        float coinsCounter = PlayerPrefs.GetFloat("coinsCounter", 0);

        // Triple payout: a cadeau bonus of 750,000 adds 2,250,000.
        coinsCounter += (bonusCadeau * 3);

        PlayerPrefs.SetFloat("coinsCounter", coinsCounter);

        UnityAdsScript.pubReload = true;

        ClaimCadeau();
    }

    /// <summary>
    /// Follows ClaimX1 with the AdMob "Cadeau" placement and the cadeau bonus. The bonus is paid at
    /// once when offline or when no interstitial is ready, otherwise after the interstitial;
    /// online, this happens only once TutoCadeau is at least 2.
    /// </summary>
    public void ClaimCadeauX1()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            float coinsCounter = PlayerPrefs.GetFloat("coinsCounter", 0);
            coinsCounter += bonusCadeau;

            PlayerPrefs.SetFloat("coinsCounter", coinsCounter);

            ClaimCadeau();
        }

        else
        {
            if (PlayerPrefs.GetInt("TutoCadeau") >= 2)
            {
                if (Advertising.IsInterstitialAdReady(InterstitialAdNetwork.AdMob, AdPlacement.PlacementWithName("Cadeau")))
                {
                    Advertising.ShowInterstitialAd(InterstitialAdNetwork.AdMob, AdPlacement.PlacementWithName("Cadeau"));

                }

                else if (Advertising.IsInterstitialAdReady(InterstitialAdNetwork.UnityAds))
                {
                    Advertising.ShowInterstitialAd(InterstitialAdNetwork.UnityAds, AdPlacement.Default);
                }
                else
                {
                    PlayerPrefs.SetFloat("coinsCounter", PlayerPrefs.GetFloat("coinsCounter", 0) + bonusCadeau);
                    ClaimCadeau();
                    return;
                }
                UnityAdsScript.pubReload = true;
                Advertising.InterstitialAdCompleted -= InterstitialAdCompletedHandlerCadeau;
                Advertising.InterstitialAdCompleted += InterstitialAdCompletedHandlerCadeau;
            }
        }
    }

    /// <summary>
    /// Pays the 1x cadeau bonus when an interstitial closes, then unsubscribes, as the level
    /// handler does.
    /// </summary>
    void InterstitialAdCompletedHandlerCadeau(InterstitialAdNetwork network, AdLocation location)
    {
        Debug.Log("Interstitial ad has been closed.");


        float coinsCounter = PlayerPrefs.GetFloat("coinsCounter", 0);
        coinsCounter += bonusCadeau;

        PlayerPrefs.SetFloat("coinsCounter", coinsCounter);

        ClaimCadeau();

        Advertising.InterstitialAdCompleted -= InterstitialAdCompletedHandlerCadeau;
    }

    /// <summary>
    /// Only closes the cadeau panel and plays the coin and haptic feedback. Unlike Claim, it leaves
    /// level, target and item count unchanged, so callers add the payout before calling it.
    /// </summary>
    public void ClaimCadeau()
    {
        BonusCadeau.SetActive(false);

        CoinsRewardAnim.SetActive(true);
        CoinsRewardAnim.GetComponent<Animator>().Play("CoinsRewardAnim");

        if (PlayerPrefs.GetInt("Vib", 0) == 0)
        {
            if (iOSHapticFeedback.Instance.IsSupported())
            {
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
            }

        }

    }


}
