/*
 * Stores the vibration setting in the "Vib" pref, where 0 means on and 1 means off, and shows the
 * matching phone sprite. Vibration toggles the setting. IntenseVibrate gives failure feedback only
 * while vibration is on.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;
using LionKit;

public class TogVib : MonoBehaviour
{
    
    public Sprite IphoneVib;
    public Sprite IphoneNotVib;
    public GameObject Iphone;
    void Start()
    {
        if (PlayerPrefs.GetInt("Vib")==0)
        {
            Iphone.GetComponent<Image>().sprite = IphoneVib;
        }
        if (PlayerPrefs.GetInt("Vib")==1)
        {
            Iphone.GetComponent<Image>().sprite = IphoneNotVib;
        }
    }

   
    void Update()
    {
        
    }

    public void Vibration()
    {
        // Values other than 0 or 1 match neither branch, so the toggle does nothing.
        if (PlayerPrefs.GetInt("Vib")==0)
        {
            Iphone.GetComponent<Image>().sprite = IphoneNotVib;
            PlayerPrefs.SetInt("Vib",1);
        }
        else  if (PlayerPrefs.GetInt("Vib")==1)
        {
             Iphone.GetComponent<Image>().sprite = IphoneVib;
             PlayerPrefs.SetInt("Vib",0);

                // Switching on gives a sample buzz, using iOS haptics where supported and
                // otherwise the device vibration.
                if( iOSHapticFeedback.Instance.IsSupported() )
                {  
                    iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
                } else {
                    Handheld.Vibrate();
                }
        }
        
    }

    public void IntenseVibrate()
    {
        // Does nothing while vibration is off.
        if (PlayerPrefs.GetInt("Vib")==0)
        {
            if( iOSHapticFeedback.Instance.IsSupported() )
            {  
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.Failure);
            } else {
                Handheld.Vibrate();
            }
        }
    }
}
