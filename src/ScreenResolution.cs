/*
 * At start, on tall screens (height at least twice the width), it moves the top menu, coins, level
 * and top buttons down and the bottom menu, menu button and conveyor up, and rescales some of
 * them. Other screens keep the layout as it is.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;

public class ScreenResolution : MonoBehaviour
{
    public GameObject[] MenuHaut;
    public GameObject Coins;
    public GameObject Vib;
    public GameObject Level;
    float aspectRatio;
    public GameObject Cadeau;
    public GameObject ADS;
    public GameObject Power;
    public GameObject MenuBas;
    public GameObject Convoyeur;
    public GameObject BoutonMenu;

    void Start()
    {
        // Both sizes are ints, so the ratio is truncated: 2436/1125 gives 2 and takes the tall
        // layout, while 1920/1080 gives 1.
        aspectRatio = Screen.height/ Screen.width;
        Debug.Log(aspectRatio);
        if(aspectRatio >=2)
        {
            Debug.Log("IphoneX");

            Coins.transform.Translate(0.1f,-0.2f,0);
            MenuHaut[0].transform.Translate(0,-0.1f,0);
            Coins.transform.localScale = new Vector3(0.45f,0.45f,0.45f);
            Vib.transform.localScale = new Vector3(0.55f,0.55f,0.55f);

            Level.transform.Translate(-0.1f,-0.13f,0);
            Level.transform.localScale = new Vector3(0.134314f,0.134314f,0.134314f);

            Cadeau.transform.Translate(0,-0.1f,0);
            Power.transform.Translate(0,-0.1f,0);
            ADS.transform.Translate(0,-0.1f,0);

            MenuBas.transform.Translate(0,0.2f,0);
            BoutonMenu.transform.Translate(0,0.2f,0);
            Convoyeur.transform.Translate(0,0.2f,0);
            


        }

    }


    void Update()
    {       
    }
}
