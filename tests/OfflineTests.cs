using System;
using UnityEngine;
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
        Assert.InRange((now.TimeOfDay.TotalSeconds - saved + 86400) % 86400, 0, 3);
        Assert.Equal(now.Day, PlayerPrefs.GetFloat("currentDay"));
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
    public void WithoutTheTimeServerTheRequestFailsAndNothingIsSaved()
    {
        Add<CoinsRewardInternet>("Main Camera");
        RunUntil(() => log.ToString().Contains("Error"));
        Assert.Equal(0, PlayerPrefs.GetInt("firstTime"));
        Assert.Equal(-1, PlayerPrefs.GetFloat("currentTimeHours", -1));
    }
}
