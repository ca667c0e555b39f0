/*
 * Loads the saved crusher choice from PlayerPrefs and applies it to the scene when the component
 * starts. Start reads the stored index once, tints the Fond-tagged backgrounds when stage is 0,
 * then gives the four crusher images the sprites at that same index. One index picks a colour in
 * FondColor and a sprite pair in EcraseurIG and EcraseurID, so those arrays must line up entry for
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class CrusherSelecter : MonoBehaviour
{

    /// <summary>
    /// The images are set in pairs: EcraseurG and EcraseurGG take the EcraseurIG sprite, EcraseurD
    /// and EcraseurDD the EcraseurID sprite, all at the same index.
    /// </summary>
    public GameObject EcraseurG;
    public GameObject EcraseurD;
    public GameObject EcraseurGG;
    public GameObject EcraseurDD;

    /// <summary>
    /// Parallel sprite tables indexed by the saved choice; each needs more entries than the chosen
    /// index.
    /// </summary>
    public Sprite[] EcraseurIG;
    public Sprite[] EcraseurID;

    /// <summary>
    /// Indexed by the same choice as the sprites, but only read when stage is 0.
    /// </summary>
    public Color[] FondColor;

    public Image[] Carre;

    /// <summary>
    /// Set per scene in the Inspector; 0 is the only value that triggers background tinting in
    /// Start.
    /// </summary>
    public int stage;

    /// <summary>
    /// Copy of the PlayerPrefs "Select" value taken in Start; nothing here writes it back.
    /// </summary>
    private int select;
    // Start is called before the first frame update
    public void Start()
    {
        // A missing key reads as 0, so a new player gets colour and crusher 0. Every stage shows
        // the chosen crusher; only stage 0 colours the background.
        select = PlayerPrefs.GetInt("Select");
        if (stage == 0)
        {
            // FindGameObjectsWithTag promises no order, which is harmless because every object
            // gets the same colour; the seven fixed indices need at least seven tagged objects, or
            // an IndexOutOfRangeException ends Start before the sprites are set.
            GameObject[] Fonds = GameObject.FindGameObjectsWithTag("Fond");
            Fonds[0].GetComponent<Image>().color = FondColor[select];
            Fonds[1].GetComponent<Image>().color = FondColor[select];
            Fonds[2].GetComponent<Image>().color = FondColor[select];
            Fonds[3].GetComponent<Image>().color = FondColor[select];
            Fonds[4].GetComponent<Image>().color = FondColor[select];
            Fonds[5].GetComponent<Image>().color = FondColor[select];
            Fonds[6].GetComponent<Image>().color = FondColor[select];
        }

        // Each branch copies one index into all four images; a saved value of 3 gives the left
        // pair EcraseurIG[3] and the right pair EcraseurID[3]. A value above 13 or below 0 matches
        // no branch, so the images keep their scene sprites.
        if(select == 0)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[0];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[0];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[0];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[0];
        }
        else if (select == 1)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[1];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[1];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[1];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[1];

        }
        else if (select == 2)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[2];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[2];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[2];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[2];
        }
        else if (select == 3)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[3];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[3];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[3];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[3];
        }
        else if (select == 4)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[4];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[4];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[4];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[4];
        }
        else if (select == 5)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[5];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[5];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[5];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[5];
        }
        else if (select == 6)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[6];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[6];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[6];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[6];
        }
        else if (select == 7)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[7];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[7];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[7];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[7];
        }
        else if (select == 8)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[8];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[8];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[8];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[8];
        }
        else if (select == 9)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[9];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[9];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[9];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[9];
        }
        else if (select == 10)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[10];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[10];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[10];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[10];
        }
        else if (select == 11)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[11];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[11];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[11];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[11];
        }
        else if (select == 12)
        {
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[12];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[12];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[12];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[12];
        }
        else if (select == 13)
        {
            // Index 13 is the highest value handled, so both sprite arrays need at least 14
            // entries for every choice to display.
            EcraseurD.GetComponent<Image>().sprite = EcraseurID[13];
            EcraseurG.GetComponent<Image>().sprite = EcraseurIG[13];

            EcraseurDD.GetComponent<Image>().sprite = EcraseurID[13];
            EcraseurGG.GetComponent<Image>().sprite = EcraseurIG[13];
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
