/*
 * Checks when interstitial ads appear, how the ad timer behaves offline, when the ad-reload flag
 * clears, when the no-network panel shows and when a rating is requested. Each test sets
 * PlayerPrefs keys before LoadStage so the scene's first frame reads them, then advances time with
 * Run and asserts on counts. Ad showings are counted by matching text in the captured log, so the
 * counts grow over the whole test.
 */
using System.Text.RegularExpressions;
using EasyMobile;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdPacingTests : Game
{
    /// <summary>
    /// Counts every match since the test began, so each assertion is a running total, not a count
    /// for one interval.
    /// </summary>
    int Interstitials => Regex.Matches(log.ToString(), "Interstitial ad Timer shown").Count;

    [Fact]
    public void TheInterstitialShowsAfterTheFirstIntervalThenEveryMinute()
    {
        // Without TutoCadeau at 2 the timer runs out with no ad, as the third test shows.
        PlayerPrefs.SetInt("TutoCadeau", 2);
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        // 99 s in half-second frames is 198 frames and shows no ad; 1.5 s more crosses the first
        // interval at about 100 s.
        Run(99, 0.5f);
        Assert.Equal(0, Interstitials);
        Run(1.5f, 0.5f);
        Assert.Equal(1, Interstitials);
        // 59 s more stays just short of 160 s; the next 1.5 s crosses the second showing, so later
        // intervals are one minute.
        Run(59, 0.5f);
        Assert.Equal(1, Interstitials);
        Run(1.5f, 0.5f);
        Assert.Equal(2, Interstitials);
        // Both timers log it when they run out: at 100 and 160 s, and the round timer at 80 and 140 s.
        Assert.Equal(4, FB.LoggedEvents.FindAll(e => e == "ad_shown_interstitial").Count);
    }

    [Fact]
    public void AfterTheTutorialTheFirstIntervalIsThirtySecondsAndOfflineTheTimersStop()
    {
        PlayerPrefs.SetInt("Tuto", 1);
        PlayerPrefs.SetInt("TutoCadeau", 2);
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        var timer = Find("AdTimer").GetComponent<UnityAdsInterstitiel>();
        Run(15);
        // Halfway through a 30 s interval the fill is 0.5, to one decimal place.
        Assert.Equal(0.5f, timer.timerImage.fillAmount, 1);
        Host.Reachability = NetworkReachability.NotReachable;
        // Offline, the image hides and the static AdsTimer.timer stays at 15, so the countdown
        // freezes rather than restarting.
        Run(100, 0.5f);
        Assert.False(timer.timerImage.enabled);
        Assert.Equal(15, AdsTimer.timer, 0);
        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Back online, the remaining 15 s plus one frame is enough for the first ad, so the
        // countdown resumes where it stopped.
        Run(15.5f, 0.5f);
        Assert.True(timer.timerImage.enabled);
        Assert.Equal(1, Interstitials);
    }

    [Fact]
    public void BeforeTheGiftTutorialTheTimerRunsOutWithoutAnAd()
    {
        PlayerPrefs.SetInt("Tuto", 1);
        PlayerPrefs.SetInt("GDPR", 1);
        LoadStage();
        Run(31, 0.5f);
        Assert.Equal(0, Interstitials);
        // After the 30 s interval passes with no ad, the next countdown starts near 60.
        Assert.InRange(AdsTimer.timer, 59, 60);
    }

    [Fact]
    public void TheAdFlagClearsThreeSecondsAfterItIsSet()
    {
        LoadStage();
        // The flag is set directly; it must survive 2.9 s and be cleared by 3.1 s.
        UnityAdsScript.pubReload = true;
        Run(2.9f);
        Assert.True(UnityAdsScript.pubReload);
        Run(0.2f);
        Assert.False(UnityAdsScript.pubReload);
    }

    [Fact]
    public void TheNoNetworkPanelShowsOnlyOffline()
    {
        LoadStage();
        // The panel is reached through the LevelManager's DetectNetwork object and stays inactive
        // until reachability is NotReachable.
        NoNetwork panel = Find("Level").GetComponent<LevelManager>().DetectNetwork.GetComponent<NoNetwork>();
        panel.DetectNetwork();
        Assert.False(panel.gameObject.activeSelf);
        Host.Reachability = NetworkReachability.NotReachable;
        panel.DetectNetwork();
        Assert.True(panel.gameObject.activeSelf);
    }

    [Fact]
    public void PlayAsksForARatingAtThreeMinutesAndAgainAtTheThousandthSecond()
    {
        LoadStage();
        // 179 + 0.9 stays under 180, so there is no request and GDPR stays 0; five seconds more
        // brings one request and sets GDPR to 3.
        PlayerPrefs.SetFloat("rateTime", 179);
        Run(0.9f);
        Assert.Equal((0, 0), (StoreReview.RequestCount, PlayerPrefs.GetInt("GDPR")));
        Run(5);
        Assert.Equal(1, StoreReview.RequestCount);
        Assert.Equal(3, PlayerPrefs.GetInt("GDPR"));
        // Crossing 1000 s sets GDPR to 4, and one more second adds no StoreReview request.
        PlayerPrefs.SetFloat("rateTime", 999.9f);
        Run(0.2f);
        Assert.Equal(4, PlayerPrefs.GetInt("GDPR"));
        int asked = StoreReview.RequestCount;
        Run(1);
        Assert.Equal(asked, StoreReview.RequestCount);
    }
}
