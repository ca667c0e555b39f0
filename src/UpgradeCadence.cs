/*
 * Runs a per-stage upgrade that shortens the cadence time shown as "1 / Xs". Its price and time
 * are kept in the "priceCadence"+stage and "timeCadence"+stage prefs. Start seeds missing values,
 * copies unsuffixed keys into stage 0, and writes the price label with a short suffix, or MAX once
 * the time reaches 0.1–0.2 s. Update enables and colours the button each frame from the saved
 * coins. Buy spends the coins, raises the price, cuts the time by 0.1 s, saves everything and
 * calls Start to redraw.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeCadence : MonoBehaviour
{
    public Text priceCadenceText;
    public Text timeCadenceText;
    float priceCadence;
    float timeCadence;
    /// <summary>
    /// Set to 1e18, the base of the "bb" tier; the higher tiers step up by 1000 from it.
    /// </summary>
    float bbUnit;
    public GameObject Dollar;
    public GameObject Cadence;
    public GameObject Tuto1;
    public GameObject Tuto2;
    public GameObject Button1;
    public GameObject Button2;
    public GameObject Menu;
    public Color Desactive;
    public Color Desactive2;
    public Color Yellow;
    public GameObject Particules;
    public GameObject Titre;
    public int stage;
    void Start()

    {
         // If stage 0 has no time yet, the unsuffixed keys are copied into the stage-0 keys. On a
         // fresh install both read 0, and the defaults below fill them in.
         if (PlayerPrefs.GetFloat("timeCadence"+0) <= 0)
        {
        PlayerPrefs.SetFloat ("priceCadence"+0, PlayerPrefs.GetFloat("priceCadence"));
        PlayerPrefs.SetFloat ("timeCadence"+0, PlayerPrefs.GetFloat("timeCadence"));
        }     
        bbUnit = Mathf.Pow(10,18);

        timeCadence=PlayerPrefs.GetFloat("timeCadence"+stage);
        priceCadence=PlayerPrefs.GetFloat("priceCadence"+stage);

        // Missing prices start at 10 on stage 0 and 1000 on stage 1; any other stage keeps 0.
        if (priceCadence <=0)
        {
            if (stage==0)
            {   
                priceCadence = 10;
            }
            else if (stage==1)
            {
                priceCadence = 1000;
            }
        PlayerPrefs.SetFloat("priceCadence"+stage,priceCadence);
        }

         // A missing time starts at 3 seconds, shown as "1 / 3.0s".
         if (timeCadence <=0)
        {
        timeCadence =3;

        PlayerPrefs.SetFloat("timeCadence"+stage,timeCadence);
        }
        priceCadenceText.text ="$" + priceCadence;
        timeCadenceText.text ="1 / "+timeCadence.ToString("f1")+"s";

        

        // A window is tested rather than an exact 0.1 because subtracting 0.1 as a float drifts;
        // from 3.0, the time enters it after 28 or 29 buys, depending on rounding. This state
        // disables the button and hides the dollar icon.
        if (timeCadence >=0.1f && timeCadence <=0.2f){

            priceCadenceText.text ="MAX";
            Dollar.SetActive(false);

            GetComponent<Button>().interactable = false;

        }

        
        else if (priceCadence >1e11f*bbUnit){
            // The ladder tests from the largest tier down, and each suffix covers three powers of
            // ten and divides by its base: K 1e3, M 1e6, B 1e9, T 1e12, aa 1e15, bb 1e18, cc 1e21,
            // dd 1e24, ee 1e27. Anything above 1e27 uses "ee", so 1e30 shows as 1000 ee.
            priceCadenceText.text ="$"+(priceCadence/(1e9f * bbUnit)).ToString("F") + "ee" ;
        }
        else if (priceCadence >1e10f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e9f * bbUnit)).ToString("F") + "ee" ;
        }
        else if (priceCadence >1e9f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e9f*bbUnit)).ToString("F") + "ee" ;
        }
        else if (priceCadence >1e8f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e6f*bbUnit)).ToString("F") + "dd" ;
        }
        else if (priceCadence >1e7f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e6f*bbUnit)).ToString("F") + "dd" ;
        }
        else if (priceCadence >1e6f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e6f*bbUnit)).ToString("F") + "dd" ;
        }
        else if (priceCadence >1e5f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e3f*bbUnit)).ToString("F") + "cc" ;
        }
        else if (priceCadence >1e4f*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e3f*bbUnit)).ToString("F") + "cc" ;
        }
        else if (priceCadence >1000*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1e3f*bbUnit)).ToString("F") + "cc" ;
        }
        else if (priceCadence > 100*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1*bbUnit)).ToString("F") + "bb" ;
        }
        else if (priceCadence > 10*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1*bbUnit)).ToString("F") + "bb" ;
        }
        else if (priceCadence > 1*bbUnit){
            priceCadenceText.text ="$"+(priceCadence/(1*bbUnit)).ToString("F") + "bb" ;
        }
        else if (priceCadence > 1e17f){
            priceCadenceText.text ="$"+(priceCadence/(1e15f)).ToString("F") + "aa" ;
        }
        else if (priceCadence > 1e16f){
            priceCadenceText.text ="$"+(priceCadence/(1e15f)).ToString("F") + "aa" ;
        }
        else if (priceCadence > 1e15f){
            priceCadenceText.text ="$"+(priceCadence/(1e15f)).ToString("F") + "aa" ;
        }
        else if (priceCadence > 1e14f){
            priceCadenceText.text ="$"+(priceCadence/(1e12f)).ToString("F") + "T" ;
        }
        else if (priceCadence > 1e13f){
            priceCadenceText.text ="$"+(priceCadence/(1e12f)).ToString("F") + "T" ;
        }
        else if (priceCadence > 1e12f){
            priceCadenceText.text ="$"+(priceCadence/(1e12f)).ToString("F") + "T" ;
        }
        else if (priceCadence > 1e11f){
            priceCadenceText.text ="$"+(priceCadence/(1e9f)).ToString("F") + "B" ;
        }
        else if (priceCadence > 1e10f){
            priceCadenceText.text ="$"+(priceCadence/(1e9f)).ToString("F") + "B" ;
        }
        else if (priceCadence > 1e9f){
            priceCadenceText.text ="$"+(priceCadence/(1e9f)).ToString("F") + "B" ;
        }
        else if (priceCadence > 1e8f){
            priceCadenceText.text ="$"+(priceCadence/(1e6f)).ToString("F") + "M" ;
        }
        else if (priceCadence > 1e7f){
            priceCadenceText.text ="$"+(priceCadence/(1e6f)).ToString("F") + "M" ;
        }
        else if (priceCadence > 1e6f){
            // For example, 2500000 exceeds 1e6 and is divided by 1e6; with "F" giving two decimals
            // in common cultures, it shows "$2.50M".
            priceCadenceText.text ="$"+(priceCadence/(1e6f)).ToString("F") + "M" ;
        }
        else if (priceCadence > 1e5f){
            priceCadenceText.text ="$"+(priceCadence/(1e3f)).ToString("F") + "K" ;
        }
        else if (priceCadence > 1e4f){
            priceCadenceText.text ="$"+(priceCadence/(1e3f)).ToString("F") + "K" ;
        }
        else if (priceCadence > 1000){
            priceCadenceText.text ="$"+(priceCadence/(1e3f)).ToString("F") + "K" ;
        }

        else if (priceCadence < 1000)
        {
            // Below 1000 the price shows without decimals, e.g. "$10". A price of exactly 1000,
            // the stage-1 default, matches no branch, so the "$1000" written earlier stays.
            priceCadenceText.text ="$"+priceCadence.ToString("f0");
        }
    }

    void Update()
    {
        float coins= PlayerPrefs.GetFloat("coinsCounter");
          // The price is re-read every frame, but timeCadence is the field last set by Start or
          // Buy.
          priceCadence=PlayerPrefs.GetFloat("priceCadence"+stage);

        // Above 0.2, the MAX range of Start and Buy, and with enough coins the button is enabled.
        if (coins>=priceCadence && timeCadence > 0.2f){

        GetComponent<Button>().interactable = true;
        GetComponent<Image>().color =Yellow;
        priceCadenceText.color=Color.black;
        Dollar.GetComponent<Image>().color=Color.white;
        Titre.GetComponent<Text>().color=Yellow;
        }else {
        // Too few coins or a maxed time greys out the button, its label, the dollar icon and the
        // title.
        GetComponent<Button>().interactable = false;
        GetComponent<Image>().color = Color.grey;
        priceCadenceText.color=Desactive2;
        Dollar.GetComponent<Image>().color=Desactive;
        Titre.GetComponent<Text>().color=Color.white;
        }

        
    }

    public void Buy(){
        
        float coins= PlayerPrefs.GetFloat("coinsCounter");
        timeCadence=PlayerPrefs.GetFloat("timeCadence"+stage);
        priceCadence=PlayerPrefs.GetFloat("priceCadence"+stage);

        // A maxed upgrade returns before Start is called, so nothing is redrawn.
        if (timeCadence >=0.1f && timeCadence <=0.2f){
            return;
        }

        if (coins >=priceCadence){
            Particules.GetComponent<ParticleSystem>().Play();
            Facebook.Unity.FB.LogAppEvent ("upgrade_machineLevel");

           // At tutorial step 1, the first purchase hides the first hint and button, shows the
           // second button, enables menu scrolling and moves to step 2.
           if (PlayerPrefs.GetInt("Tuto") == 1 )
                 {
                Tuto1.SetActive(false);
                Button1.SetActive(false);
                Button2.SetActive(true);
                Menu.GetComponent<ScrollRect>().enabled =true;
                PlayerPrefs.SetInt("Tuto" , 2);
                 }

            coins -= priceCadence;
            PlayerPrefs.SetFloat("coinsCounter",coins);

            // The test uses the time before this buy. The price doubles while the time is above
            // 0.6 s and grows tenfold from there: 10 becomes 20 at 3.0 s, while 1000 becomes 10000
            // at 0.6 s.
            if (timeCadence <= 0.6f)
            {
            priceCadence*=10;
            
            PlayerPrefs.SetFloat ("priceCadence"+stage, priceCadence); 
            }
            else 
            {
            priceCadence*=2;
            PlayerPrefs.SetFloat ("priceCadence"+stage, priceCadence); 
            }
            timeCadence-=0.1f;
            PlayerPrefs.SetFloat ("timeCadence"+stage, timeCadence);
            // A light haptic confirms the purchase when vibration is on ("Vib" 0).
            if (PlayerPrefs.GetInt("Vib")==0)
                {
                    if( iOSHapticFeedback.Instance.IsSupported() )
                    {  
                        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
                    }
                }
            Cadence.GetComponent<Animator>().Play("Buy");


            

        }
        // Start redraws the labels and MAX state from the saved values; its seeding steps change
        // nothing once the keys hold positive values. It also runs when coins were short.
        Start ();

    }
}
