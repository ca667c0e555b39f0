/*
 * Covers offline earnings: the time request that saves the clock on first launch, the seconds
 * counted from that save on a later launch or resume, the reward built from them, the claim
 * buttons and the daily crusher. TimeServerRunning keeps a local time server up for its using
 * block; without it the request logs an error and saves nothing. Requests are counted by their log
 * line, and the saved time lives in separate hour, minute, second, day-of-month and day-count keys
 * that SaveTimeAgo rewinds. CoinsReward pays the same way from the device clock on pause and
 * resume.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OfflineTests : Game
{
    [Fact]
    public void AFirstLaunchSavesTheTimeServersClock()
    {
        using (TimeServerRunning())
        {
            Add<CoinsRewardInternet>("Main Camera");
            RunUntil(() => PlayerPrefs.GetInt("firstTime") == 1);
        }
        DateTime now = DateTime.UtcNow;
        float saved = PlayerPrefs.GetFloat("currentTimeHours") * 3600 + PlayerPrefs.GetFloat("currentTimeMinuts") * 60 + PlayerPrefs.GetFloat("currentTimeSecond");
        // Adding a day before the modulo keeps the gap positive when midnight falls between save
        // and now: 86399 saved and 1 now gives (1 - 86399 + 86400) % 86400 = 2.
        Assert.InRange((now.TimeOfDay.TotalSeconds - saved + 86400) % 86400, 0, 3);
        Assert.Equal(now.Day, PlayerPrefs.GetFloat("currentDay"));
        // currentDay is the day of the month, while currentTimeDays counts whole days since the
        // DateTime epoch.
        Assert.Equal(now.Date.Ticks / TimeSpan.TicksPerDay, PlayerPrefs.GetFloat("currentTimeDays"));
        Assert.Equal(1, PlayerPrefs.GetInt("startDaily"));
    }

    [Fact]
    public void ALaterLaunchPaysTheTimeAwayFromTheServersClock()
    {
        DateTime hourAgo = DateTime.UtcNow.AddHours(-1);
        PlayerPrefs.SetInt("firstTime", 1);
        PlayerPrefs.SetFloat("currentDay", DateTime.UtcNow.Day);
        PlayerPrefs.SetFloat("currentTimeHours", hourAgo.Hour);
        PlayerPrefs.SetFloat("currentTimeMinuts", hourAgo.Minute);
        PlayerPrefs.SetFloat("currentTimeSecond", hourAgo.Second);
        PlayerPrefs.SetInt("Items", 1);
        // One item of value 30 with cadence 2 makes the reward half the seconds away, about 1800.
        PlayerPrefs.SetFloat("valueItems1", 30);
        PlayerPrefs.SetFloat("timeCadence0", 2);
        using (TimeServerRunning())
        {
            LoadStage();
            RunUntil(() => PlayerPrefs.GetFloat("coinsReward") > 0);
        }
        float total = PlayerPrefs.GetFloat("Total");
        Assert.InRange(total, 3599, 3603);
        // Total x Items x (valueItems / 30) / cadence
        Assert.Equal(total / 2, PlayerPrefs.GetFloat("coinsReward"));
        Assert.True(Find("CoinsReward").activeSelf);
        Assert.Equal(DateTime.UtcNow.Hour, PlayerPrefs.GetFloat("endTimeHours"));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyReward"));
    }

    [Fact]
    public void DaysAwayCountFromTheSavedDate()
    {
        PlayerPrefs.SetInt("firstTime", 1);
        PlayerPrefs.SetFloat("currentDay", DateTime.UtcNow.Day);
        // Two days ago, five seconds later in the day than now.
        TimeSpan away = TimeSpan.FromDays(2) - TimeSpan.FromSeconds(5);
        SaveTimeAgo(away);
        // Both the day count and the time of day are rewound, so the gap is two days less five
        // seconds: 2 x 86400 - 5 = 172795.
        PlayerPrefs.SetFloat("currentTimeDays", (DateTime.UtcNow - away).Ticks / TimeSpan.TicksPerDay);
        using (TimeServerRunning())
        {
            LoadStage();
            RunUntil(() => PlayerPrefs.GetFloat("coinsReward") > 0);
        }
        Assert.InRange(PlayerPrefs.GetFloat("Total"), away.TotalSeconds - 1, away.TotalSeconds + 3);
    }

    [Fact]
    public void WithoutTheTimeServerTheRequestFailsAndNothingIsSaved()
    {
        Add<CoinsRewardInternet>("Main Camera");
        RunUntil(() => log.ToString().Contains("Error"));
        Assert.Equal(0, PlayerPrefs.GetInt("firstTime"));
        // The -1 default comes back only when the key was never written.
        Assert.Equal(-1, PlayerPrefs.GetFloat("currentTimeHours", -1));
    }

    /// <summary>
    /// Only the time-of-day keys are rewound; callers set currentDay or currentTimeDays themselves
    /// when the day matters.
    /// </summary>
    static void SaveTimeAgo(TimeSpan away)
    {
        DateTime then = DateTime.UtcNow - away;
        PlayerPrefs.SetFloat("currentTimeHours", then.Hour);
        PlayerPrefs.SetFloat("currentTimeMinuts", then.Minute);
        PlayerPrefs.SetFloat("currentTimeSecond", then.Second);
    }

    int Requests => Regex.Matches(log.ToString(), "connecting to php").Count;

    [Fact]
    public void ComingBackAfterAPausePaysTheTimeAwayAndEachClaimAddsIt()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        // With no cadence key saved the divisor is 3, so an hour away pays 3600 / 3 = 1200, shown
        // as $1.20K.
        PlayerPrefs.SetInt("Items", 1);
        PlayerPrefs.SetFloat("valueItems1", 30);
        using (TimeServerRunning())
        {
            LoadStage();
            RunUntil(() => PlayerPrefs.GetInt("firstTime") == 1);
            SaveTimeAgo(TimeSpan.FromHours(1));
            Host.Pause(true);
            Host.Pause(false);
            RunUntil(() => PlayerPrefs.GetFloat("coinsReward") > 0);
            Run(0);
            // Total x Items x (valueItems / 30) / cadence
            float reward = PlayerPrefs.GetFloat("coinsReward");
            Assert.Equal(PlayerPrefs.GetFloat("Total") / 3, reward);
            Assert.InRange(reward, 1199, 1201);
            Assert.Equal("$1.20K", TextOf("RewardValue"));
            Assert.True(Click("CLAIM"));
            Assert.Equal((reward, 0f), (PlayerPrefs.GetFloat("coinsCounter"), PlayerPrefs.GetFloat("coinsReward")));
            Assert.Null(Find("CoinsReward"));
            Assert.NotNull(Find("CoinsRewardAnim"));

            // Waiting for the third request and the second SaveTime line lets the earlier round
            // trips finish before the saved time is rewound by two hours.
            RunUntil(() => Requests == 3);
            RunUntil(() => Regex.Matches(log.ToString(), "SaveTime").Count == 2);
            SaveTimeAgo(TimeSpan.FromHours(2));
            Host.Pause(true);
            Host.Pause(false);
            RunUntil(() => PlayerPrefs.GetFloat("coinsReward") > 0);
            Run(0);
        }
        float tripled = PlayerPrefs.GetFloat("coinsReward");
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        Assert.True(Click("CLAIMX3"));
        Run(0);
        // CLAIMX3 adds three times the pending reward after the next frame and zeroes it.
        Assert.Equal(coins + tripled * 3, PlayerPrefs.GetFloat("coinsCounter"));
        Assert.Equal(0, PlayerPrefs.GetFloat("coinsReward"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheDeviceClockPathSavesThePauseAndCountsTheHourWrapPastMidnight()
    {
        PlayerPrefs.SetInt("Items", 1);
        PlayerPrefs.SetFloat("valueItems1", 30);
        PlayerPrefs.SetFloat("timeCadence0", 1);
        CoinsReward reward = Add<CoinsReward>("Main Camera", r =>
        {
            r.GetCoins = Obj("GetCoins", false, typeof(Animator));
            r.GetCoinsButton = Wired<GetReward>("CLAIM").gameObject;
        });
        // The resume the engine sends at launch, before any pause, pays nothing.
        Host.Pause(false);
        Assert.False(reward.GetCoins.activeSelf);
        Host.Pause(true);
        Assert.Equal(1, PlayerPrefs.GetInt("firstTime"));
        // The pause saves the device clock and marks firstTime.
        Assert.Equal(DateTime.UtcNow.Minute, PlayerPrefs.GetFloat("currentTimeMinuts"), 0);
        // Saved an hour ahead of the clock, so the end hour is below the saved one: 23 hours away.
        SaveTimeAgo(TimeSpan.FromHours(-1));
        Host.Pause(false);
        Assert.InRange(PlayerPrefs.GetFloat("Total"), 82798, 82802);
        // With one item of value 30 and cadence 1 the reward equals Total.
        Assert.Equal(PlayerPrefs.GetFloat("Total"), PlayerPrefs.GetFloat("coinsReward"));
        Assert.True(reward.GetCoins.activeSelf);
        Assert.StartsWith("$82.", reward.GetCoinsButton.GetComponent<GetReward>().uiText.text);
        // Saved two seconds ahead, mostly in the same hour: a day less two seconds away.
        SaveTimeAgo(TimeSpan.FromSeconds(-2));
        Host.Pause(false);
        Assert.InRange(PlayerPrefs.GetFloat("Total"), 86396, 86399);
    }

    [Fact]
    public void TheServerPathPaysAtLeastOneCoinAndCountsAtMostEightItemsOnStageZero()
    {
        PlayerPrefs.SetInt("firstTime", 1);
        PlayerPrefs.SetFloat("currentDay", DateTime.UtcNow.Day);
        SaveTimeAgo(TimeSpan.FromHours(1));
        using (TimeServerRunning())
        {
            LoadStage();
            RunUntil(() => PlayerPrefs.GetFloat("coinsReward") > 0);
            // With no items saved the reward still comes out as 1 coin.
            Assert.Equal(1, PlayerPrefs.GetFloat("coinsReward"));

            PlayerPrefs.SetInt("Items", 12);
            PlayerPrefs.SetFloat("valueItems8", 30);
            PlayerPrefs.SetFloat("valueItems12", 3000);
            // Zeroing coinsReward first makes the wait below see only the new payout.
            PlayerPrefs.SetFloat("coinsReward", 0);
            Host.Pause(true);
            Host.Pause(false);
            RunUntil(() => PlayerPrefs.GetFloat("coinsReward") > 0);
        }
        // Twelve items are saved but only eight count, and item 12's value of 3000 has no effect:
        // Total x 8 x (30 / 30) / 3.
        Assert.Equal(PlayerPrefs.GetFloat("Total") * 8 / 3, PlayerPrefs.GetFloat("coinsReward"), 1);
    }

    [Fact]
    public void NothingIsAskedOrPaidWhileAnAdJustClosedOrOffline()
    {
        LoadStage();
        Assert.Equal(1, Requests);
        // The resume the engine sends at launch, with no pause before it, asks nothing.
        Host.Pause(false);
        Assert.Equal(1, Requests);
        // pubReload marks an ad as just closed; a resume then sends no request, and the flag
        // clears by 3.1 s.
        UnityAdsScript.pubReload = true;
        Host.Pause(true);
        Host.Pause(false);
        Assert.Equal(1, Requests);
        Run(3.1f);
        Assert.False(UnityAdsScript.pubReload);
        Host.Reachability = NetworkReachability.NotReachable;
        Host.Pause(false);
        Assert.Equal(1, Requests);
        // Offline, a resume logs the connection error instead of sending a request.
        Assert.Contains("Error. Check internet connection!", log.ToString());
        Host.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Host.Pause(false);
        Assert.Equal(2, Requests);
    }

    [Fact]
    public void ANewServerDayClaimsTheNextDaysCrusher()
    {
        PlayerPrefs.SetInt("firstTime", 1);
        // 40 is no day of any month, so it never matches the server's day and a new day is always
        // seen.
        PlayerPrefs.SetFloat("currentDay", 40);
        SaveTimeAgo(TimeSpan.Zero);
        using (TimeServerRunning())
        {
            LoadStage();
            RunUntil(() => PlayerPrefs.GetInt("day") == 1);
        }
        var daily = Camera.main.GetComponent<DailyReward>();
        // The first new day sets day to 1 and shows crusher 1 in the popup.
        Assert.Equal((1, 1), (PlayerPrefs.GetInt("Achete0"), PlayerPrefs.GetInt("Achete1")));
        Assert.Same(daily.Ecraseur[1], daily.EcraseurO.GetComponent<Image>().sprite);
        Assert.True(daily.Reward.activeSelf);
        Assert.Equal(DateTime.UtcNow.Day, PlayerPrefs.GetFloat("currentDay"));
        Assert.Equal(0, PlayerPrefs.GetInt("DailyReward"));
    }

    [Fact]
    public void DayFlagsComeBackAtStartAndNothingIsGrantedPastDayTen()
    {
        PlayerPrefs.SetInt("day", 5);
        LoadStage();
        // The flags day 5 restores are those of crushers 0, 1, 3 and 5.
        Assert.Equal(new[] { 1, 1, 0, 1, 0, 1, 0, 0 }, Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5, 6, 7 }, i => PlayerPrefs.GetInt("Achete" + i)));
        var daily = Camera.main.GetComponent<DailyReward>();
        // With DailyReward 0, CheckDay leaves the day as it is.
        daily.CheckDay();
        Assert.Equal(5, PlayerPrefs.GetInt("day"));
        PlayerPrefs.SetInt("day", 10);
        PlayerPrefs.SetInt("DailyReward", 1);
        daily.CheckDay();
        // With DailyReward set at day 10 the day still advances to 11, but no crusher popup
        // appears and the flag stays set.
        Assert.Equal(11, PlayerPrefs.GetInt("day"));
        Assert.False(daily.Reward.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("DailyReward"));
    }

    [Fact]
    public void ClaimX3ShowsOneAdAndPaysThreeTimesOnEveryClaim()
    {
        EasyMobile.RuntimeManager.Init();
        Add<CoinsRewardInternet>("Main Camera", c =>
        {
            // Tagging the object MainCamera and giving it a Camera makes Camera.main return it.
            c.tag = "MainCamera";
            c.gameObject.AddComponent<Camera>();
        });
        GetReward x3 = Wired<GetReward>("CLAIMX3");
        Run(0);
        for (int claim = 1; claim <= 2; claim++)
        {
            PlayerPrefs.SetFloat("coinsReward", 100);
            Assert.True(Host.Click(x3.GetComponent<Button>()));
            Run(0);
            Assert.Equal(300 * claim, PlayerPrefs.GetFloat("coinsCounter"));
            // Each claim of 100 pays 300 after one frame, and exactly one more rewarded ad is
            // logged each time.
            Assert.Equal(claim, Regex.Matches(log.ToString(), "Rewarded ad ClaimX3 shown").Count);
        }
        Assert.Empty(Host.Errors);
    }
}
