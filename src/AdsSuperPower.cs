using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

/**
 * \file              AdsSuperPower.cs
 * \date              2019/03/04 17:31:10
 * \brief             unlock super power touch by touch a TDV
 */
public class AdsSuperPower : MonoBehaviour {

    //! now super power
    public static bool superPower = false;
    //! children text container
    public Text uiText;
    //! game object for the machine
    public GameObject Machine;
    //! game opbject for special tuto
    public GameObject Tuto;
    //! game object for bonus menu
    public GameObject MenuBonus;
    //! game object for test no internet object
    public GameObject DetectNetwork;
    //! game object for special tuto
    public GameObject Vid;
    //! game object for special tuto
    public GameObject tuto;
    //! time left before reload super power time 
    private float timeLeft;
    //! time left for super power duration
    private float timeBonus;

    /**
     * \brief           initialize time left
     * \param[in]       void
     * \param[out]      void
     * \retval          void                  
     */
    void Start()
    {
        timeLeft = PlayerPrefs.GetFloat("timePower");
        // TutoCadeau below 2 means the free first use has not been taken yet.
        if (PlayerPrefs.GetInt("TutoCadeau") < 2)
        {
            tuto.SetActive(true);
        }
    }

    /**
     * \brief           update time left, super power duration time, text
     * \param[in]       void
     * \param[out]      void
     * \retval          void                  
     */
    void Update()
    {
        // Both keys are only read here; this script writes them in UnlockPowerWithoutAds but never
        // counts them down.
        timeLeft = PlayerPrefs.GetFloat("timePower");
        timeBonus = PlayerPrefs.GetFloat("timeBonus");
        string minutes = ((int)timeLeft / 60 % 60).ToString();
        string seconds = ((int)timeLeft % 60).ToString("00");

        if (timeLeft <= 0)
        {
            // After the tutorial the power costs a video, so the video icon shows; before it the
            // label reads FREE with no icon.
            if( PlayerPrefs.GetInt("TutoCadeau") >= 2)
            {
                uiText.text = "10s";
                GetComponent<Button>().interactable = true;
                Vid.SetActive(true);
                GetComponent<Animator>().enabled = true;
            }
            else
            {
                uiText.text = "FREE";
                Vid.SetActive(false);
                GetComponent<Animator>().enabled = true;
            }
        }
        else
        {
            
            if(timeBonus <= 0)
            {
                GetComponent<Button>().interactable = false;
                uiText.text = minutes + ":" + seconds;
                Vid.SetActive(true);
                GetComponent<Animator>().enabled = false;
            }
            else
            {
                GetComponent<Button>().interactable = false;
                uiText.text = minutes + ":" + seconds;
                Vid.SetActive(true);
                GetComponent<Animator>().enabled = false;
            }
        }
    }

    /**
     * \brief           open ad video
     * \param[in]       void
     * \param[out]      void
     * \retval          void                  
     */
    public void OpenAds()
    {
        // Before the tutorial is done, the first use is granted without an ad.
        if (PlayerPrefs.GetInt("TutoCadeau") >= 2)
        {
            if (EasyMobile.Advertising.IsRewardedAdReady(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName("SuperPower")))
            {
                EasyMobile.Advertising.ShowRewardedAd(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName("SuperPower"));
                EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
                EasyMobile.Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
            }
            else
            {
                DetectNetwork.GetComponent<NoNetwork>().DetectNetwork();
            }
        }
        else
        {
            UnlockPowerWithoutAds();
            // Hides the tuto object that Start turned on; Tuto, hidden in UnlockPowerWithoutAds,
            // is a separate field.
            tuto.SetActive(false);
            // UnlockPowerWithoutAds already writes 2 when the value is below 2; this repeats it
            // unconditionally.
            PlayerPrefs.SetInt("TutoCadeau", 2);
        }
    }

    /**
     * \brief           ad video handler after ad fineshed
     * \param[in]       network ad
     * \param[in]       location ad
     * \param[out]      void
     * \retval          void                  
     */
    void RewardedAdCompletedHandler(EasyMobile.RewardedAdNetwork network, EasyMobile.AdLocation location)
    {
        if (location.Name != "SuperPower") return;
        //unlock power
        UnlockPowerWithoutAds();
        EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
    }

    /**
     * \brief           start super power, wait for then stop super power
     * \param[in]       void
     * \param[out]      void
     * \retval          void                  
     */
    IEnumerator SuperPower()
    {
        // Five seconds matches the "timeBonus" value written in UnlockPowerWithoutAds.
        yield return new WaitForSeconds(5);
        // Restores the machine image colour once the power ends.
        Machine.GetComponent<Image>().color = Color.white;
        superPower = false;
    }

    /**
     * \brief           unlock super power without ads
     * \param[in]       void
     * \param[out]      void
     * \retval          void                  
     */
    public void UnlockPowerWithoutAds()
    {
        PlayerPrefs.SetFloat("timeBonus", 5);
        if (PlayerPrefs.GetInt("TutoCadeau") < 2)
        {
            Tuto.SetActive(false);
            PlayerPrefs.SetInt("TutoCadeau", 2);
        }
        superPower = true;
        GetComponent<Button>().interactable = false;
        // 180 seconds of cooldown before the power can be used again.
        timeLeft = 180;
        PlayerPrefs.SetFloat("timePower", timeLeft);
        Machine.GetComponent<Animator>().Play("SuperPower");
        StartCoroutine(SuperPower());
        UnityAdsScript.pubReload = true;
        MenuBonus.SetActive(false);
        FB.LogAppEvent("rewarded_shown");
    }

}
