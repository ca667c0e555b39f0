/*
 * Checks the ad-driven boosts: double money, level-up, the super power and the offline fallback.
 * Clicks go through the base class, rewards take effect on the next frame, and each label is the
 * Text on the button's first child.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BoostTests : Game
{
    static string Label(string boost) => Find(boost).transform.GetChild(0).GetComponent<Text>().text;

    [Fact]
    public void EachBoostStartsWhenItsAdCompletesAndItsLabelCountsDown()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        Assert.Equal(("2min", "3min"), (Label("AdsX2"), Label("AdsLevelUp")));
        Assert.True(Click("AdsX2"));
        Assert.True(Click("AdsLevelUp"));
        Assert.False(AdsX2.doubleMoney || AdsLevelUp.levelUp);
        // The flags turn on only after a frame, not inside the click.
        Run(0);
        Assert.True(AdsX2.doubleMoney && AdsLevelUp.levelUp);
        Assert.True(UnityAdsScript.pubReload);
        // 59.6 and 119.6 seconds left: whole seconds, never ":60".
        Run(60.4f);
        Assert.Equal(("0:59", "1:59"), (Label("AdsX2"), Label("AdsLevelUp")));
        Assert.False(Find("AdsX2").GetComponent<Button>().interactable);
        // After 120 s the two-minute x2 boost ends and its button is clickable again, while
        // level-up runs 60 s more.
        Run(60);
        Assert.Equal("2min", Label("AdsX2"));
        Assert.False(AdsX2.doubleMoney);
        Assert.True(AdsLevelUp.levelUp);
        Assert.True(Find("AdsX2").GetComponent<Button>().interactable);
        Run(60);
        Assert.Equal("3min", Label("AdsLevelUp"));
        Assert.False(AdsLevelUp.levelUp);
    }

    [Fact]
    public void SuperPowerIsFreeBeforeTheGiftTutorialThenCostsAnAdAndLastsFiveSeconds()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        // Before the gift tutorial the label reads FREE. A click sets TutoCadeau to 2, removes
        // MenuBonus and starts the machine's SuperPower animation.
        Assert.Equal("FREE", Label("SuperPower"));
        Assert.True(Click("SuperPower"));
        Assert.Equal(2, PlayerPrefs.GetInt("TutoCadeau"));
        Assert.Null(Find("MenuBonus"));
        Assert.True(Find("Machine").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("SuperPower"));
        // The power is on at 1 s and off by 5.1 s. The cooldown label starts at 2:59, out of 180
        // s.
        Run(1);
        Assert.True(AdsSuperPower.superPower);
        Assert.Equal("2:59", Label("SuperPower"));
        Run(4.1f);
        Assert.False(AdsSuperPower.superPower);
        Assert.Equal(Color.white, Find("Machine").GetComponent<Image>().color);
        // 175 s more leaves 10 s of cooldown and shows Vid. The next use needs an ad, after which
        // timePower is back at 180.
        Run(175);
        Assert.Equal("10s", Label("SuperPower"));
        Assert.True(Find("Vid").activeSelf);
        Assert.True(Click("SuperPower"));
        Assert.True(PlayerPrefs.GetFloat("timePower") <= 0);
        Run(0);
        Assert.True(AdsSuperPower.superPower);
        Assert.Equal(180, PlayerPrefs.GetFloat("timePower"), 0);
    }

    [Fact]
    public void OfflineABoostShowsTheNoNetworkPanel()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        Host.Reachability = NetworkReachability.NotReachable;
        Assert.True(Click("AdsX2"));
        Run(0);
        Assert.NotNull(Find("NoNetwork"));
        Assert.False(AdsX2.doubleMoney);
    }

    [Fact]
    public void SuperPowerSpawnsEveryTenthOfASecond()
    {
        // The static flag is set before loading, so the power is already active. One second of
        // spawning every 0.1 s gives 10 items, allowing one either way for frame timing.
        PlayerPrefs.SetFloat("timeBonus", 100);
        AdsSuperPower.superPower = true;
        LoadStage();
        Run(1);
        Assert.InRange(Items(), 9, 11);
    }
}
