/*
 * Keeps the "Loop" pref (0 or 1) and the star's colour in step. Start restores the look, and Loop
 * flips the pref; turning it on also plays "EcraseurUI" on the object named "Ecraseur".
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;

public class TogLoop : MonoBehaviour
{
    public Color yellowC;
    public GameObject Etoile;
    void Start()
    {
        if (PlayerPrefs.GetInt("Loop")==0)
        {
            Etoile.GetComponent<Image>().color = Color.white;
        }
        if (PlayerPrefs.GetInt("Loop")==1)
        {
            Etoile.GetComponent<Image>().color = yellowC;
            GameObject.Find("Ecraseur").GetComponent<Animator>().Play("EcraseurUI");
        }
    }

   
    void Update()
    {
        
    }

   public void Loop()
    {
        if (PlayerPrefs.GetInt("Loop")==0)
        {
            Etoile.GetComponent<Image>().color = yellowC;
            GameObject.Find("Ecraseur").GetComponent<Animator>().Play("EcraseurUI");
            PlayerPrefs.SetInt("Loop",1);
        }
        else  if (PlayerPrefs.GetInt("Loop")==1)
        {
             // Turning the loop off only recolours the star and saves 0; no animation is played.
             Etoile.GetComponent<Image>().color = Color.white;
             PlayerPrefs.SetInt("Loop",0);
        }
        
    }
}
