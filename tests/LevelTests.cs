/*
 * Checks the level-up and gift flows on a loaded stage: reaching the crush target opens the
 * level-up popup, and each claim pays a bonus, advances the level and raises the target.
 * Reachability and RuntimeManager.Init pick the path: offline pays at once, while with the ad
 * runtime started a tripled claim or an interstitial holds payment until the next frame.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game
{
    // No consent asked yet, so no ad is ready until a test starts the ad runtime.
    public LevelTests() => LoadStage();

    static float Coins => PlayerPrefs.GetFloat("coinsCounter");

    [Fact]
    public void CrushingToTheTargetOpensTheLevelUpAndEachClaimPaysTheBonus()
    {
        PlayerPrefs.SetInt("itemsCrush", 50);
        Run(0);
        Assert.True(Click("LevelUp"));
        Assert.Equal("$300", TextOf("BonusValue"));
        Host.Reachability = NetworkReachability.NotReachable;
        Assert.True(Click("ClaimX1"));
        // Offline, ClaimX1 pays the $300 bonus at once, reaches level 2, sets the target to 100
        // and clears the crush count.
        Assert.Equal((300f, 2, 100f, 0), (Coins, PlayerPrefs.GetInt("level"), PlayerPrefs.GetFloat("nbrCrush"), PlayerPrefs.GetInt("itemsCrush")));
        Run(0);
        Assert.Null(Find("LevelUp"));
        Assert.Null(Find("Bonus"));
        Assert.Equal("Lvl 2", TextOf("LevelText"));

        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        RuntimeManager.Init();
        PlayerPrefs.SetInt("itemsCrush", 100);
        Run(0);
        Assert.True(Click("LevelUp"));
        Assert.True(Click("ClaimX3"));
        // A second tap before the ad ends pays nothing more.
        Assert.True(Click("ClaimX3"));
        Assert.Equal(300, Coins);
        Run(0);
        // The tripled level-2 bonus adds 900 to the 300 already held, giving 1200, and the target
        // rises by 50 to 150.
        Assert.Equal((1200f, 3, 150f), (Coins, PlayerPrefs.GetInt("level"), PlayerPrefs.GetFloat("nbrCrush")));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheCrushTargetGrowsByTheStepOfTheNewLevelsBand()
    {
        var levels = Find("Level").GetComponent<LevelManager>();
        // Each pair is the level before Claim and how much the target grows, with nbrCrush reset
        // to 1000 first so only that growth is seen: 50 from level 4, 100 from 5, and none from
        // 50.
        foreach (var (level, step) in new[] { (4, 50), (5, 100), (10, 200), (20, 500), (30, 700), (40, 1000), (50, 0) })
        {
            PlayerPrefs.SetInt("level", level);
            PlayerPrefs.SetFloat("nbrCrush", 1000);
            levels.Claim();
            Assert.Equal(1000 + step, PlayerPrefs.GetFloat("nbrCrush"));
        }
    }

    [Fact]
    public void LevelsTenAndThirtyUnlockCrushersTwoAndSixWithTheirPopup()
    {
        var levels = Find("Level").GetComponent<LevelManager>();
        var daily = Camera.main.GetComponent<DailyReward>();
        foreach (var (level, crusher) in new[] { (9, 2), (29, 6) })
        {
            PlayerPrefs.SetInt("level", level);
            // Claiming from 9 or 29 reaches level 10 or 30, which marks crusher 2 or 6 as bought
            // and shows its sprite in the reward popup.
            levels.Claim();
            Assert.Equal(1, PlayerPrefs.GetInt("Achete" + crusher));
            Assert.Same(daily.Ecraseur[crusher], daily.EcraseurO.GetComponent<Image>().sprite);
            Assert.True(daily.Reward.activeSelf);
        }
    }

    [Fact]
    public void OnlineClaimX1PaysOnceTheInterstitialClosesAfterTheGiftTutorial()
    {
        PlayerPrefs.SetInt("itemsCrush", 50);
        Run(0);
        Click("LevelUp");
        Click("ClaimX1");
        Run(0);
        // With TutoCadeau unset this claim pays nothing; setting it to 2 lets the next one pay.
        Assert.Equal(0, Coins);
        PlayerPrefs.SetInt("TutoCadeau", 2);
        // With no interstitial ready the bonus is paid at once.
        Assert.True(Click("ClaimX1"));
        Assert.Equal((300f, 2), (Coins, PlayerPrefs.GetInt("level")));
        RuntimeManager.Init();
        PlayerPrefs.SetInt("itemsCrush", 100);
        Run(0);
        Click("LevelUp");
        Click("ClaimX1");
        Click("ClaimX1");
        Assert.Equal(300, Coins);
        // The interstitial sets pubReload, and neither tap pays until the next frame, which adds
        // 300 once.
        Assert.True(UnityAdsScript.pubReload);
        Run(0);
        Assert.Equal((600f, 3), (Coins, PlayerPrefs.GetInt("level")));
    }

    [Fact]
    public void TheParachuteGiftDropsInTurnAndPaysOnceOrThreeTimes()
    {
        Animator parachute = Controller.Cadeau.GetComponent<Animator>();
        float dropped = 0;
        // Frames are half a second, at most 400 of them; dropped keeps the latest time the
        // animator was in ParachuteBonus, so that state is last seen near 90 s.
        for (int frame = 0; frame < 400 && !parachute.GetCurrentAnimatorStateInfo(0).IsName("ParachuteBonus1"); frame++)
        {
            Host.Frame(0.5f);
            if (parachute.GetCurrentAnimatorStateInfo(0).IsName("ParachuteBonus")) dropped = Time.time;
        }
        Assert.Equal(90, dropped, 0);
        Assert.Equal(165, Time.time, 0);
        Assert.True(Controller.Cadeau.activeSelf);

        Assert.True(Click("Cadeau"));
        Assert.Equal("$150", TextOf("BonusCadeauValue"));
        Host.Reachability = NetworkReachability.NotReachable;
        Assert.True(Click("ClaimCadeauX1"));
        Assert.Equal(150, Coins);
        Assert.Null(Find("BonusCadeau"));
        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        RuntimeManager.Init();
        Assert.True(Click("Cadeau"));
        Assert.True(Click("ClaimCadeauX3"));
        Run(0);
        // Offline the gift pays $150 once; online the tripled claim adds 450 after the ad,
        // reaching 600, and gifts leave the level at 1.
        Assert.Equal(600, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
    }
}
