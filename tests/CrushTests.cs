/*
 * Checks the crushing loop. Items ride the belt, a tap plays the crusher and breaks them into
 * debris, and debris that reaches the collector pays coins and counts crushes. RunContacts
 * delivers contacts each frame, while PayOnePiece and SendMessage send one piece of debris
 * straight to a trigger. Wave makeup, spawn cadence, counter suffixes and milestone unlocks are
 * covered too.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrushTests : Game
{
    [Fact]
    public void ATapCrushesTheItemOnTheBeltAndItsDebrisPays()
    {
        LoadStage();
        // A tenth of a second of contacts puts the single item on the belt, marked by its coll
        // flag.
        RunContacts(0.1f);
        Assert.True(GameObject.FindGameObjectsWithTag("Player").Single().GetComponent<PlayerManager>().coll);
        Tap();
        Assert.True(Find("Ecraseur").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
        RunContacts(0.1f);
        Assert.Equal(0, Items());
        // Two pieces of debris, each worth valueItems0
        Assert.Equal(4, PlayerPrefs.GetFloat("coinsCounter"));
        Assert.Equal(2, PlayerPrefs.GetInt("itemsCrush"));
        Assert.Equal(2, PlayerPrefs.GetInt("itemsCrushed"));
        Transform anim = Find("CoinsAnim").transform;
        Assert.Equal(2, anim.childCount);
        Assert.Equal("$2", anim.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("$4", TextOf("Coins"));
        // The floating value texts are gone after 3.6 s, and no errors are logged.
        RunContacts(3.6f);
        Assert.Equal(0, anim.childCount);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BoostsDoubleThePayAndTheCount()
    {
        LoadStage();
        AdsX2.doubleMoney = true;
        AdsLevelUp.levelUp = true;
        // With both boosts one piece pays 4 instead of 2 and counts 2 crushes instead of 1.
        PayOnePiece();
        Assert.Equal(4, PlayerPrefs.GetFloat("coinsCounter"));
        Assert.Equal(4, Find("CoinsAnim").transform.GetChild(0).GetComponent<ValueText>().value);
        Assert.Equal(2, PlayerPrefs.GetInt("itemsCrush"));
        Assert.Equal(2, PlayerPrefs.GetInt("itemsCrushed"));
    }

    [Fact]
    public void AWaveHoldsOneOfEachUnlockedKindCountedByItemsNumber()
    {
        // ItemsNumber0 at 3 gives four kinds, and after 2.5 s there is exactly one of each.
        PlayerPrefs.SetInt("ItemsNumber0", 3);
        LoadStage();
        Run(2.5f);
        string[] kinds = { "Ball(Clone)", "Carote(Clone)", "GSM(Clone)", "Tortue(Clone)" };
        GameObject[] items = GameObject.FindGameObjectsWithTag("Player");
        Assert.Equal(4, items.Length);
        Assert.All(items, item => Assert.Contains(item.name, kinds));
    }

    [Fact]
    public void AFastCadenceSpawnsBurstsOfSeven()
    {
        PlayerPrefs.SetFloat("timeCadence0", 0.3f);
        LoadStage();
        Run(1.25f);
        // Waves at 0, 0.3, 0.6, 0.9 and 1.2 s: one item at once each, six more within a second
        Assert.InRange(Items(), 11, 35);
    }

    [Fact]
    public void TheCrusherDoesNotReplayWhileACrushPlays()
    {
        LoadStage();
        // The second tap at 0.5 s lands during the first crush, so by 1.05 s the animator has left
        // EcraseurUI instead of restarting it.
        Tap();
        Run(0.5f);
        Tap();
        Run(0.55f);
        Assert.False(Find("Ecraseur").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
    }

    [Fact]
    public void StopRemovesDebrisWithoutPayAndItsEmptyParent()
    {
        LoadStage();
        GameObject scratch = Object.Instantiate(Controller.Ball.GetComponent<PlayerManager>().BallScratch);
        GameObject stop = new GameObject("Stop") { tag = "Stop" };
        Collider2D wall = stop.AddComponent<Collider2D>();
        scratch.transform.GetChild(0).SendMessage("OnTriggerEnter2D", wall);
        Run(0);
        // After one contact with Stop the debris parent still exists; after a second it is
        // destroyed, and nothing is paid.
        Assert.True(scratch);
        scratch.transform.GetChild(0).SendMessage("OnTriggerEnter2D", wall);
        Run(0);
        Assert.False(scratch);
        Assert.Equal(0, PlayerPrefs.GetFloat("coinsCounter"));
    }

    [Fact]
    public void TheCounterShowsEachUnitTier()
    {
        var counter = Add<CoinsCounter>("Coins", c => c.uiText = c.gameObject.AddComponent<Text>());
        // Each tier is a factor of a thousand shown with two decimals, e.g. 25000 is $25.00K.
        // Below 1000 the plain number shows. 6e19 reads $60.00bb because bb starts at 1e18.
        var tiers = new (float coins, string text)[]
        {
            (999, "$999"), (25000, "$25.00K"), (2.5e6f, "$2.50M"), (3e9f, "$3.00B"), (4e12f, "$4.00T"),
            (5e15f, "$5.00aa"), (6e19f, "$60.00bb"), (7e21f, "$7.00cc"), (8e24f, "$8.00dd"), (9e29f, "$900.00ee"),
        };
        foreach (var (coins, text) in tiers)
        {
            PlayerPrefs.SetFloat("coinsCounter", coins);
            Run(0);
            Assert.Equal(text, counter.uiText.text);
        }
    }

    [Theory]
    [InlineData(499999, 8)]
    [InlineData(49999, 4)]
    public void TheCrushThatReachesAMilestoneShowsItsCrusherInThePopup(int crushed, int crusher)
    {
        LoadStage();
        // One unboosted piece adds one crush, so 499999 reaches 500000 and unlocks crusher 8, and
        // 49999 unlocks crusher 4. The DailyReward popup shows that crusher.
        PlayerPrefs.SetInt("itemsCrushed", crushed);
        PayOnePiece();
        var daily = Camera.main.GetComponent<DailyReward>();
        Assert.Equal(1, PlayerPrefs.GetInt("Achete" + crusher));
        Assert.Same(daily.Ecraseur[crusher], daily.EcraseurO.GetComponent<Image>().sprite);
        Assert.True(daily.Reward.activeSelf);
    }
}
