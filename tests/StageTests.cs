/*
 * Drives the stage scene through the Game harness to check stage switching by arrow keys and by
 * swipe, buying stage 1 with level and coins, and the crusher's reload and Loop behaviour. Each
 * test sets PlayerPrefs before LoadStage, advances frames with Run or RunContacts, then reads
 * animator states and component flags of objects found by name.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Game
{
    /// <summary>
    /// Calls Find on every use, so it reads whatever Stage object the scene holds at that moment.
    /// </summary>
    static Animator Switch => Find("Stage").GetComponent<Animator>();

    /// <summary>
    /// Holds the key for one zero-length frame and then releases it, so each call counts as one
    /// fresh press rather than a key held into later frames.
    /// </summary>
    static void Key(KeyCode key)
    {
        Host.SetKey(key, true);
        RunContacts(0);
        Host.SetKey(key, false);
    }

    [Fact]
    public void TheArrowKeysChangeStageAndTheSecondStageIsBoughtThenCrushesAndPays()
    {
        // 50 coins is below the stage price: buying at 150 leaves 50 (checked further down), so
        // the price is 100.
        PlayerPrefs.SetFloat("coinsCounter", 50);
        LoadStage();
        // Up on stage 0 has nowhere to go and leaves the Stage animator in LoadStage; Down then
        // starts LoadStage2.
        Key(KeyCode.UpArrow);
        Assert.True(Switch.GetCurrentAnimatorStateInfo(0).IsName("LoadStage"));
        Key(KeyCode.DownArrow);
        Assert.True(Switch.GetCurrentAnimatorStateInfo(0).IsName("LoadStage2"));
        // The switch lands between 0.9 s and 1.1 s after the key: stage still reads 0 after 0.9 s
        // and reads 1 after another 0.2 s.
        RunContacts(0.9f);
        Assert.Equal(0, Find("Stage").GetComponent<SwitchStage>().stage);
        RunContacts(0.2f);

        // Stage 1, not bought: production, wheels and belt stop until the level and coins allow it.
        Assert.Equal(1, Find("Stage").GetComponent<SwitchStage>().stage);
        Assert.False(Controller.enabled || Find("Ecraseur").GetComponent<Animator>().enabled);
        Assert.False(Find("RoueG").GetComponent<RoueRotate>().enabled || Find("Convoyeur2").GetComponent<MoveConvoyeur>().enabled);
        Assert.Equal((false, true), (Find("Buy") != null, Find("LevelNeed") != null));
        // Level 2 alone is not enough: with 50 coins Buy cannot be clicked and BuyStage() leaves
        // stage1 at 0.
        PlayerPrefs.SetInt("level", 2);
        Run(0);
        Assert.False(Click("Buy"));
        Find("BuyStage").GetComponent<BuyNewStage>().BuyStage();
        Assert.Equal(0, PlayerPrefs.GetInt("stage1"));
        // At 150 coins Buy takes 100, saves stage1 as 1, removes the BuyStage overlay and starts
        // the wheel and belt.
        PlayerPrefs.SetFloat("coinsCounter", 150);
        Run(0);
        Assert.True(Click("Buy"));
        Assert.Equal((50f, 1), (PlayerPrefs.GetFloat("coinsCounter"), PlayerPrefs.GetInt("stage1")));
        Assert.Null(Find("BuyStage"));
        Assert.True(Find("RoueG").GetComponent<RoueRotate>().enabled && Find("Convoyeur2").GetComponent<MoveConvoyeur>().enabled);

        // After 3.1 s items are on the belt, and a tap plus one more second of contacts lifts
        // coins above the 50 left after buying.
        RunContacts(3.1f);
        Assert.True(Items() > 0);
        Tap();
        RunContacts(1);
        Assert.True(PlayerPrefs.GetFloat("coinsCounter") > 50);

        // Down on stage 1 does not start LoadStage2 again; Up returns to stage 0 after the same
        // 1.1 s delay.
        Key(KeyCode.DownArrow);
        Assert.False(Switch.GetCurrentAnimatorStateInfo(0).IsName("LoadStage2"));
        Key(KeyCode.UpArrow);
        RunContacts(1.1f);
        Assert.Equal(0, Find("Stage").GetComponent<SwitchStage>().stage);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ASwipeUpOfMoreThanThreeHundredPixelsHidesTheBannerAndChangesStage()
    {
        LoadStage();
        Assert.True(Advertising.IsBannerShown);
        // Swipe distance is measured from the Began point: 400 to 650 is 250 px and changes
        // nothing, 400 to 750 is 350 px and starts LoadStage2 and hides the banner.
        Host.SetTouches(new Touch { position = new Vector2(540, 400), phase = TouchPhase.Began });
        Run(0);
        Host.SetTouches(new Touch { position = new Vector2(540, 650), phase = TouchPhase.Moved });
        Run(0);
        Assert.True(Switch.GetCurrentAnimatorStateInfo(0).IsName("LoadStage"));
        Host.SetTouches(new Touch { position = new Vector2(540, 750), phase = TouchPhase.Moved });
        Run(0);
        Host.SetTouches();
        Assert.True(Switch.GetCurrentAnimatorStateInfo(0).IsName("LoadStage2"));
        Assert.False(Advertising.IsBannerShown);
        Run(1.1f);
        Assert.NotNull(Find("Convoyeur2"));
    }

    [Fact]
    public void OnTheBoughtStageTheCrusherHoldsTapsOffWhileItReloadsAndLoopStrikesAgain()
    {
        // Stage 1 is saved as bought before loading, so the crusher controller starts enabled and
        // no BuyStage overlay is built.
        PlayerPrefs.SetInt("stage1", 1);
        PlayerPrefs.SetFloat("timeReload1", 2);
        LoadStage(2);
        Assert.Null(Find("BuyStage"));
        Assert.True(Controller.enabled);
        Animator crusher = Find("Ecraseur").GetComponent<Animator>();
        EcraseurAnim timers = crusher.GetComponent<EcraseurAnim>();
        Tap();
        Assert.True(crusher.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
        // The strike moves from EcraseurUI to EcraseurUI2 within 1.5 s; one second later the
        // animator is frozen at speed 0 while Chrono2 shows.
        RunContacts(1.5f);
        Assert.True(crusher.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI2"));
        RunContacts(1);
        Assert.Equal((0f, true), (crusher.speed, timers.Chrono2.activeSelf));
        Tap();
        Assert.True(crusher.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI2"));
        // With Loop on, no tap is needed: 1.5 s later the crusher is back in EcraseurUI at full
        // speed with Chrono2 hidden.
        PlayerPrefs.SetInt("Loop", 1);
        RunContacts(1.5f);
        Assert.True(crusher.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
        Assert.Equal((1f, false), (crusher.speed, timers.Chrono2.activeSelf));
    }
}
