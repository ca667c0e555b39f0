using UnityEngine;

/**
 * \file              AdsSaw.cs
 * \date              2019/03/04 17:31:10
 * \brief             handle upgrading boost
 */
public class AdsSaw : MonoBehaviour {

    //! see the boost or not
    public int nbr;
    //! saw image
    public UnityEngine.UI.Image Saw;
    //! saw image to launch at first win of the crystal
    public Sprite SawSprite;
    //! text for the number of video to win
    public UnityEngine.UI.Text uiText;
    //! game node for the video
    public GameObject Vid;
    //! game node for black bacground
    public GameObject Fond;
    //! title of the node
    public UnityEngine.UI.Text Titre;
    //! number of crystal win
    private int sawVideo;
    //! number of video for one boost
    public int nbrVideo;
    //! game object for no network node
    public GameObject NoNetwork;
    //! color of the border node
    public Color SelectColor;
    //! name of the video ad placement at unity toolbar
    public string placementName;
    //! stop start from Update
    private bool stop = true;

    /**
     * \brief           initialize the saw sprite if the boost is bought, 
     *                  initialize the number of crytal win of the number of video to win
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
        sawVideo = PlayerPrefs.GetInt("sawVideo" + nbr);
        // Saw 0 is marked owned on the first start, so the default saw never needs videos.
        if (PlayerPrefs.GetInt("SawAchete" + 0) == 0)
        {
            PlayerPrefs.SetInt("SawAchete" + 0, 1);
        }
        // Ownership is stored per index in "SawAchete" + nbr; an owned saw switches to the
        // selectable layout.
        if (PlayerPrefs.GetInt("SawAchete" + nbr) == 1)
        {
            Saw.sprite = SawSprite;
            uiText.transform.localPosition = new Vector3(0, 0, 0);
            Vid.SetActive(false);
            Saw.color = Color.white;
            GetComponent<UnityEngine.UI.Button>().interactable = true;
            GetComponent<UnityEngine.UI.Image>().color = Color.white;
            uiText.text = "Select";
            Fond.SetActive(false);
            Titre.color = Color.white;
            // The selected saw gets SelectColor and cannot be clicked again.
            if (PlayerPrefs.GetInt("SelectSaw") == nbr)
            {
                GetComponent<UnityEngine.UI.Image>().color = SelectColor;
                GetComponent<UnityEngine.UI.Button>().interactable = false;
            }
            else
            {
                GetComponent<UnityEngine.UI.Image>().color = Color.white;
            }
        }
        else
        {
            // Shows progress, e.g. 2 of 5 videos watched gives "2/5".
            uiText.text = sawVideo + "/" + nbrVideo;
        }
    }

    /**
     * \brief           handle all important variable
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
        // The stop flag applies the owned layout once when ownership appears, not every frame.
        if (PlayerPrefs.GetInt("SawAchete" + (nbr)) >= 1 && stop == true)
        {
            Start();
            stop = false;
        }
        // Selecting another saw only writes "SelectSaw", so each owned saw that is not selected
        // resets its own highlight here.
        if (PlayerPrefs.GetInt("SelectSaw") != (nbr) && PlayerPrefs.GetInt("SawAchete" + (nbr)) >= 1)
        {
            GetComponent<UnityEngine.UI.Image>().color = Color.white;
            GetComponent<UnityEngine.UI.Button>().interactable = true;
        }
    }

    /**
     * \brief           add a video done to a boost
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void AddVideo()
    {
        // An owned saw is selected directly and no ad is shown.
        if (PlayerPrefs.GetInt("SawAchete" + nbr) == 1)
        {
            PlayerPrefs.SetInt("SelectSaw", nbr);
            Camera.main.GetComponent<SawSelecter>().Start();
            Start();
        }
        else if (EasyMobile.Advertising.IsRewardedAdReady(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName(placementName)))
        {
            EasyMobile.Advertising.ShowRewardedAd(EasyMobile.RewardedAdNetwork.UnityAds, EasyMobile.AdPlacement.PlacementWithName(placementName));
            EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
            EasyMobile.Advertising.RewardedAdCompleted += RewardedAdCompletedHandler;
        }
        else
        {
            NoNetwork.GetComponent<NoNetwork>().DetectNetwork();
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
        if (location.Name != placementName) return;
        // Unsubscribing first makes one completed ad count once for this subscription.
        EasyMobile.Advertising.RewardedAdCompleted -= RewardedAdCompletedHandler;
        // Reread the saved count so the increment builds on the persisted value.
        sawVideo = PlayerPrefs.GetInt("sawVideo" + nbr);
        sawVideo++;
        PlayerPrefs.SetInt("sawVideo" + nbr, sawVideo);
        // With nbrVideo 3, the third completed video unlocks the saw; >= keeps any later count
        // unlocked too.
        if (sawVideo >= nbrVideo)
        {
            PlayerPrefs.SetInt("SawAchete" + nbr, 1);
        }
        UnityAdsScript.pubReload = true;
        Start();
    }
}
