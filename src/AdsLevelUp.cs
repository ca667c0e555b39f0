using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * \file              AdsLevelUp.cs
 * \date              2019/03/04 17:31:10
 * \brief             Handle level up
 */
public class AdsLevelUp : MonoBehaviour {

    //! now level up
    public static bool levelUp = false;
    //! display time text
    public Text uiText;
    //! game node for test network
    public GameObject DetectNetwork;
    //! time left of the level up boost
    private float timeLeft;

    /**
     * \brief           initialize time left from PlayerPrefs
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
        // An absent key reads as 0, so a fresh install starts with the boost available.
        timeLeft = PlayerPrefs.GetFloat("timeLevel");
    }

    /**
     * \brief           initialize level up yes or not, update time left, update text
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
        // This script never counts the key down; it only reads it every frame, so the label
        // follows whatever lowers "timeLevel".
        timeLeft = PlayerPrefs.GetFloat("timeLevel");
        // Example: 125.4 seconds shows minutes "2" and seconds "05", giving "2:05".
        string minutes = ((int)timeLeft / 60 % 60).ToString();
        string seconds = ((int)timeLeft % 60).ToString("00");

        // Zero or below means the boost is over and can be taken again with an ad.
        if (timeLeft <= 0)
        {
            uiText.text = "3min";
            GetComponent<Button>().interactable = true;
            levelUp = false;
            GetComponent<Animator>().enabled = true;
        }
        else
        {
            GetComponent<Button>().interactable = false;
            uiText.text = minutes + ":" + seconds;
            levelUp = true;
            GetComponent<Animator>().enabled = false;
        }
    }

    /**
     * \brief           open video ad
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void OpenAds()
    {
        if (EasyMobile.Advertising.IsRewardedAdReady(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName("BonusLevel")))
        {
            EasyMobile.Advertising.ShowRewardedAd(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName("BonusLevel"));
            EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
            EasyMobile.Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
        }
        else
        {
            DetectNetwork.GetComponent<NoNetwork>().DetectNetwork();
        }
    }

    /**
     * \brief           handler completed video
     * \param[in]       network ad
     * \param[in]       location ad
     * \param[out]      void
     * \retval          void
     */
    void RewardedAdCompletedHandler(EasyMobile.RewardedAdNetwork network, EasyMobile.AdLocation location)
    {
        if (location.Name != "BonusLevel") return;
        //unlock power
        UnlockPowerWithoutAds();
        EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
    }

    /**
     * \brief           Start now level up, wait for, stop level up
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    IEnumerator LevelUp()
    {
        timeLeft = PlayerPrefs.GetFloat("timeLevel");
        // While this component is enabled, Update rewrites levelUp from the saved time every
        // frame, so the end of this wait only matters when Update is not running.
        yield return new WaitForSeconds(timeLeft);
        levelUp = false;
    }

    /**
     * \brief           unlock super power and start a timer before loose
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void UnlockPowerWithoutAds()
    {
        levelUp = true;
        GetComponent<Button>().interactable = false;
        // 180 seconds matches the "3min" label; saving it lets Update and later launches see the
        // running boost.
        timeLeft = 180;
        PlayerPrefs.SetFloat("timeLevel", timeLeft);
        StartCoroutine(LevelUp());
        UnityAdsScript.pubReload = true;

        // All three boosts log this same event name.
        Facebook.Unity.FB.LogAppEvent("rewarded_shown");
    }
}
