/*
 * Exercises the crusher and saw collection cards, their unlock rules and the gem gift. Each test
 * checks the PlayerPrefs keys the cards write, such as Achete*, SawAchete*, Select, SelectSaw,
 * videoVue, gemsCount and giftTime. Ad rewards and page unlocks land a frame or more after the
 * click. The chosen crusher is also checked in the next scene.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests : Game
{
    // Scene 1 with the crusher menu open.
    static void OpenCollections()
    {
        LoadStage();
        Assert.True(Click("TabCrusher"));
        // One frame lets the tab click take effect before any card is looked up.
        Run(0);
    }

    /// <summary>
    /// Cards are named Crusher plus their index, starting at Crusher0.
    /// </summary>
    static CrusherManager Card(int nbr) => Find("Crusher" + nbr).GetComponent<CrusherManager>();

    [Fact]
    public void SelectingAnOwnedCrusherAppliesItAndALockedOneShowsItsGoal()
    {
        // Achete3 marks crusher 3 as owned before loading, so its card reads Select instead of a
        // goal.
        PlayerPrefs.SetInt("Achete3", 1);
        OpenCollections();
        CrusherManager owned = Card(3), first = Card(0);
        CrusherSelecter selecter = Camera.main.GetComponent<CrusherSelecter>();
        Assert.Equal("Select", owned.uiText.text);
        // Selecting stores 3 in Select and applies crusher 3's sprites to both crusher images and
        // its colour to every object tagged Fond. The card then takes its select colour and stops
        // being clickable.
        Assert.True(Click("Crusher3"));
        Assert.Equal(3, PlayerPrefs.GetInt("Select"));
        Assert.Equal(owned.SelectColor, owned.GetComponent<Image>().color);
        Assert.False(owned.GetComponent<Button>().interactable);
        Assert.Same(selecter.EcraseurID[3], selecter.EcraseurD.GetComponent<Image>().sprite);
        Assert.Same(selecter.EcraseurIG[3], selecter.EcraseurGG.GetComponent<Image>().sprite);
        Assert.All(GameObject.FindGameObjectsWithTag("Fond"), fond => Assert.Equal(selecter.FondColor[3], fond.GetComponent<Image>().color));
        Run(0);
        // After a frame the previously selected card 0 is clickable again.
        Assert.True(first.GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("level", 7);
        PlayerPrefs.SetInt("day", 2);
        PlayerPrefs.SetInt("itemsCrushed", 1234);
        PlayerPrefs.SetInt("gemsCount", 150);
        // The progress values are set after loading, so a frame lets the cards refresh. Each
        // locked card then shows its goal and "current/target", e.g. crusher 4 with 1234/50000
        // items.
        Run(0);
        var goals = new[]
        {
            (1, "Play 1 consecutive day", "2/1"), (2, "Reach level 10", "7/10"), (4, "Break 50000 items", "1234/50000"),
            (5, "Play 5 consecutive days", "2/5"), (6, "Reach level 30", "7/30"), (8, "Break 500000 items", "1234/500000"),
            (11, "Claim 500 gems with gift", "150/500"),
        };
        foreach (var (nbr, goal, progress) in goals)
        {
            Assert.True(Click("Crusher" + nbr));
            Assert.Equal((goal, progress), (TextOf("TextTuto"), TextOf("Day")));
        }
        // Viewing locked cards leaves the selection unchanged.
        Assert.Equal(3, PlayerPrefs.GetInt("Select"));
        // Stage 1 shows the chosen crusher too.
        LoadStage(2);
        selecter = Camera.main.GetComponent<CrusherSelecter>();
        Assert.Same(selecter.EcraseurIG[3], selecter.EcraseurG.GetComponent<Image>().sprite);
    }

    [Fact]
    public void CrusherThirteenUnlocksAtFiftyVideosAndItsCounterReadsThem()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        // From 48 videos, each finished ad on crusher 13 adds one. At 49 it stays locked; at 50
        // Achete13 is set, the card is retitled and pubReload is set.
        PlayerPrefs.SetInt("videoVue", 48);
        OpenCollections();
        CrusherManager nuclear = Card(13);
        Assert.Equal("48/50", nuclear.uiText.text);
        Assert.True(Click("Crusher13"));
        Run(0);
        Assert.Equal((49, 0), (PlayerPrefs.GetInt("videoVue"), PlayerPrefs.GetInt("Achete13")));
        Assert.Equal("49/50", nuclear.uiText.text);
        Assert.True(Click("Crusher13"));
        Run(0);
        Assert.Equal((50, 1), (PlayerPrefs.GetInt("videoVue"), PlayerPrefs.GetInt("Achete13")));
        Assert.Equal(("Select", "NUCLEAR"), (nuclear.uiText.text, nuclear.Titre.text));
        Assert.True(UnityAdsScript.pubReload);
    }

    [Fact]
    public void CrusherTwelveOpensThePageAndUnlocksAndOfflineShowsTheNoNetworkPanel()
    {
        OpenCollections();
        // Offline the click shows NoNetwork and opens nothing. Online it opens the app link first,
        // then the web page as a second URL after about a second.
        Host.Reachability = NetworkReachability.NotReachable;
        Assert.True(Click("Crusher12"));
        Assert.NotNull(Find("NoNetwork"));
        Assert.Empty(Host.OpenedUrls);

        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.True(Click("Crusher12"));
        Assert.Equal(new[] { "fb://profile/100000000000000" }, Host.OpenedUrls);
        Run(1.1f);
        Assert.Equal("https://www.facebook.com/Welrozo-100000000000000", Host.OpenedUrls[1]);
        // Coming back from the page app skips the browser.
        Assert.True(Click("Crusher12"));
        Host.Pause(true);
        Run(1.1f);
        Assert.Equal(3, Host.OpenedUrls.Count);
        // Achete12 is still 0 at 1.1 s and set by 2.1 s, so the unlock comes after the browser
        // delay.
        Assert.Equal(0, PlayerPrefs.GetInt("Achete12"));
        Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Achete12"));
        Assert.Equal("LIKE", Card(12).Titre.text);
    }

    [Fact]
    public void ALockedSawCountsItsAdsUntilItUnlocksAndAnOwnedSawIsSelected()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        OpenCollections();
        AdsSaw saw = Find("Saw1").GetComponent<AdsSaw>();
        // Saw 0 is owned from the start, and saw 1 needs three ads, counted in its label.
        Assert.Equal(1, PlayerPrefs.GetInt("SawAchete0"));
        Assert.Equal("0/3", saw.uiText.text);
        for (int ads = 1; ads < 3; ads++)
        {
            Assert.True(Click("Saw1"));
            // A second tap before the ad ends counts nothing more.
            Click("Saw1");
            Run(0);
            // Each pass clicks twice but counts one ad: 1/3, then 2/3, with SawAchete1 still 0.
            Assert.Equal((ads + "/3", 0), (saw.uiText.text, PlayerPrefs.GetInt("SawAchete1")));
        }
        Assert.True(Click("Saw1"));
        Run(0);
        Assert.Equal(("Select", 1), (saw.uiText.text, PlayerPrefs.GetInt("SawAchete1")));
        Assert.Same(saw.SawSprite, saw.Saw.sprite);

        // Clicking the owned saw selects it: SelectSaw becomes 1 and both saw images take its
        // sprite. sawVideo1 stays at 3 after the unlock.
        Assert.True(Click("Saw1"));
        Run(0);
        Assert.Equal(3, PlayerPrefs.GetInt("sawVideo1"));
        SawSelecter saws = Camera.main.GetComponent<SawSelecter>();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectSaw"));
        Assert.Same(saws.Saw[1], saws.SawG.GetComponent<Image>().sprite);
        Assert.Same(saws.Saw[1], saws.SawD.GetComponent<Image>().sprite);
        Assert.Equal(saw.SelectColor, saw.GetComponent<Image>().color);
        Assert.False(saw.GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheGemsGiftCountsDownAndClaimAddsFiftyGemsAndRestartsTwelveHours()
    {
        LoadStage();
        Assert.True(Click("Gift"));
        // A claim adds 50 gems and sets giftTime to 43200 s, twelve hours, disabling the button
        // while GiftReward plays.
        Assert.Equal((50, 43200f), (PlayerPrefs.GetInt("gemsCount"), PlayerPrefs.GetFloat("giftTime")));
        Assert.False(Find("Gift").GetComponent<Button>().interactable);
        Assert.True(Find("GiftReward").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GiftReward"));
        PlayerPrefs.SetFloat("giftTime", 3661.5f);
        Run(0);
        // 3661.5 s formats as one hour, one minute and one second, with the half second dropped.
        Assert.Equal("01:01:01", TextOf("GiftTime"));
        PlayerPrefs.SetFloat("giftTime", 1);
        // From 1 s, 1.1 s of frames reaches 00:00:00 rather than a negative time and re-enables
        // the button.
        Run(1.1f);
        Assert.Equal("00:00:00", TextOf("GiftTime"));
        Assert.True(Find("Gift").GetComponent<Button>().interactable);

        PlayerPrefs.SetFloat("giftTime", 1000);
        PlayerPrefs.SetFloat("Total", 100);
        Find("Gift").GetComponent<GiftTimer>().TimeRemove();
        // TimeRemove subtracts Total from giftTime: 1000 - 100 = 900.
        Assert.Equal(900, PlayerPrefs.GetFloat("giftTime"));
    }

    [Fact]
    public void FiveHundredGemsUnlockCrusherElevenAndRetireTheGift()
    {
        // 450 plus the claim's 50 reaches 500 and sets Achete11; after reloading scene 1 there is
        // no Gift object.
        PlayerPrefs.SetInt("gemsCount", 450);
        LoadStage();
        Assert.True(Click("Gift"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achete11"));
        Host.LoadScene(1);
        Run(0);
        Assert.Null(Find("Gift"));
    }
}
