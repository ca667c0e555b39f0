/*
 * Counts down a static timer each frame and, when it expires, shows an interstitial ad, trying
 * AdMob's "Timer" placement before Unity Ads, then restarts at 60 seconds.
 */
using EasyMobile;
using Facebook.Unity;
using UnityEngine;

public class AdsTimer : MonoBehaviour {
    public static float timer;
    private float startTimer;

    // Start is called before the first frame update
    void Start () {
        // GetInt returns 0 for a missing key, so a fresh install waits 100 seconds before the
        // first ad instead of 30.
        if (PlayerPrefs.GetInt ("Tuto") == 0) {
            timer = 100;
            startTimer = 100;
        }
        else {
            timer = 30;
            startTimer = 30;
        }
    }

    // Update is called once per frame
    void Update () {
        // Returning early freezes the countdown while offline instead of letting it expire.
        if (Application.internetReachability == NetworkReachability.NotReachable) { Debug.Log ("Error. Check internet connection!"); return; }

        timer -= Time.deltaTime;
        if (timer <= 0) {
            if (PlayerPrefs.GetInt ("TutoCadeau") >= 2 && !UnityAdsScript.pubReload) {
                if (Advertising.IsInterstitialAdReady (InterstitialAdNetwork.AdMob, AdPlacement.PlacementWithName ("Timer"))) {
                    Advertising.ShowInterstitialAd (InterstitialAdNetwork.AdMob, AdPlacement.PlacementWithName ("Timer"));
                    FB.LogAppEvent ("ad_shown_interstitial");
                }
                else if (Advertising.IsInterstitialAdReady (InterstitialAdNetwork.UnityAds, AdPlacement.Default)) {
                    Advertising.ShowInterstitialAd (InterstitialAdNetwork.UnityAds, AdPlacement.Default);
                    FB.LogAppEvent ("ad_shown_interstitial");
                }
            }
            // This reset runs even when no ad was shown, so the next attempt comes 60 seconds
            // later.
            timer = 60;
            startTimer = 60;
        }
    }
}
