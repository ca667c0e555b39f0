/*
 * Counts down a gift cooldown kept in PlayerPrefs and unlocks the gift button when it reaches
 * zero. Update writes the remaining time back every frame and shows it as HH:MM:SS. ClaimGift
 * grants 50 gems and restarts a 12-hour wait, and TimeRemove shortens the wait by the saved
 * "Total".
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class GiftTimer : MonoBehaviour
{
    public float giftTime;
    public GameObject Cadeau;
    public GameObject Gift;
    float Total;
    public Text uiText;
    int gemsCount;
    void Start()
    {


        uiText.color = Color.grey;
        gemsCount = PlayerPrefs.GetInt("gemsCount");
        if( gemsCount >= 500)
        {
            PlayerPrefs.SetInt("Achete" + 11, 1);
            Cadeau.SetActive(false);
        }
    }
    void Update()
    {
       
        giftTime = PlayerPrefs.GetFloat("giftTime");
        giftTime -= Time.deltaTime;
        PlayerPrefs.SetFloat("giftTime", giftTime);
        // The timer is clamped at 0, and this branch repeats every frame until ClaimGift restarts
        // the wait.
        if (giftTime <= 0)
        {
            

            giftTime = 0;
            PlayerPrefs.SetFloat("giftTime", giftTime);
            GetComponent<Button>().interactable = true;
            uiText.color = Color.white;
            uiText.enabled = false;
            GetComponent<Animator>().enabled = true;
        }


        // The int cast drops fractions, so 3725.9 s shows 01:02:05.
        string hours = ((int)giftTime / 3600).ToString("00");
        string minutes = (((int)giftTime / 60) % 60).ToString("00");
        string seconds = ((int)giftTime % 60).ToString("00");
        uiText.text = hours + ":" + minutes + ":" + seconds;

    }

    public void TimeRemove()
    {
        giftTime = PlayerPrefs.GetFloat("giftTime");
        Total = PlayerPrefs.GetFloat("Total");         
            // A result below zero is clamped by the next Update, which then unlocks the gift.
            giftTime -= Total;
            PlayerPrefs.SetFloat("giftTime", giftTime);
    }

    public void ClaimGift()
    {
        Gift.SetActive(true);
        Gift.GetComponent<Animator>().Play("GiftReward");
        gemsCount = PlayerPrefs.GetInt("gemsCount");
        gemsCount += 50;
        PlayerPrefs.SetInt("gemsCount", gemsCount);
        // Each claim made at 500 gems or more logs the unlock event again.
        if (gemsCount >= 500)
        {
            PlayerPrefs.SetInt("Achete" + 11, 1);
            FB.LogAppEvent("unlocked_newCrusher");
        }
        giftTime = 43200f; //12hours

        PlayerPrefs.SetFloat("giftTime", giftTime);
        GetComponent<Button>().interactable = false;
        uiText.enabled = true;
        uiText.color = Color.grey;
        GetComponent<Animator>().enabled = false;
        transform.localScale = new Vector3(0.61172f, 0.61172f, 0.61172f);
    }
}
