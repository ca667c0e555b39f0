using UnityEngine;
using UnityEngine.UI;

/**
 * \file              ChangeMenu.cs
 * \date              2019/03/04 17:31:10
 * \brief             handle change menu 
 */
public class ChangeMenu : MonoBehaviour {

    //! color of the background of the button
    public Color colorGrey;
    //! color of the container of the button
    public Color colorBlue;
    //! color of the button back
    public Color colorYellow;
    //! Menu node for the machine buttons
    public GameObject MenuMachine;
    //! Menu for items buttons
    public GameObject MenuItems;
    //! Menu for crusher buttons
    public GameObject MenuCrusher;
    //! node for the machine back button
    public GameObject ButtonMachine;
    //! node for the items back button
    public GameObject ButtonItems;
    //! node for the crusher back button
    public GameObject ButtonCrusher;
    //! tuto object for item menu buttons
    public GameObject Tuto2;
    //! tutor object for crusher menu buttons
    public GameObject Tuto3;
    //! text container of play menu title
    public Text MT;
    //! text container of item menu title
    public Text MI;
    //! text container of machine menu title
    public Text MC;
    //! color blue
    public Color colorB;
    //! color grey
    public Color colorG;

    /**
     * \brief           unused
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Start()
    {
    }

    /**
     * \brief           unused
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    void Update()
    {
    }

    /**
     * \brief           click on item button, display menu item
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void GoItems()
    {
        // Each handler colours its own Image, so the script sits on the tab button it serves.
        GetComponent<Image>().color = colorBlue;
        ButtonMachine.GetComponent<Image>().color = colorGrey;
        MenuMachine.SetActive(false);
        MenuItems.SetActive(true);
        MenuCrusher.SetActive(false);
        // ButtonCrusher takes colorYellow whenever the crusher menu is hidden.
        ButtonCrusher.GetComponent<Image>().color = colorYellow;
        // MI gets colorG with the items menu, MT with the machine menu; the crusher menu sets both
        // to colorB.
        MT.color = colorB;
        MI.color = colorG;
    }

    /**
     * \brief           click on machine button, display menu machine
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void GoMachine()
    {
        GetComponent<Image>().color = colorBlue;
        ButtonItems.GetComponent<Image>().color = colorGrey;
        MenuMachine.SetActive(true);
        MenuItems.SetActive(false);
        MenuCrusher.SetActive(false);
        ButtonCrusher.GetComponent<Image>().color = colorYellow;
        MT.color = colorG;
        MI.color = colorB;
    }

    /**
     * \brief           click on crusher button, display menu crusher
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void GoCrusher()
    {
        // Tutorial step 3 ends when the crusher menu opens; at 4, BreakScript.Start hides its
        // overlay on the next start.
        if (PlayerPrefs.GetInt("Tuto") == 3)
        {
           Tuto3.SetActive(false);
           PlayerPrefs.SetInt("Tuto", 4);
        }
        GetComponent<Image>().color = colorBlue;
        ButtonItems.GetComponent<Image>().color = colorGrey;
        ButtonMachine.GetComponent<Image>().color = colorGrey;
        MenuCrusher.SetActive(true);
        MenuItems.SetActive(false);
        MenuMachine.SetActive(false);
        MT.color = colorB;
        MI.color = colorB;
    }

    /**
     * \brief           click on bonus button, display menu crusher, handle tuto
     * \param[in]       void
     * \param[out]      void
     * \retval          void
     */
    public void GoBonus()
    {
        // Opens the same crusher menu and ends the same tutorial step as GoCrusher.
        if (PlayerPrefs.GetInt("Tuto") == 3)
        {
            Tuto3.SetActive(false);
            PlayerPrefs.SetInt("Tuto", 4);
        }
        GetComponent<Image>().color = colorBlue;
        ButtonItems.GetComponent<Image>().color = colorGrey;
        ButtonMachine.GetComponent<Image>().color = colorGrey;
        MenuCrusher.SetActive(true);
        MenuItems.SetActive(false);
        MenuMachine.SetActive(false);
        MT.color = colorB;
        MI.color = colorB;
    }
}
