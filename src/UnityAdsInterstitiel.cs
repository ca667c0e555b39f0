/*
 * Counts down a radial timer image and logs an "ad_shown_interstitial" Facebook event each time it
 * runs out. The first countdown lasts 80 seconds while the "Tuto" pref is 0 and 30 seconds
 * otherwise; later ones last 60. While offline the image is hidden and the countdown pauses.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Facebook.Unity;

public class UnityAdsInterstitiel : MonoBehaviour
{

    string gameId = "YOUR_GAME_ID";

    public string placementId = "video";

    private float timer;
    private float startTimer;
    public Image timerImage;

    private bool initialise;

    public void Start()
    {
         if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            gameObject.SetActive(true);
        }
      

        if (PlayerPrefs.GetInt("Tuto") == 0 )
        {
            timer = 80;
            startTimer = 80;
        }
        else
        { 
            timer = 30;
            startTimer = 30;
        }
    }

    void Update()
    {
       if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            timerImage.enabled=false;
        }

        
               else
        {
            if (!initialise)
            {
                // On the first online frame Start runs again, which resets the countdown to its
                // initial length.
                Start();
                initialise = true;
            }
            timerImage.enabled = true;
            // The fill is the fraction of time left: 15 of 30 seconds shows half.
            timerImage.fillAmount = timer / startTimer;
            timer -= Time.deltaTime;

            if (timer <= 0)

            {
                timer = 60;

                startTimer = 60;

                timerImage.fillAmount=1;
                Facebook.Unity.FB.LogAppEvent ("ad_shown_interstitial");
                
            }
        }
    }
}
