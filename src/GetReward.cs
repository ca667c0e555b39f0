/*
 * Shows the pending coin reward on a button as a dollar amount with a magnitude suffix, and pays
 * it into the saved coin total. The reward is paid once through Claim, or tripled after a rewarded
 * ad. Only the object named CLAIMX3 wires its button to ShowAd, which either plays the ClaimX3
 * rewarded ad through EasyMobile or asks the NoNetwork component to check the connection. Both
 * payment paths read coinsReward and coinsCounter from PlayerPrefs, add the payout and zero the
 * reward. They then rerun Start to redraw the label, play the coin animation, vibrate when "Vib"
 * is 0 and call SaveAfterReward on the main camera.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using EasyMobile;

[RequireComponent(typeof(Button))]
public class GetReward : MonoBehaviour
{
    private Button adButton;
    public Text uiText;
    float coinsCounter;
    float coinsReward;
    public GameObject CoinsRewardAnim;
    public GameObject CoinsReward;
    public Text ClaimX2Text;
    public GameObject DetectNetwotk;
    float bbUnit;

    public void Start()
    {
        // The !adButton test lets Claim and the ad handler call Start again to redraw the label
        // without adding a second click listener.
        if (gameObject.name == "CLAIMX3" && !adButton)
        {
            adButton = GetComponent<Button>();
            if (adButton)
                adButton.onClick.AddListener(ShowAd);
        }

        coinsReward = PlayerPrefs.GetFloat("coinsReward");
        coinsCounter = PlayerPrefs.GetFloat("coinsCounter");

        // bbUnit is 1e18. Thresholds above it scale past the named suffixes: 2.5e21 shows as
        // "$2.50cc" (2.5e21 / 1e21).
        bbUnit = 1000000000000000000f;
        // Each suffix covers three decades with one divisor, and the tests are strict, so exactly
        // 1000 shows "$1000" while 1001 shows "$1.00K". For example, 2,500,000 is above 1e6, is
        // divided by 1e6 and shows "$2.50M".
        if (coinsReward > 100000000000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000000000f * bbUnit)).ToString("F") + "ee";
        }
        else if (coinsReward > 10000000000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000000000f * bbUnit)).ToString("F") + "ee";
        }
        else if (coinsReward > 1000000000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000000000f * bbUnit)).ToString("F") + "ee";
        }
        else if (coinsReward > 100000000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000000f * bbUnit)).ToString("F") + "dd";
        }
        else if (coinsReward > 10000000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000000f * bbUnit)).ToString("F") + "dd";
        }
        else if (coinsReward > 1000000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000000f * bbUnit)).ToString("F") + "dd";
        }
        else if (coinsReward > 100000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000f * bbUnit)).ToString("F") + "cc";
        }
        else if (coinsReward > 10000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000f * bbUnit)).ToString("F") + "cc";
        }
        else if (coinsReward > 1000f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1000f * bbUnit)).ToString("F") + "cc";
        }
        else if (coinsReward > 100f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1f * bbUnit)).ToString("F") + "bb";
        }
        else if (coinsReward > 10f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1f * bbUnit)).ToString("F") + "bb";
        }
        else if (coinsReward > 1f * bbUnit)
        {
            uiText.text = "$" + (coinsReward / (1f * bbUnit)).ToString("F") + "bb";
        }
        else if (coinsReward > 100000000000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000000000f).ToString("F") + "aa";
        }
        else if (coinsReward > 10000000000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000000000f).ToString("F") + "aa";
        }
        else if (coinsReward > 1000000000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000000000f).ToString("F") + "aa";
        }
        else if (coinsReward > 100000000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000000f).ToString("F") + "T";
        }
        else if (coinsReward > 10000000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000000f).ToString("F") + "T";
        }
        else if (coinsReward > 1000000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000000f).ToString("F") + "T";
        }
        else if (coinsReward > 100000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000f).ToString("F") + "B";
        }
        else if (coinsReward > 10000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000f).ToString("F") + "B";
        }
        else if (coinsReward > 1000000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000000f).ToString("F") + "B";
        }
        else if (coinsReward > 100000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000f).ToString("F") + "M";
        }
        else if (coinsReward > 10000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000f).ToString("F") + "M";
        }
        else if (coinsReward > 1000000f)
        {
            uiText.text = "$" + (coinsReward / 1000000f).ToString("F") + "M";
        }
        else if (coinsReward > 100000f)
        {
            uiText.text = "$" + (coinsReward / 1000f).ToString("F") + "K";
        }
        else if (coinsReward > 10000f)
        {
            uiText.text = "$" + (coinsReward / 1000f).ToString("F") + "K";
        }
        else if (coinsReward > 1000f)
        {
            uiText.text = "$" + (coinsReward / 1000f).ToString("F") + "K";
        }
        else if (coinsReward <= 1000f)
        {
            uiText.text = "$" + (coinsReward).ToString("f0");
        }
    }

    void Update()
    {
        // Only the CLAIMX3 object touches the claim label; every other object returns at once.
        if (gameObject.name == "CLAIMX3")
        {
            if (EasyMobile.Advertising.IsRewardedAdReady(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("ClaimX3")))
            {
                ClaimX2Text.text = "CLAIM X3";
            }
            else
            {
                ClaimX2Text.text = "CLAIM X3";
            }
        }
        else
        return;
    }

    /// <summary>
    /// The completion handler is added only when an ad is shown, at most once, and removes itself
    /// when the "ClaimX3" ad completes; other ads leave it waiting.
    /// </summary>
    void ShowAd()
    {
        if (EasyMobile.Advertising.IsRewardedAdReady(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("ClaimX3")))
        {
            EasyMobile.Advertising.ShowRewardedAd(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("ClaimX3"));

            Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
            Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
            
        }
        else
        {
            DetectNetwotk.GetComponent<NoNetwork>().DetectNetwork();
        }
    }

    void RewardedAdCompletedHandler(RewardedAdNetwork network, AdLocation location)
    {
        if (location.Name != "ClaimX3") return;
        // Be sure to unsubcribe when no longer needed to avoid being bothered by irrelevant events that you don't want to handle.
            Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
        Debug.Log("Rewarded ad has completed. The user should be rewarded now.");
        coinsReward = PlayerPrefs.GetFloat("coinsReward");
        coinsCounter = PlayerPrefs.GetFloat("coinsCounter");
        // The ad triples the payout, so a reward of 1200 adds 3600 to coinsCounter.
        coinsCounter += coinsReward * 3;
        PlayerPrefs.SetFloat("coinsCounter", coinsCounter);
        // The reward is zeroed before Start runs, so the redrawn label reads "$0".
        PlayerPrefs.SetFloat("coinsReward", 0);
        Start();
        CoinsRewardAnim.SetActive(true);
        CoinsRewardAnim.GetComponent<Animator>().Play("CoinsRewardAnim");
        CoinsReward.SetActive(false);

        // Of the two payment paths, only the ad path sets UnityAdsScript.pubReload.
        UnityAdsScript.pubReload = true;
        // "Vib" reads 0 when it was never saved, so vibration is on by default. Haptic feedback is
        // used where supported, and Handheld.Vibrate otherwise.
        if (PlayerPrefs.GetInt("Vib") == 0)
        {
            if (iOSHapticFeedback.Instance.IsSupported())
            {
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Warning);
            }
            else
            {
                Handheld.Vibrate();
            }
        }
        // This needs a CoinsRewardInternet component on the camera tagged MainCamera.
        Camera.main.GetComponent<CoinsRewardInternet>().SaveAfterReward();
    }

    public void Claim()
    {
        // Claim takes the same steps as the ad handler but pays the reward once, so a reward of
        // 1200 adds 1200.
        coinsReward = PlayerPrefs.GetFloat("coinsReward");
        coinsCounter = PlayerPrefs.GetFloat("coinsCounter");
        coinsCounter += coinsReward;
        PlayerPrefs.SetFloat("coinsCounter", coinsCounter);
        PlayerPrefs.SetFloat("coinsReward", 0);
        Start();
        CoinsRewardAnim.SetActive(true);
        CoinsRewardAnim.GetComponent<Animator>().Play("CoinsRewardAnim");
        CoinsReward.SetActive(false);

        if (PlayerPrefs.GetInt("Vib") == 0)
        {
            if (iOSHapticFeedback.Instance.IsSupported())
            {
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Warning);
            }
            else
            {
                Handheld.Vibrate();
            }
        }
        Camera.main.GetComponent<CoinsRewardInternet>().SaveAfterReward();
    }
}
