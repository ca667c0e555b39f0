using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MotionTests : Game
{
    [Fact]
    public void TheBeltMovesByItsForceAndWrapsAtTheRightEdge()
    {
        PlayerPrefs.SetFloat("timeForce0", 2);
        var belt = Add<MoveConvoyeur>("Convoyeur");
        belt.transform.position = new Vector3(2.40f, 1, 0);
        Run(0);
        Assert.Equal(2.42f, belt.transform.position.x, 4);
        Run(0);
        Run(0);
        Assert.Equal((-0.78f, 1f), (belt.transform.position.x, belt.transform.position.y));
        PlayerPrefs.SetFloat("timeForce0", 0);
        Run(1);
        Assert.Equal(-0.78f, belt.transform.position.x);
    }

    [Fact]
    public void TheWheelsTurnAndTheEqualizerAlternatesEveryTwoSeconds()
    {
        PlayerPrefs.SetFloat("timeForce", 2);
        var left = Add<RoueRotate>("RoueG");
        var right = Add<RoueRotate>("RoueD");
        var equalizer = Add<RoueRotate>("Egalisateur");
        Run(0);
        Assert.Equal((-102f, 98f, -3f), (left.transform.eulerAngles.z, right.transform.eulerAngles.z, equalizer.transform.eulerAngles.z));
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
        var platform = Add<PlatformeMove>("Platforme");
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
    public void AnimationEventsPauseTheCrusherForTheSavedTimesAndResumeIt()
    {
        PlayerPrefs.SetFloat("timeSpeed0", 2);
        PlayerPrefs.SetFloat("timeScratch0", 1);
        PlayerPrefs.SetFloat("timeReload0", 0.5f);
        var crusher = Add<EcraseurAnim>("Ecraseur", e =>
        {
            e.gameObject.AddComponent<Animator>();
            e.Chrono1 = Obj("Chrono1", false);
            e.Chrono2 = Obj("Chrono2", false);
        });
        Animator animator = crusher.GetComponent<Animator>();
        Run(0);
        Assert.Equal(2, animator.speed);
        crusher.SendMessage("WaitSraching");
        Assert.Equal((0f, true), (animator.speed, crusher.Chrono1.activeSelf));
        Run(0.9f);
        Assert.Equal(0, animator.speed);
        Run(0.2f);
        Assert.Equal((2f, false), (animator.speed, crusher.Chrono1.activeSelf));
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI2"));

        PlayerPrefs.SetInt("Loop", 1);
        crusher.SendMessage("WaitforSrach");
        Assert.Equal((0f, true), (animator.speed, crusher.Chrono2.activeSelf));
        Run(0.6f);
        Assert.Equal((2f, false), (animator.speed, crusher.Chrono2.activeSelf));
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("EcraseurUI"));
    }

    [Fact]
    public void AStageWithNoSavedSpeedIsSeeded()
    {
        PlayerPrefs.SetFloat("timeSpeed", 1.5f);
        var stage0 = Add<EcraseurAnim>("Ecraseur0", e => e.gameObject.AddComponent<Animator>());
        Run(0);
        Assert.Equal((1.5f, 1f), (PlayerPrefs.GetFloat("timeSpeed0"), PlayerPrefs.GetFloat("timeSpeed1")));
        Assert.Equal(1, stage0.GetComponent<Animator>().speed);
        var stage1 = Add<EcraseurAnim>("Ecraseur1", e => { e.gameObject.AddComponent<Animator>(); e.stage = 1; });
        Run(0);
        Assert.Equal(1, stage1.GetComponent<Animator>().speed);
    }

    [Fact]
    public void TheChronoFillRunsDownOverItsTimeAndRefills()
    {
        PlayerPrefs.SetFloat("timeScratch0", 2);
        PlayerPrefs.SetFloat("timeReload0", 4);
        Image scratch = Obj("Scratch", true, typeof(Image), typeof(ChronoScript)).GetComponent<Image>();
        scratch.tag = "WaitScratch";
        Image reload = Obj("Reload", true, typeof(Image), typeof(ChronoScript)).GetComponent<Image>();
        reload.tag = "WaitToScratch";
        Image other = Obj("Other", true, typeof(Image), typeof(ChronoScript)).GetComponent<Image>();
        other.fillAmount = 0.3f;
        Run(1);
        Assert.Equal((0.5f, 0.75f), (scratch.fillAmount, reload.fillAmount), new Near(0.02f));
        Assert.Equal(1, other.fillAmount);
        Run(1.1f);
        Assert.InRange(scratch.fillAmount, 0.9f, 1);
    }

    [Fact]
    public void EffectsGoAfterTheirTimeAndStopHidesItsObject()
    {
        var smoke = Add<DestroyParticules>("Smoke");
        var crack = Add<DestroyParticules>("Crack", d => d.tag = "Crack");
        Run(3.6f);
        Assert.False(smoke);
        Assert.True(crack);
        Run(21.5f, 0.5f);
        Assert.False(crack);

        var stop = Add<StopAnim>("Level");
        Obj("Child").transform.SetParent(stop.transform);
        stop.SendMessage("Stop");
        Assert.Null(Find("Child"));
        Assert.False(stop.gameObject.activeSelf);
    }

    [Fact]
    public void ATallScreenMovesTheHudAndAStandardOneLeavesIt()
    {
        foreach (var (width, height, moved) in new[] { (1125, 2436, true), (1080, 1920, false) })
        {
            Host.Reset();
            Host.SetScreen(width, height);
            var layout = Add<ScreenResolution>("Layout", s =>
            {
                s.MenuHaut = new[] { Obj("MenuHaut") };
                foreach (var field in typeof(ScreenResolution).GetFields())
                    if (field.FieldType == typeof(GameObject)) field.SetValue(s, Obj(field.Name));
            });
            Run(0);
            Assert.Equal(moved, layout.Coins.transform.position.x == 0.1f && layout.Coins.transform.position.y == -0.2f);
            Assert.Equal(moved ? 0.45f : 1, layout.Coins.transform.localScale.x);
            Assert.Equal(moved ? 0.2f : 0, layout.Convoyeur.transform.position.y);
        }
    }
}
