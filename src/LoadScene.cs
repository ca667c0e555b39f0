/*
 * Kept across scene loads, this runs the first-launch consent flow and then hands over to scene 1.
 * While the GDPR key is 0, it asks for notification consent and then shows the terms alert.
 * Accepting or denying there sets the key to 1, grants or revokes ad consent, initializes
 * EasyMobile, shows a bottom banner and loads scene 1. Later launches go straight to that last
 * step.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using EasyMobile;


public class LoadScene : MonoBehaviour {

    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(gameObject);
    }

    void Start () {
        // A missing GDPR key reads as 0, so a first launch always gets the prompts.
        if (PlayerPrefs.GetInt("GDPR") == 0)
        {
            NativeUI.AlertPopup alert = NativeUI.ShowTwoButtonAlert("Crush Master! Would Like To Send You Notifications", "Notifications may include alerts, sounds, and icon badges. These can be configured in Settings", "Allow", "Don't Allow");
            if (null != alert)
                alert.OnComplete += OnAlertCompleteHandler;
        }

        else
        {
            if (!RuntimeManager.IsInitialized())
            {
                RuntimeManager.Init();
            }

            Advertising.ShowBannerAd(BannerAdPosition.Bottom);

            SceneManager.LoadScene(1);
        }



    }

    // Update is called once per frame
    void Update () {

    }
    void OnAlertCompleteHandler(int buttonIndex)
    {
        // Index 0 is the first button ("Allow") and 1 the second; both go on to the terms alert.
        switch (buttonIndex)
        {
            case 0:
                Notifications.GrantDataPrivacyConsent();
                // Found by name with GameObject.Find, so objects named Notif1 and Notif2 must
                // exist in the current scene.
                GameObject.Find("Notif1").GetComponent<NotificationsAlert>().ScheduleLocalNotification();
                GameObject.Find("Notif2").GetComponent<NotificationsAlert>().ScheduleLocalNotification();

                Terms();



                break;
            case 1:
                Notifications.RevokeDataPrivacyConsent();
      
                Terms();

                break;
            default:
                break;
        }
    }
   

    #region TERMS-PRIVACY-ADS
    void Terms()
    {
        NativeUI.AlertPopup alert = NativeUI.ShowThreeButtonAlert("Important", "By choosing ACCEPT, I agree with the Terms of Use and Privacy Policy.", "ACCEPT", "Deny","Terms of Use");
        if (null != alert)
            alert.OnComplete += OnAlertCompleteHandlerTerms;
    }

    void OnAlertCompleteHandlerTerms(int buttonIndex)
    {

        switch (buttonIndex)
        {
            case 0:
                PlayerPrefs.SetInt("GDPR", 1);
                Advertising.GrantDataPrivacyConsent();



                if (!RuntimeManager.IsInitialized())
                {
                    RuntimeManager.Init();
                }

                Advertising.ShowBannerAd(BannerAdPosition.Bottom);
                SceneManager.LoadScene(1);


                break;
            case 1:
                // Deny also sets GDPR to 1, so the prompts are not shown again after either
                // answer.
                PlayerPrefs.SetInt("GDPR", 1);
                Advertising.RevokeDataPrivacyConsent();


                if (!RuntimeManager.IsInitialized())
                {
                    RuntimeManager.Init();
                }

                Advertising.ShowBannerAd(BannerAdPosition.Bottom);
                SceneManager.LoadScene(1);
                break;

                //Terms
            case 2:
                // Scene 0 brings its own loader, so this kept one goes.
                Destroy(gameObject);
                SceneManager.LoadScene(0);
                // GDPR stays 0 on this path, so the reloaded scene 0 asks again, while the terms
                // page opens outside the app.
                Application.OpenURL("https://www.gamestudio.example/terms-of-use");

                break;

            default:
                break;
        }
    }
    #endregion


}
