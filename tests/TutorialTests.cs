/*
 * Checks the tutorial counter kept in the Tuto pref. The scene test moves it from 0 to 4 through a
 * tap, the Cadence upgrade, the Item1 upgrade and the crusher tab, with the machine and player
 * lists locked until their hinted button is clicked. The other two tests build a lone BreakScript
 * with five step objects to check TutoA and its start-up state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TutorialTests : Game
{
    [Fact]
    public void EachScriptAdvancesTheTutorialFromTheFirstTapToTheCrusherMenu()
    {
        LoadStage();
        Assert.NotNull(Find("Tuto"));
        Assert.NotNull(Find("TutoTap"));
        Tap();
        Assert.Equal(1, PlayerPrefs.GetInt("Tuto"));
        Assert.Null(Find("TutoTap"));

        // Ten coins bring up the first coin hint; the menu is hidden and the machine list cannot
        // scroll until Cadence is clicked.
        PlayerPrefs.SetFloat("coinsCounter", 10);
        Run(0);
        Assert.NotNull(Find("TutoCoins1"));
        Assert.NotNull(Find("Unclick"));
        Assert.Null(Find("Menu"));
        Assert.False(Find("MachineUpgarde").GetComponent<ScrollRect>().enabled);
        Assert.True(Click("Cadence"));
        Assert.Equal(2, PlayerPrefs.GetInt("Tuto"));
        Assert.Null(Find("TutoCoins1"));
        Assert.NotNull(Find("TutoButton2"));
        Assert.True(Find("MachineUpgarde").GetComponent<ScrollRect>().enabled);

        // 200 coins bring up the second hint, and the player list stays locked until Item1 is
        // clicked.
        PlayerPrefs.SetFloat("coinsCounter", 200);
        Run(0);
        Assert.NotNull(Find("TutoCoins2"));
        Assert.False(Find("PlayerUpgarde").GetComponent<ScrollRect>().enabled);
        Assert.True(Click("Item1"));
        Assert.Equal(3, PlayerPrefs.GetInt("Tuto"));
        Assert.Null(Find("TutoCoins2"));
        Assert.True(Find("PlayerUpgarde").GetComponent<ScrollRect>().enabled);

        Assert.True(Click("TabCrusher"));
        Assert.Equal(4, PlayerPrefs.GetInt("Tuto"));
        Assert.Null(Find("Tuto3"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TutoAShowsTheStepsInTurnAndEndsTheTutorialAtTheFourth()
    {
        var steps = new GameObject[5];
        // The setup callback gives the object an Animator and five inactive step objects before
        // Run(0), so the start-up frame alone decides which steps show.
        var breaker = Add<BreakScript>("Ecraseur", b =>
        {
            b.gameObject.AddComponent<Animator>();
            for (int i = 0; i < 5; i++) steps[i] = Obj("Step" + i, false);
            b.Tuto = steps;
        });
        Run(0);
        Assert.True(steps[0].activeSelf && steps[1].activeSelf);
        // Each TutoA hides the current step and shows the next, from 1 through 4; one more call
        // hides step 4 and overlay step 0 and saves Tuto as 1.
        for (int step = 2; step <= 4; step++)
        {
            breaker.TutoA();
            Assert.False(steps[step - 1].activeSelf);
            Assert.True(steps[step].activeSelf);
        }
        breaker.TutoA();
        Assert.False(steps[4].activeSelf || steps[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("Tuto"));
        // Once finished, a further call does not bring step 1 back.
        breaker.TutoA();
        Assert.False(steps[1].activeSelf);
    }

    [Fact]
    public void TheOverlayStaysUntilStepFourAndStageOneWaitsForItsPurchase()
    {
        // At Tuto 3 only overlay step 0 shows, and with stage1 unsaved, the stage 1 Animator stays
        // disabled.
        PlayerPrefs.SetInt("Tuto", 3);
        var steps = new GameObject[5];
        var stage1 = Add<BreakScript>("Ecraseur", b =>
        {
            b.gameObject.AddComponent<Animator>();
            for (int i = 0; i < 5; i++) steps[i] = Obj("Step" + i, false);
            b.Tuto = steps;
            b.stage = 1;
        });
        Run(0);
        Assert.True(steps[0].activeSelf);
        Assert.False(steps[1].activeSelf);
        Assert.False(stage1.GetComponent<Animator>().enabled);
    }
}
