using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Game
{
    [Fact]
    public void VibrationFlipsItsValueAndImageAndVibratesWhenTurnedBackOn()
    {
        Sprite on = new Sprite(), off = new Sprite();
        var toggle = Add<TogVib>("Vib", t =>
        {
            t.IphoneVib = on;
            t.IphoneNotVib = off;
            t.Iphone = Obj("Iphone", true, typeof(Image));
        });
        Run(0);
        Image image = toggle.Iphone.GetComponent<Image>();
        Assert.Same(on, image.sprite);
        toggle.Vibration();
        Assert.Equal(1, PlayerPrefs.GetInt("Vib"));
        Assert.Same(off, image.sprite);
        Assert.Equal(0, Host.Vibrations);
        toggle.IntenseVibrate();
        Assert.Equal(0, Host.Vibrations);
        toggle.Vibration();
        Assert.Equal(0, PlayerPrefs.GetInt("Vib"));
        Assert.Same(on, image.sprite);
        Assert.Equal(1, Host.Vibrations);
        toggle.IntenseVibrate();
        Assert.Equal(2, Host.Vibrations);
    }

    [Fact]
    public void LoopFlipsItsValueAndStarAndPlaysTheCrusher()
    {
        Obj("Ecraseur", true, typeof(Animator));
        var toggle = Add<TogLoop>("Loop", t =>
        {
            t.yellowC = Yellow;
            t.Etoile = Obj("Etoile", true, typeof(Image));
        });
        Run(0);
        Image star = toggle.Etoile.GetComponent<Image>();
        Animator crusher = Find("Ecraseur").GetComponent<Animator>();
        toggle.Loop();
        Assert.Equal(1, PlayerPrefs.GetInt("Loop"));
        Assert.Equal(Yellow, star.color);
        Assert.True(crusher.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
        toggle.Loop();
        Assert.Equal(0, PlayerPrefs.GetInt("Loop"));
        Assert.Equal(Color.white, star.color);
    }

    [Fact]
    public void EachTabShowsItsMenuAndHidesTheOthers()
    {
        ChangeMenu items = Tab("TabItems"), machine = Tab("TabMachine"), crusher = Tab("TabCrusher");
        Run(0);
        items.GoItems();
        Assert.Equal((false, true, false), (items.MenuMachine.activeSelf, items.MenuItems.activeSelf, items.MenuCrusher.activeSelf));
        Assert.Equal((Blue, Grey, Yellow), (TabColor("TabItems"), TabColor("TabMachine"), TabColor("TabCrusher")));
        Assert.Equal((Blue, Grey), (items.MT.color, items.MI.color));
        machine.GoMachine();
        Assert.Equal((true, false, false), (items.MenuMachine.activeSelf, items.MenuItems.activeSelf, items.MenuCrusher.activeSelf));
        Assert.Equal((Grey, Blue, Yellow), (TabColor("TabItems"), TabColor("TabMachine"), TabColor("TabCrusher")));
        Assert.Equal((Grey, Blue), (items.MT.color, items.MI.color));
        crusher.GoCrusher();
        Assert.Equal((false, false, true), (items.MenuMachine.activeSelf, items.MenuItems.activeSelf, items.MenuCrusher.activeSelf));
        Assert.Equal((Grey, Grey, Blue), (TabColor("TabItems"), TabColor("TabMachine"), TabColor("TabCrusher")));
        Assert.Equal((Blue, Blue), (items.MT.color, items.MI.color));
    }

    [Fact]
    public void TheBonusTabEndsTutorialStepThreeOnlyAtThatStep()
    {
        PlayerPrefs.SetInt("Tuto", 2);
        ChangeMenu bonus = Tab("TabBonus");
        bonus.GoBonus();
        Assert.Equal(2, PlayerPrefs.GetInt("Tuto"));
        Assert.True(bonus.Tuto3.activeSelf);
        Assert.True(bonus.MenuCrusher.activeSelf);
        PlayerPrefs.SetInt("Tuto", 3);
        bonus.GoBonus();
        Assert.Equal(4, PlayerPrefs.GetInt("Tuto"));
        Assert.False(bonus.Tuto3.activeSelf);
    }

    static Color TabColor(string name) => Find(name).GetComponent<Image>().color;
}
