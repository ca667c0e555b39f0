/*
 * Checks the shop: item cards that unlock, upgrade and track progress stars, the level-22 cap,
 * item effects on debris, the four machine upgrades and their limits, and the first-use copying of
 * unsuffixed upgrade keys to per-stage keys. Card and Texts read what a button shows, and Run(0)
 * after changing coinsCounter lets the buttons refresh before they are clicked. Buy is also called
 * directly past a disabled button, and it then changes nothing when coins are short.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ShopTests : Game
{
    static ItemsManager Card(string name) => Find(name).GetComponent<ItemsManager>();
    static string Price(ItemsManager card) => card.priceText.GetComponent<Text>().text;

    [Fact]
    public void BuyUnlocksALockedItemThenUpgradesItAndTooFewCoinsChangeNothing()
    {
        LoadStage();
        ItemsManager card = Card("Item1");
        PlayerPrefs.SetFloat("coinsCounter", 100);
        Run(0);
        Assert.True(Click("Item1"));
        // With 100 coins the locked card unlocks at level 1 for all 100, counts as one owned item,
        // and sets its next price to 200 and its value to 10.
        Assert.Equal((1, 200f, 10f), (PlayerPrefs.GetInt("Items1"), PlayerPrefs.GetFloat("priceItems1"), PlayerPrefs.GetFloat("valueItems1")));
        Assert.Equal((1, 1, 0f), (PlayerPrefs.GetInt("ItemsNumber0"), PlayerPrefs.GetInt("Items"), PlayerPrefs.GetFloat("coinsCounter")));
        Assert.Equal("$200", Price(card));

        PlayerPrefs.SetFloat("coinsCounter", 250);
        Run(0);
        Assert.True(Click("Item1"));
        // price beginprice x (2 + level), value x (1 + level)
        Assert.Equal((2, 300f, 20f), (PlayerPrefs.GetInt("Items1"), PlayerPrefs.GetFloat("priceItems1"), PlayerPrefs.GetFloat("valueItems1")));
        // The 200 price is paid from 250, leaving 50, and the new price and value are 300 and 20.
        Assert.Equal(50, PlayerPrefs.GetFloat("coinsCounter"));
        Assert.Equal(("$300", "$20"), (Price(card), card.ValueText.GetComponent<Text>().text));
        Assert.Equal(1f / 3, card.Fill.fillAmount, 3);

        Run(0);
        // 50 coins cannot pay 300, so after the refresh the click fails, and calling Buy directly
        // also changes nothing.
        Assert.False(Click("Item1"));
        card.Buy();
        Assert.Equal((2, 300f, 50f), (PlayerPrefs.GetInt("Items1"), PlayerPrefs.GetFloat("priceItems1"), PlayerPrefs.GetFloat("coinsCounter")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ProgressStartsALongerSegmentAfterLevelsFourTenAndTwentyOne()
    {
        LoadStage();
        ItemsManager card = Card("Item1");
        // Each case starts at 2 of 5 steps: crossing levels 4, 10 or 21 resets progress to 0 and
        // sets the segment to 5, 10 or 22 steps, while an ordinary level adds one step and keeps
        // the segment.
        foreach (var (level, steps) in new[] { (4, 5), (10, 10), (21, 22), (5, 5) })
        {
            PlayerPrefs.SetInt("Items1", level);
            PlayerPrefs.SetInt("nbrUp1", 2);
            PlayerPrefs.SetInt("nbrToUp1", 5);
            PlayerPrefs.SetFloat("coinsCounter", 1e9f);
            card.Buy();
            Assert.Equal(level + 1, PlayerPrefs.GetInt("Items1"));
            Assert.Equal((level == 5 ? 3 : 0, steps), (PlayerPrefs.GetInt("nbrUp1"), PlayerPrefs.GetInt("nbrToUp1")));
        }
    }

    [Fact]
    public void StarsLightAtTheMilestonesAndTheRewardPlaysOnceEach()
    {
        LoadStage();
        ItemsManager card = Card("Item1");
        PlayerPrefs.SetInt("nbrToUp1", 5);
        foreach (var (level, star) in new[] { (4, 1), (10, 2), (21, 3) })
        {
            PlayerPrefs.SetInt("Items1", level);
            // Start is rerun after each level change; it lights star 1, 2 or 3 at levels 4, 10 and
            // 21, saves that star in finish1 and plays the reward, and 1.1 s passes before the
            // next case.
            card.SendMessage("Start");
            Assert.Equal(Color.white, card.Etoile[star].GetComponent<Image>().color);
            Assert.Equal(star, PlayerPrefs.GetInt("finish1"));
            Assert.True(card.EtoileReward.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EtoileReward"));
            Run(1.1f);
        }
        card.SendMessage("Start");
        // A further Start with finish1 already 3 does not play the reward again, and another
        // card's stars stay grey.
        Assert.False(card.EtoileReward.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("EtoileReward"));
        Assert.Equal(Color.grey, Card("Item0").Etoile[1].GetComponent<Image>().color);
    }

    [Fact]
    public void LevelTwentyTwoShowsTheCheckMarkAndDisablesTheCard()
    {
        PlayerPrefs.SetInt("Items1", 22);
        PlayerPrefs.SetFloat("coinsCounter", 1e9f);
        LoadStage();
        Run(0);
        ItemsManager card = Card("Item1");
        Assert.True(card.Validate.activeSelf);
        Assert.False(card.priceText.activeSelf);
        Assert.False(card.GetComponent<Button>().interactable);
    }

    [Fact]
    public void ItemEffectsFollowTheItemsLevel()
    {
        int[] levels = { 2, 5, 12, 21 };
        for (int nbr = 0; nbr < 4; nbr++)
        {
            PlayerPrefs.SetInt("Items" + nbr, levels[nbr]);
        }
        LoadStage();
        GameObject[] items = { Controller.Ball, Controller.Carote, Controller.GSM, Controller.Tortue };
        var debris = System.Array.ConvertAll(items, item => Object.Instantiate(item.GetComponent<PlayerManager>().BallScratch));
        Run(0);
        Run(0);
        // Effects lists the first letter of each active child other than Piece, so the count grows
        // with level: none at 2, one at 5, two at 12, three at 21.
        string Effects(GameObject d) => string.Concat(Enumerable.Range(0, d.transform.childCount).Select(i => d.transform.GetChild(i).gameObject)
            .Where(effect => effect.name != "Piece" && effect.activeSelf).Select(effect => effect.name[0]));
        Assert.Equal(new[] { "", "E", "EN", "ENC" }, System.Array.ConvertAll(debris, Effects));
    }

    [Fact]
    public void EachMachineUpgradeSpendsItsPriceAndMovesItsValue()
    {
        LoadStage();
        PlayerPrefs.SetFloat("coinsCounter", 2000);
        Run(0);
        Assert.True(Click("Cadence"));
        Assert.True(Click("Force"));
        Assert.True(Click("Reload"));
        Assert.Equal((20f, 2.9f), (PlayerPrefs.GetFloat("priceCadence0"), PlayerPrefs.GetFloat("timeCadence0")), new Near(1e-4f));
        Assert.Equal((20f, 1.4f), (PlayerPrefs.GetFloat("priceForce0"), PlayerPrefs.GetFloat("timeForce0")), new Near(1e-4f));
        Assert.Equal((20f, 1.45f), (PlayerPrefs.GetFloat("priceReload0"), PlayerPrefs.GetFloat("timeReload0")), new Near(1e-4f));
        // The three buys cost 30 together, leaving 1970, and each price is now 20.
        Assert.Equal(1970, PlayerPrefs.GetFloat("coinsCounter"));
        Assert.Equal(("$20", "1 / 2.9s"), (Texts("Cadence")));
        Assert.Equal(("$20", "1.4"), (Texts("Force")));
        Assert.Equal(("$20", "1.45s"), (Texts("Reload")));

        UpgradeNumber number = Find("Number").GetComponent<UpgradeNumber>();
        Assert.Equal(("$1.00K", "1"), (number.priceNumberText.text, number.timeNumberText.text));
        Assert.True(Click("Number"));
        // The number upgrade costs the $1.00K shown, 1970 - 1000 = 970, and its next price jumps
        // to a million.
        Assert.Equal((2f, 1e6f, 970f), (PlayerPrefs.GetFloat("timeNumber"), PlayerPrefs.GetFloat("priceNumber"), PlayerPrefs.GetFloat("coinsCounter")));
        Assert.Equal(("$1.00M", "2"), (number.priceNumberText.text, number.timeNumberText.text));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void UpgradesStopAtTheirMaximum()
    {
        PlayerPrefs.SetFloat("timeCadence0", 0.6f);
        PlayerPrefs.SetFloat("priceCadence0", 100);
        PlayerPrefs.SetFloat("timeForce0", 15.8f);
        PlayerPrefs.SetFloat("timeReload0", 0.08f);
        PlayerPrefs.SetFloat("timeNumber", 3);
        PlayerPrefs.SetFloat("coinsCounter", 1e12f);
        LoadStage();
        UpgradeNumber number = Find("Number").GetComponent<UpgradeNumber>();
        Find("Cadence").GetComponent<UpgradeCadence>().Buy();
        Assert.Equal(1000, PlayerPrefs.GetFloat("priceCadence0"));
        Find("Force").GetComponent<UpgradeForce>().Buy();
        Find("Reload").GetComponent<UpgradeReload>().Buy();
        number.Buy();
        // Each of these buys reaches its limit: force 16, reload 0.03 and number 4, after which
        // the price label reads MAX.
        Assert.Equal(16, PlayerPrefs.GetFloat("timeForce0"));
        Assert.Equal(0.03f, PlayerPrefs.GetFloat("timeReload0"), 4);
        Assert.Equal(4, PlayerPrefs.GetFloat("timeNumber"));
        Assert.Equal(("MAX", "MAX", "MAX"), (Texts("Force").Item1, Texts("Reload").Item1, number.priceNumberText.text));

        PlayerPrefs.SetFloat("timeCadence0", 0.15f);
        // Rerunning Start re-reads the saved cadence, so 0.15 shows as MAX.
        Find("Cadence").SendMessage("Start");
        Assert.Equal("MAX", Texts("Cadence").Item1);
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        number.Buy();
        Find("Force").GetComponent<UpgradeForce>().Buy();
        Find("Cadence").GetComponent<UpgradeCadence>().Buy();
        Run(0);
        // At their limits the buys take no coins, and after a step the cadence and number buttons
        // are turned off.
        Assert.Equal(coins, PlayerPrefs.GetFloat("coinsCounter"));
        Assert.False(Find("Cadence").GetComponent<Button>().interactable);
        Assert.False(number.GetComponent<Button>().interactable);
    }

    [Fact]
    public void FirstUseCopiesUnsuffixedKeysToStageZeroAndSeedsStageOne()
    {
        PlayerPrefs.SetFloat("timeForce", 5);
        PlayerPrefs.SetFloat("priceForce", 80);
        PlayerPrefs.SetFloat("timeReload", 1.2f);
        PlayerPrefs.SetFloat("priceReload", 40);
        PlayerPrefs.SetFloat("timeCadence", 2);
        PlayerPrefs.SetFloat("priceCadence", 30);
        LoadStage();
        // Unsuffixed keys are copied under the 0 suffix on the first load.
        Assert.Equal((5f, 80f), (PlayerPrefs.GetFloat("timeForce0"), PlayerPrefs.GetFloat("priceForce0")));
        Assert.Equal((1.2f, 40f), (PlayerPrefs.GetFloat("timeReload0"), PlayerPrefs.GetFloat("priceReload0")));
        Assert.Equal((2f, 30f), (PlayerPrefs.GetFloat("timeCadence0"), PlayerPrefs.GetFloat("priceCadence0")));

        LoadStage(2);
        // Loading scene 2 seeds the stage 1 keys with fixed starting values rather than copies.
        Assert.Equal((1f, 1000f), (PlayerPrefs.GetFloat("timeForce1"), PlayerPrefs.GetFloat("priceForce1")));
        Assert.Equal((1.5f, 1000f), (PlayerPrefs.GetFloat("timeReload1"), PlayerPrefs.GetFloat("priceReload1")));
        Assert.Equal((3f, 1000f), (PlayerPrefs.GetFloat("timeCadence1"), PlayerPrefs.GetFloat("priceCadence1")));
    }

    /// <summary>
    /// Returns the texts of a button's first two children: the price, then the value line.
    /// </summary>
    static (string, string) Texts(string button)
    {
        Transform t = Find(button).transform;
        return (t.GetChild(0).GetComponent<Text>().text, t.GetChild(1).GetComponent<Text>().text);
    }
}
