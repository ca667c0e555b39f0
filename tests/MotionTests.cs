/*
 * Checks motion and timing on a loaded stage: the belt slides and wraps, the wheels and equalizer
 * turn, touches and arrows tilt the platform, speeds and chrono fills follow their saved keys,
 * effects remove themselves, and the HUD is placed by screen shape. Positions and angles are
 * compared before and after Run(0) steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MotionTests : Game
{
    [Fact]
    public void TheBeltMovesByItsForceAndWrapsAtTheRightEdge()
    {
        LoadStage();
        PlayerPrefs.SetFloat("timeForce0", 2);
        GameObject belt = Find("Convoyeur");
        belt.transform.position = new Vector3(2.40f, 1, 0);
        Run(0);
        // At force 2 one step moves the belt 0.02; two more carry it past the right edge, where it
        // jumps to -0.78 with y kept at 1.
        Assert.Equal(2.42f, belt.transform.position.x, 4);
        Run(0);
        Run(0);
        Assert.Equal((-0.78f, 1f), (belt.transform.position.x, belt.transform.position.y));
        PlayerPrefs.SetFloat("timeForce0", 0);
        // With force 0 a whole second passes without any movement.
        Run(1);
        Assert.Equal(-0.78f, belt.transform.position.x);
    }

    [Fact]
    public void TheWheelsTurnAndTheEqualizerAlternatesEveryTwoSeconds()
    {
        PlayerPrefs.SetFloat("timeForce", 2);
        PlayerPrefs.SetInt("stage1", 1);
        LoadStage(2);
        GameObject left = Find("RoueG"), right = Find("RoueD"), equalizer = Find("Egalisateur");
        Assert.Equal((-102f, 98f, -3f), (left.transform.eulerAngles.z, right.transform.eulerAngles.z, equalizer.transform.eulerAngles.z));
        // Once the first two seconds pass the equalizer gains 1 degree per step; after two more it
        // loses 3 per step.
        Run(2.1f);
        float angle = equalizer.transform.eulerAngles.z;
        Run(0);
        Assert.Equal(angle + 1, equalizer.transform.eulerAngles.z, 3);
        Run(2);
        angle = equalizer.transform.eulerAngles.z;
        Run(0);
        Assert.Equal(angle - 3, equalizer.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void ArrowsAndTouchesTurnThePlatform()
    {
        LoadStage();
        GameObject platform = Find("Platforme");
        // A touch at x 100 tilts the platform +4 in one step, one at x 1000 tilts it back the
        // other way, and an arrow turns it by 2; touches are cleared before the keys so they no
        // longer count.
        Host.SetTouches(new Touch { position = new Vector2(100, 500) });
        Run(0);
        Assert.Equal(4, platform.transform.eulerAngles.z);
        Host.SetTouches(new Touch { position = new Vector2(1000, 500) });
        Run(0);
        Run(0);
        Host.SetTouches();
        Assert.Equal(-4, platform.transform.eulerAngles.z);
        Host.SetKey(KeyCode.LeftArrow, true);
        Run(0);
        Host.SetKey(KeyCode.LeftArrow, false);
        Assert.Equal(-2, platform.transform.eulerAngles.z);
        Host.SetKey(KeyCode.RightArrow, true);
        Run(0);
        Assert.Equal(-4, platform.transform.eulerAngles.z);
    }

    [Fact]
    public void AStageWithNoSavedSpeedIsSeeded()
    {
        PlayerPrefs.SetFloat("timeSpeed", 1.5f);
        LoadStage(2);
        // The unsuffixed timeSpeed is copied to stage 0, while stage 1, with no saved speed, is
        // seeded with 1.
        Assert.Equal((1.5f, 1f), (PlayerPrefs.GetFloat("timeSpeed0"), PlayerPrefs.GetFloat("timeSpeed1")));
        Assert.Equal(1, Find("Ecraseur").GetComponent<Animator>().speed);
        // A further stage with no speed is seeded under its own key.
        EcraseurAnim third = Add<EcraseurAnim>("Ecraseur2", c => { c.stage = 2; c.gameObject.AddComponent<Animator>(); });
        Run(0);
        Assert.Equal((1f, 1f), (third.GetComponent<Animator>().speed, PlayerPrefs.GetFloat("timeSpeed2")));
    }

    [Fact]
    public void TheChronoFillRunsDownOverItsTimeAndRefills()
    {
        PlayerPrefs.SetFloat("timeScratch1", 2);
        PlayerPrefs.SetFloat("timeReload1", 4);
        LoadStage(2);
        EcraseurAnim crusher = Find("Ecraseur").GetComponent<EcraseurAnim>();
        crusher.Chrono1.SetActive(true);
        crusher.Chrono2.SetActive(true);
        Image scratch = crusher.Chrono1.GetComponent<Image>(), reload = crusher.Chrono2.GetComponent<Image>();
        Run(1);
        // Fill is what remains of each cycle: after 1 s, 1 of 2 s leaves 0.5 and 1 of 4 s leaves
        // 0.75.
        Assert.Equal((0.5f, 0.75f), (scratch.fillAmount, reload.fillAmount), new Near(0.02f));
        Run(1.1f);
        // At 2.1 s the 2 s scratch cycle has restarted about 0.05 s in, so its fill is back near
        // 0.95.
        Assert.InRange(scratch.fillAmount, 0.9f, 1);
    }

    [Fact]
    public void EffectsGoAfterTheirTimeAndStopHidesItsObject()
    {
        var smoke = Add<DestroyParticules>("Smoke");
        var crack = Add<DestroyParticules>("Crack", d => d.tag = "Crack");
        Run(3.6f);
        // The untagged effect is gone by 3.6 s, while the Crack-tagged one lasts longer but is
        // gone by 25.1 s in all.
        Assert.False(smoke);
        Assert.True(crack);
        Run(21.5f, 0.5f);
        Assert.False(crack);

        LoadStage();
        Assert.True(Click("Gift"));
        Run(0.9f);
        Assert.NotNull(Find("GiftReward"));
        Run(0.2f);
        Assert.Null(Find("GiftReward"));
    }

    [Fact]
    public void ATallScreenMovesTheHudAndAStandardOneLeavesIt()
    {
        // Host.Reset clears the previous stage so each size loads fresh; 1125 by 2436 is taller in
        // proportion than 1080 by 1920 and moves the coins, shrinks them to 0.45 and lifts the
        // belt to -0.8.
        foreach (var (width, height, moved) in new[] { (1125, 2436, true), (1080, 1920, false) })
        {
            Host.Reset();
            Host.SetScreen(width, height);
            LoadStage();
            ScreenResolution layout = Camera.main.GetComponent<ScreenResolution>();
            Assert.Equal(moved, layout.Coins.transform.position.x == 0.1f && layout.Coins.transform.position.y == -0.2f);
            Assert.Equal(moved ? 0.45f : 1, layout.Coins.transform.localScale.x);
            Assert.Equal(moved ? -0.8f : -1, layout.Convoyeur.transform.position.y, 4);
        }
    }
}
