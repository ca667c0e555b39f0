/*
 * Runs the launch scene with scripted answers fed through standard input, then checks where
 * consent, the saved GDPR key, the ad runtime, the banner and the loaded scene end up. Each answer
 * line picks a button index for the next alert in turn: 0 then 0 allows and accepts, 1 then 1
 * refuses both, and 0 then 2 takes the terms choice.
 */
using System.IO;
using EasyMobile;
using UnityEngine;
using Xunit;

public class LaunchTests : Game
{
    /// <summary>
    /// The input reader is swapped in before the scene loads so the answers are waiting when an
    /// alert asks, and Run(0.1f) then gives the loader time to act on them.
    /// </summary>
    static void Launch(string answers)
    {
        System.Console.SetIn(new StringReader(answers));
        Scenes.Register();
        Host.LoadScene(0);
        Run(0.1f);
    }

    [Fact]
    public void AllowThenAcceptSchedulesTheNotificationsAndLoadsTheStage()
    {
        Launch("0\n0\n");
        Assert.Equal(new[] { "Your crusher is waiting", "Your coins piled up" }, Notifications.Scheduled.ConvertAll(n => n.title));
        Assert.True(Notifications.DataPrivacyConsent);
        Assert.True(Advertising.DataPrivacyConsent);
        Assert.Equal(1, PlayerPrefs.GetInt("GDPR"));
        Assert.True(RuntimeManager.IsInitialized());
        Assert.True(Advertising.IsBannerShown);
        Assert.NotNull(Find("Main Camera"));
        Assert.Null(Find("Notif1"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ALaterLaunchLoadsTheStageWithNoAlert()
    {
        PlayerPrefs.SetInt("GDPR", 1);
        // With GDPR already 1 no alert is shown, so no input is needed.
        Launch("");
        Assert.NotNull(Find("Main Camera"));
        Assert.True(RuntimeManager.IsInitialized());
        Assert.True(Advertising.IsBannerShown);
    }

    [Fact]
    public void DontAllowSchedulesNoneAndDenyStillLoadsTheStage()
    {
        Launch("1\n1\n");
        Assert.Empty(Notifications.Scheduled);
        Assert.False(Notifications.DataPrivacyConsent);
        Assert.False(Advertising.DataPrivacyConsent);
        Assert.Equal(1, PlayerPrefs.GetInt("GDPR"));
        Assert.NotNull(Find("Main Camera"));
    }

    [Fact]
    public void TermsOfUseReloadsTheLoaderAndOpensTheTerms()
    {
        Launch("0\n2\n");
        Assert.Contains("https://www.gamestudio.example/terms-of-use", Host.OpenedUrls);
        // The terms choice leaves GDPR at 0 and reloads the loader, so consent is asked again and
        // the ad runtime stays off.
        Assert.Equal(0, PlayerPrefs.GetInt("GDPR"));
        Assert.Null(Find("Main Camera"));
        Assert.NotNull(Find("Notif1"));
        Assert.False(RuntimeManager.IsInitialized());
    }

    [Fact]
    public void TheInitializerStartsTheAdRuntimeOnlyAfterConsent()
    {
        Add<EasyMobileInitializer>("Ads");
        Assert.False(RuntimeManager.IsInitialized());
        PlayerPrefs.SetInt("GDPR", 1);
        Add<EasyMobileInitializer>("Ads2");
        Assert.True(RuntimeManager.IsInitialized());
    }
}
