/*
 * Shows progress as "videoVue/50" from the "videoVue" pref each frame until the "Achete13" flag is
 * set. The button component is fetched only while that flag is unset.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

[RequireComponent(typeof(Button))]
public class UnityAdsCrusher : MonoBehaviour
{
    public string placementId = "Crusher13";
    public int videoVue ;
    private Button adButton;

    public Text uiText;

    public GameObject NoNetwork;

    void Start()
    {
                videoVue=PlayerPrefs.GetInt("videoVue");

        if (PlayerPrefs.GetInt("Achete"+13)==0)
        {
        // Get the Button component on this GameObject:

        adButton = GetComponent<Button>();
        }
    }
    void Update()
    {
        // Re-read every frame, so counts saved elsewhere show at once.
        videoVue=PlayerPrefs.GetInt("videoVue");
        if (PlayerPrefs.GetInt("Achete"+13)==0)
        {
        uiText.text = videoVue +"/50";
        }
    }
}
