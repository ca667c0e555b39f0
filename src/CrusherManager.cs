/*
 * Drives one crusher button in a shop, identified by nbr. Its "Achete"+nbr key marks it unlocked,
 * and the "Select" key marks the chosen crusher. Start restyles an unlocked button, gives crushers
 * 10 to 13 their own title and sprite, and tints the selected one and stops it taking clicks.
 * Update calls Start once when the button first shows as unlocked, and re-enables it when another
 * crusher is selected. Select either saves the choice or shows the unlock goal; crusher 12 unlocks
 * after opening a Facebook page, and crusher 13 after 50 completed rewarded ads.
 */
using UnityEngine;
using System.Collections;
using EasyMobile;
using Facebook.Unity;
using UnityEngine.UI;
using System.Collections.Generic;

public class CrusherManager : MonoBehaviour
{
    public int nbr;
    public Text uiText;
    private int level;

    private int day;
    public Color SelectColor;
    public GameObject Tuto;
    public Text textTuto;
    public Text Day;
    public Image Crusher;
    public Sprite GoldenCrusher;
    public Text Titre;
    public GameObject Fond;
    public GameObject Gems;
    public GameObject NoNetwork;

    private bool stop = true;
    private bool leftApp;

   
    private int gemsCount;

    // Use this for initialization
    void Start()
    {
        day = PlayerPrefs.GetInt("day");
        level = PlayerPrefs.GetInt("level");
        gemsCount = PlayerPrefs.GetInt("gemsCount");

        // Crusher 0 is unlocked on first run, so it starts out selectable.
        if (PlayerPrefs.GetInt("Achete" + 0) == 0)
        {
            PlayerPrefs.SetInt("Achete" + 0, 1);
        }

        // Locked buttons are left as they are; the unlocked look is applied here and never undone.
        if (PlayerPrefs.GetInt("Achete" + nbr) >= 1)
        {
            if (nbr == 10)
            {
                Crusher.sprite = GoldenCrusher;
                Titre.text = "GOLDEN";
            }

            if (nbr == 11)
            {
                Crusher.sprite = GoldenCrusher;
                Titre.text = "GIFT";
                // GIFT, LIKE and NUCLEAR hide the gem icon and centre the label.
                uiText.transform.localPosition = new Vector3(0, 0, 0);
                Gems.SetActive(false);
            }

            if (nbr == 12)
            {
                Crusher.sprite = GoldenCrusher;
                Titre.text = "LIKE";
                uiText.transform.localPosition = new Vector3(0, 0, 0);
                Gems.SetActive(false);
            }

            if (nbr == 13)
            {
                Crusher.sprite = GoldenCrusher;
                Titre.text = "NUCLEAR";
                uiText.transform.localPosition = new Vector3(0, 0, 0);
                Gems.SetActive(false);
            }

            Crusher.color = Color.white;
            GetComponent<Button>().interactable = true;
            GetComponent<Image>().color = Color.white;
            uiText.text = "Select";
            Fond.SetActive(false);
            Titre.color = Color.white;

            // The selected crusher gets SelectColor and stops taking clicks, so it cannot be
            // chosen again.
            if (PlayerPrefs.GetInt("Select") == nbr)
            {
                GetComponent<Image>().color = SelectColor;
                GetComponent<Button>().interactable = false;

            }
            else
            {
                GetComponent<Image>().color = Color.white;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        level = PlayerPrefs.GetInt("level");
        day = PlayerPrefs.GetInt("day");
        gemsCount = PlayerPrefs.GetInt("gemsCount");

        if (PlayerPrefs.GetInt("Achete" + nbr) >= 1)
        {
            // stop makes Update run Start only once, on the first frame it finds this crusher
            // unlocked, for example right after an unlock saved during play.
            if (stop)
            {
                Start();
                stop = false;
            }
           
        }

        // While another crusher is selected, this one is set white and clickable again every
        // frame.
        if (PlayerPrefs.GetInt("Select") != nbr && PlayerPrefs.GetInt("Achete" + nbr) >= 1)
        {
            gameObject.GetComponent<Image>().color = Color.white;
            GetComponent<Button>().interactable = true;
        }
    }

    public void Select()
    {
        gemsCount = PlayerPrefs.GetInt("gemsCount");


        if (PlayerPrefs.GetInt("Achete" + nbr) >= 1)
        {
            // The choice is saved before Start runs, so Start's check sees it and marks this
            // button as selected.
            PlayerPrefs.SetInt("Select", nbr);
            Start();
            Camera.main.GetComponent<CrusherSelecter>().Start();
        }

        else
        {
            Tuto.SetActive(true);
            // Goals by crusher: 1 uses the singular "day", 2 and 6 are levels, 4 and 8 are crushed
            // items, and 11 is gems. Any other number falls through to the consecutive-days text
            // at the end.
            if (nbr == 1)
            {
                textTuto.text = "Play " + nbr + " consecutive day";
                Day.text = day + "/" + nbr;
            }

            else if (nbr == 2)
            {
                textTuto.text = "Reach level 10";
                Day.text = PlayerPrefs.GetInt("level") + "/10";
            }

            else if (nbr == 4)
            {
                textTuto.text = "Break 50000 items";
                Day.text = PlayerPrefs.GetInt("itemsCrushed") + "/50000";
            }

            else if (nbr == 6)
            {
                textTuto.text = "Reach level 30";
                Day.text = PlayerPrefs.GetInt("level") + "/30";
            }

            else if (nbr == 8)
            {
                textTuto.text = "Break 500000 items";
                Day.text = PlayerPrefs.GetInt("itemsCrushed") + "/500000";
            }

            else if (nbr == 11)
            {
                textTuto.text = "Claim " + 500 + " gems with gift";
                Day.text = gemsCount + "/500";
            }

            else if (nbr == 12)
            {
                Tuto.SetActive(false);
                StartCoroutine(Like());
            }

            else if (nbr == 13)
            {
                Tuto.SetActive(false);

               if (Advertising.IsRewardedAdReady(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("Crusher13")))
                {
                    Advertising.ShowRewardedAd(RewardedAdNetwork.UnityAds, AdPlacement.PlacementWithName("Crusher13"));

                    // Listens for the ad finish event
                    Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
                    Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
                }

                else
                {
                    NoNetwork.GetComponent<NoNetwork>().DetectNetwork();
                }
            }

            else
            {
                textTuto.text = "Play " + nbr + " consecutive days";
                Day.text = day + "/" + nbr;
            }
        }
    }

    private void RewardedAdCompletedHandler(RewardedAdNetwork network, AdLocation location)
    {
        // Completions from other placements are ignored and keep the subscription; a matching one
        // removes it, so each show subscribes again.
        if (location.Name != "Crusher13") return;
        Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;

        int videoVue = PlayerPrefs.GetInt("videoVue");
        videoVue++;
        PlayerPrefs.SetInt("videoVue", videoVue);
        // Tells CoinsRewardInternet to skip the offline-reward check when the game resumes.
        UnityAdsScript.pubReload = true;

        // videoVue counts completed views across sessions; the 50th view unlocks crusher 13, and
        // Start refreshes the button.
        if (videoVue >= 50)
        {
            PlayerPrefs.SetInt("Achete" + 13, 1);

          

            Start();
        }
    }
    IEnumerator Like()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Error. Check internet connection!");
            NoNetwork.GetComponent<NoNetwork>().DetectNetwork();
        }

        else
        {
            // If the page app opens, the game is paused, OnApplicationPause sets leftApp, and the
            // browser fallback is skipped. A pause before this tap does not count.
            leftApp = false;
            Application.OpenURL("fb://profile/100000000000000");

            // Allows one second for the page app to take focus before deciding.
            yield return new WaitForSeconds(1.0f);

            if (leftApp)
            {
                leftApp = false;
            }
            else
            {
                Application.OpenURL("https://www.facebook.com/Welrozo-100000000000000");
            }

            // The unlock is saved two seconds later, whichever page was opened, and an app event
            // is logged with the Facebook SDK.
            yield return new WaitForSeconds(2.0f);

            PlayerPrefs.SetInt("Achete" + 12, 1);
            FB.LogAppEvent(
            "unlocked_newCrusher",
            null,
            null
            );
        }
    }

    /// <summary>
    /// The method takes no flag, so any pause message sets leftApp, whether the game is leaving or
    /// coming back.
    /// </summary>
    void OnApplicationPause()
    {
        leftApp = true;
    }
}
