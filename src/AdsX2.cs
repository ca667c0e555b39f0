using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/**
 * \file              AdsX2.cs
 * \date              2019/03/04 17:31:10
 * \brief             handle double money
 */
public class AdsX2 : MonoBehaviour {

    //! now double money or not
    public static bool doubleMoney = false;
    //! text container
    public Text uiText;
    //! game object for network test
    public GameObject DetectNetwork;
    //! time left before reload time
    private float timeLeft;

    /**
     * \brief           initialize time left
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
        // An absent key reads as 0, so double money starts available.
        timeLeft = PlayerPrefs.GetFloat("timeX2");
    }

    /**
     * \brief           update time left, text, button interactable, animation before reset
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
        // Only read here; the label follows wherever "timeX2" is lowered.
        timeLeft = PlayerPrefs.GetFloat("timeX2");
        // Example: 95 seconds gives "1:35".
        string minutes = ((int)timeLeft / 60 % 60).ToString();
        string seconds = ((int)timeLeft % 60).ToString("00");

        if (timeLeft <= 0)
        {
            uiText.text = "2min";
            GetComponent<Button>().interactable = true;
            // doubleMoney follows the saved time every frame, so it turns off as soon as the key
            // reaches 0.
            doubleMoney = false;
            GetComponent<Animator>().enabled = true;
        }
        else
        {
            GetComponent<Animator>().enabled = false;
            doubleMoney = true;
            GetComponent<Button>().interactable = false;
            uiText.text = minutes + ":" + seconds;
        }
    }

    /**
     * \brief           Open ad video
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void OpenAds()
    {
        if (EasyMobile.Advertising.IsRewardedAdReady(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName("BonusX2")))
        {
            EasyMobile.Advertising.ShowRewardedAd(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName("BonusX2"));
            // The handler is attached once, whatever the taps, and removes itself after granting.
            EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
            EasyMobile.Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
        }
        else
        {
            DetectNetwork.GetComponent<NoNetwork>().DetectNetwork();
        }
    }

    /**
     * \brief           handler for video completed
     * \param[in]       network ad
     * \param[in]       location ad
     * \param[out]      void
     * \retval          void
     */
    void RewardedAdCompletedHandler(EasyMobile.RewardedAdNetwork network, EasyMobile.AdLocation location)
    {
        if (location.Name != "BonusX2") return;
        //unlock power
        UnlockPowerWithoutAds();
        EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
    }

    /**
     * \brief           start double money, set time, wait for, stop double money
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    IEnumerator DoubleMoney()
    {
        timeLeft = PlayerPrefs.GetFloat("timeX2");
        // Waits the freshly saved 120 seconds in scaled time, and stops early if the object is
        // deactivated.
        yield return new WaitForSeconds(timeLeft);
        doubleMoney = false;
    }

    /**
     * \brief           unlock without ad and set time
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void UnlockPowerWithoutAds()
    {
        doubleMoney = true;
        GetComponent<Button>().interactable = false;
        // 120 seconds matches the "2min" label.
        timeLeft = 120;
        PlayerPrefs.SetFloat("timeX2", timeLeft);
        StartCoroutine(DoubleMoney());
        UnityAdsScript.pubReload = true;
        Facebook.Unity.FB.LogAppEvent("rewarded_shown");
    }
}
