using System.Linq;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CollectionTests : Game
{
    static readonly Sprite[] Left = Enumerable.Range(0, 14).Select(i => new Sprite { name = "G" + i }).ToArray();
    static readonly Sprite[] Right = Enumerable.Range(0, 14).Select(i => new Sprite { name = "D" + i }).ToArray();
    static readonly Color[] Backgrounds = Enumerable.Range(0, 14).Select(i => new Color(i / 14f, 0, 0)).ToArray();

    static CrusherSelecter Selecter() => Add<CrusherSelecter>("Main Camera", s =>
    {
        s.tag = "MainCamera";
        s.gameObject.AddComponent<Camera>();
        for (int i = 0; i < 7; i++) Obj("Fond" + i, true, typeof(Image)).tag = "Fond";
        s.EcraseurG = Obj("EcraseurG", true, typeof(Image));
        s.EcraseurD = Obj("EcraseurD", true, typeof(Image));
        s.EcraseurGG = Obj("EcraseurGG", true, typeof(Image));
        s.EcraseurDD = Obj("EcraseurDD", true, typeof(Image));
        s.EcraseurIG = Left;
        s.EcraseurID = Right;
        s.FondColor = Backgrounds;
    });

    static CrusherManager Card(int nbr) => Wired<CrusherManager>("Crusher" + nbr, c =>
    {
        c.nbr = nbr;
        c.SelectColor = Yellow;
        c.GoldenCrusher = new Sprite();
        c.Tuto = Obj("Tuto" + nbr, false);
        c.NoNetwork = Find("NoNetwork") ?? Obj("NoNetwork", false, typeof(NoNetwork));
    });

    [Fact]
    public void SelectingAnOwnedCrusherAppliesItAndALockedOneShowsItsGoal()
    {
        PlayerPrefs.SetInt("Achete3", 1);
        CrusherSelecter selecter = Selecter();
        CrusherManager owned = Card(3), first = Card(0);
        Run(0);
        Assert.Equal("Select", owned.uiText.text);
        owned.Select();
        Assert.Equal(3, PlayerPrefs.GetInt("Select"));
        Assert.Equal(Yellow, owned.GetComponent<Image>().color);
        Assert.False(owned.GetComponent<Button>().interactable);
        Assert.Same(Right[3], selecter.EcraseurD.GetComponent<Image>().sprite);
        Assert.Same(Left[3], selecter.EcraseurGG.GetComponent<Image>().sprite);
        Assert.All(GameObject.FindGameObjectsWithTag("Fond"), fond => Assert.Equal(Backgrounds[3], fond.GetComponent<Image>().color));
        Run(0);
        Assert.True(first.GetComponent<Button>().interactable);

        PlayerPrefs.SetInt("level", 7);
        PlayerPrefs.SetInt("day", 2);
        PlayerPrefs.SetInt("itemsCrushed", 1234);
        PlayerPrefs.SetInt("gemsCount", 150);
        var goals = new[]
        {
            (1, "Play 1 consecutive day", "2/1"), (2, "Reach level 10", "7/10"), (4, "Break 50000 items", "1234/50000"),
            (5, "Play 5 consecutive days", "2/5"), (6, "Reach level 30", "7/30"), (8, "Break 500000 items", "1234/500000"),
            (11, "Claim 500 gems with gift", "150/500"),
        };
        foreach (var (nbr, goal, progress) in goals)
        {
            CrusherManager locked = Card(nbr);
            Run(0);
            locked.Select();
            Assert.True(locked.Tuto.activeSelf);
            Assert.Equal((goal, progress), (locked.textTuto.text, locked.Day.text));
        }
        Assert.Equal(3, PlayerPrefs.GetInt("Select"));
    }

    [Fact]
    public void CrusherThirteenUnlocksAtFiftyVideosAndItsCounterReadsThem()
    {
        RuntimeManager.Init();
        Selecter();
        CrusherManager nuclear = Card(13);
        UnityAdsCrusher counter = Add<UnityAdsCrusher>("Videos", c => c.uiText = Obj("Count", true, typeof(Text)).GetComponent<Text>());
        PlayerPrefs.SetInt("videoVue", 48);
        Run(0);
        Assert.Equal("48/50", counter.uiText.text);
        nuclear.Select();
        Run(0);
        Assert.Equal((49, 0), (PlayerPrefs.GetInt("videoVue"), PlayerPrefs.GetInt("Achete13")));
        Assert.Equal("49/50", counter.uiText.text);
        nuclear.Select();
        Run(0);
        Assert.Equal((50, 1), (PlayerPrefs.GetInt("videoVue"), PlayerPrefs.GetInt("Achete13")));
        Assert.Equal(("Select", "NUCLEAR"), (nuclear.uiText.text, nuclear.Titre.text));
        Assert.True(UnityAdsScript.pubReload);
        Run(0);
        Assert.Equal("49/50", counter.uiText.text);
    }

    [Fact]
    public void CrusherTwelveOpensThePageAndUnlocksAndOfflineShowsTheNoNetworkPanel()
    {
        Selecter();
        CrusherManager like = Card(12);
        Run(0);
        Host.Reachability = NetworkReachability.NotReachable;
        like.Select();
        Assert.NotNull(Find("NoNetwork"));
        Assert.Empty(Host.OpenedUrls);

        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        like.Select();
        Assert.Equal(new[] { "fb://profile/100000000000000" }, Host.OpenedUrls);
        Run(1.1f);
        Assert.Equal("https://www.facebook.com/Welrozo-100000000000000", Host.OpenedUrls[1]);
        // Coming back from the page app skips the browser.
        like.Select();
        Host.Pause(true);
        Run(1.1f);
        Assert.Equal(3, Host.OpenedUrls.Count);
        Assert.Equal(0, PlayerPrefs.GetInt("Achete12"));
        Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Achete12"));
        Assert.Equal("LIKE", like.Titre.text);
    }

    [Fact]
    public void ALockedSawCountsItsAdsUntilItUnlocksAndAnOwnedSawIsSelected()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        AdsSaw saw = Wired<AdsSaw>("Saw1", s =>
        {
            s.nbr = 1;
            s.nbrVideo = 2;
            s.placementName = "Saw1";
            s.SawSprite = new Sprite();
            s.SelectColor = Yellow;
            s.NoNetwork = Find("NoNetwork");
        });
        Run(0);
        Assert.Equal(1, PlayerPrefs.GetInt("SawAchete0"));
        Assert.Equal("0/2", saw.uiText.text);
        saw.AddVideo();
        Run(0);
        Assert.Equal(("1/2", 0), (saw.uiText.text, PlayerPrefs.GetInt("SawAchete1")));
        saw.AddVideo();
        Run(0);
        Assert.Equal(("Select", 1), (saw.uiText.text, PlayerPrefs.GetInt("SawAchete1")));
        Assert.Same(saw.SawSprite, saw.Saw.sprite);

        saw.AddVideo();
        Run(0);
        Assert.Equal(2, PlayerPrefs.GetInt("sawVideo1"));
        SawSelecter saws = Camera.main.GetComponent<SawSelecter>();
        Assert.Equal(1, PlayerPrefs.GetInt("SelectSaw"));
        Assert.Same(saws.Saw[1], saws.SawG.GetComponent<Image>().sprite);
        Assert.Same(saws.Saw[1], saws.SawD.GetComponent<Image>().sprite);
        Assert.Equal(Yellow, saw.GetComponent<Image>().color);
        Assert.False(saw.GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheGemsGiftCountsDownAndClaimAddsFiftyGemsAndRestartsTwelveHours()
    {
        LoadStage();
        Assert.True(Click("Gift"));
        Assert.Equal((50, 43200f), (PlayerPrefs.GetInt("gemsCount"), PlayerPrefs.GetFloat("giftTime")));
        Assert.False(Find("Gift").GetComponent<Button>().interactable);
        Assert.True(Find("GiftReward").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GiftReward"));
        PlayerPrefs.SetFloat("giftTime", 3661.5f);
        Run(0);
        Assert.Equal("01:01:01", TextOf("GiftTime"));
        PlayerPrefs.SetFloat("giftTime", 1);
        Run(1.1f);
        Assert.Equal("00:00:00", TextOf("GiftTime"));
        Assert.True(Find("Gift").GetComponent<Button>().interactable);

        PlayerPrefs.SetFloat("giftTime", 1000);
        PlayerPrefs.SetFloat("Total", 100);
        Find("Gift").GetComponent<GiftTimer>().TimeRemove();
        Assert.Equal(900, PlayerPrefs.GetFloat("giftTime"));
    }

    [Fact]
    public void FiveHundredGemsUnlockCrusherElevenAndRetireTheGift()
    {
        PlayerPrefs.SetInt("gemsCount", 450);
        LoadStage();
        Assert.True(Click("Gift"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achete11"));
        Host.LoadScene(1);
        Run(0);
        Assert.Null(Find("Gift"));
    }
}
