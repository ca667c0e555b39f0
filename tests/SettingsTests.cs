/*
 * Checks the settings controls on a loaded stage: the vibration and loop toggles each flip a saved
 * 0/1 key and swap an image or colour, and the tab buttons show one menu, hide the others and
 * recolour the tabs. The bonus tab also ends tutorial step three, but only when Tuto is exactly 3.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    [Fact]
    public void VibrationFlipsItsValueAndImageAndVibratesWhenTurnedBackOn()
    {
        LoadStage();
        TogVib toggle = Find("Vib").GetComponent<TogVib>();
        Image image = Find("Iphone").GetComponent<Image>();
        Assert.Same(toggle.IphoneVib, image.sprite);
        // Vib 0 means vibration on; the first click saves 1, shows the off sprite and does not
        // vibrate, and IntenseVibrate then stays silent.
        Assert.True(Click("Vib"));
        Assert.Equal(1, PlayerPrefs.GetInt("Vib"));
        Assert.Same(toggle.IphoneNotVib, image.sprite);
        Assert.Equal(0, Host.Vibrations);
        toggle.IntenseVibrate();
        Assert.Equal(0, Host.Vibrations);
        Assert.True(Click("Vib"));
        Assert.Equal(0, PlayerPrefs.GetInt("Vib"));
        Assert.Same(toggle.IphoneVib, image.sprite);
        // Turning it back on vibrates once, and IntenseVibrate vibrates again after that.
        Assert.Equal(1, Host.Vibrations);
        toggle.IntenseVibrate();
        Assert.Equal(2, Host.Vibrations);
    }

    [Fact]
    public void LoopFlipsItsValueAndStarAndPlaysTheCrusher()
    {
        LoadStage();
        Image star = Find("Etoile").GetComponent<Image>();
        Animator crusher = Find("Ecraseur").GetComponent<Animator>();
        Assert.True(Click("Loop"));
        Assert.Equal(1, PlayerPrefs.GetInt("Loop"));
        // Loop on gives the star the toggle's yellowC and starts the crusher's EcraseurUI state;
        // off returns the star to white.
        Assert.Equal(Find("Loop").GetComponent<TogLoop>().yellowC, star.color);
        Assert.True(crusher.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
        Assert.True(Click("Loop"));
        Assert.Equal(0, PlayerPrefs.GetInt("Loop"));
        Assert.Equal(Color.white, star.color);
    }

    [Fact]
    public void EachTabShowsItsMenuAndHidesTheOthers()
    {
        LoadStage();
        ChangeMenu menu = Find("TabItems").GetComponent<ChangeMenu>();
        Color blue = menu.colorBlue, grey = menu.colorGrey, yellow = menu.colorYellow;
        Assert.True(Click("TabItems"));
        Assert.Equal((false, true, false), (menu.MenuMachine.activeSelf, menu.MenuItems.activeSelf, menu.MenuCrusher.activeSelf));
        // The clicked tab turns blue and the others grey, while TabCrusher stays yellow until it
        // is clicked.
        Assert.Equal((blue, grey, yellow), (TabColor("TabItems"), TabColor("TabMachine"), TabColor("TabCrusher")));
        Assert.Equal((blue, grey), (menu.MT.color, menu.MI.color));
        Assert.True(Click("TabMachine"));
        Assert.Equal((true, false, false), (menu.MenuMachine.activeSelf, menu.MenuItems.activeSelf, menu.MenuCrusher.activeSelf));
        Assert.Equal((grey, blue, yellow), (TabColor("TabItems"), TabColor("TabMachine"), TabColor("TabCrusher")));
        Assert.Equal((grey, blue), (menu.MT.color, menu.MI.color));
        Assert.True(Click("TabCrusher"));
        Assert.Equal((false, false, true), (menu.MenuMachine.activeSelf, menu.MenuItems.activeSelf, menu.MenuCrusher.activeSelf));
        Assert.Equal((grey, grey, blue), (TabColor("TabItems"), TabColor("TabMachine"), TabColor("TabCrusher")));
        Assert.Equal((blue, blue), (menu.MT.color, menu.MI.color));
    }

    [Fact]
    public void TheBonusTabEndsTutorialStepThreeOnlyAtThatStep()
    {
        PlayerPrefs.SetInt("Tuto", 2);
        LoadStage();
        ChangeMenu bonus = Find("TabBonus").GetComponent<ChangeMenu>();
        bonus.Tuto3.SetActive(true);
        // At Tuto 2 the bonus tab still opens the crusher menu but leaves the step-three hint up
        // and Tuto unchanged.
        Assert.True(Click("TabBonus"));
        Assert.Equal(2, PlayerPrefs.GetInt("Tuto"));
        Assert.True(bonus.Tuto3.activeSelf);
        Assert.True(bonus.MenuCrusher.activeSelf);
        PlayerPrefs.SetInt("Tuto", 3);
        Assert.True(Click("TabBonus"));
        Assert.Equal(4, PlayerPrefs.GetInt("Tuto"));
        Assert.False(bonus.Tuto3.activeSelf);
    }

    /// <summary>
    /// Reads a tab's colour from the Image on the object of that name.
    /// </summary>
    static Color TabColor(string name) => Find(name).GetComponent<Image>().color;
}
