/*
 * Shows effect layers by the saved level under "Items" plus nbr and destroys the rest. A level of
 * 21 and up keeps Cercles, Nuages and Explosion, 10 to 20 keeps Nuages and Explosion, 4 to 9 keeps
 * only Explosion, and below 4 keeps none.
 */
using UnityEngine;

public class ItemsAnimSelector : MonoBehaviour
{
    public int nbr = 0;
    int items;
    public GameObject Explosion;
    public GameObject Nuages;
    public GameObject Cercles;

    void Start()
    {        
        items = PlayerPrefs.GetInt("Items" + nbr.ToString());
        if (items >= 21)
        {
            Cercles.SetActive(true);
            Nuages.SetActive(true);
            Explosion.SetActive(true);
        }
        else if (items >= 10)
        {
            Destroy(Cercles);
            Nuages.SetActive(true);
            Explosion.SetActive(true);
        }
        else if (items >= 4)
        {
            Destroy(Nuages);
            Destroy(Cercles);
            Explosion.SetActive(true);
        }
        else if (items < 4)
        {
            Destroy(Explosion);
            Destroy(Nuages);
            Destroy(Cercles);
        }
    }

    void Update()
    {
    }
    
}
