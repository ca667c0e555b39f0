/*
 * Shows the saw sprite at the saved "SelectSaw" index on both saw images at start; the index must
 * lie inside the Saw array.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;

public class SawSelecter : MonoBehaviour
{
    public Sprite [] Saw;
    int nbr;
    public GameObject SawG;
    public GameObject SawD;
    public void Start()
    {
        nbr = PlayerPrefs.GetInt("SelectSaw");
        
       SawG.GetComponent<Image>().sprite = Saw[nbr];
       SawD.GetComponent<Image>().sprite = Saw[nbr];
    }


    void Update()
    {
        
    }

   
}
