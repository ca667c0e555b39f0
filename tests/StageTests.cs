using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StageTests : Game
{
    [Fact]
    public void AnUnboughtStageStopsUntilItIsBoughtAndItsButtonFollowsLevelAndCoins()
    {
        LoadStage();
        BuyNewStage stage = null;
        Host.Build(() =>
        {
            Obj("RoueG").AddComponent<RoueRotate>();
            Obj("RoueD").AddComponent<RoueRotate>();
            Obj("Convoyeur2").AddComponent<MoveConvoyeur>().stage = 1;
            stage = Obj("BuyStage").AddComponent<BuyNewStage>();
            stage.stage = 1;
            stage.levelNeed = 5;
            stage.price = 1000;
            stage.Paillette = Obj("Paillette", true, typeof(ParticleSystem));
            stage.Bouton = Obj("Bouton", true, typeof(Button));
            stage.Text = Obj("LevelNeeded");
        });
        Find("Ecraseur").GetComponent<Animator>().enabled = false;
        Run(0);
        Assert.False(Controller.enabled);
        Assert.False(Find("RoueG").GetComponent<RoueRotate>().enabled || Find("RoueD").GetComponent<RoueRotate>().enabled);
        Assert.False(Find("Convoyeur2").GetComponent<MoveConvoyeur>().enabled);
        Assert.Equal((false, true), (stage.Bouton.activeSelf, stage.Text.activeSelf));

        PlayerPrefs.SetInt("level", 5);
        PlayerPrefs.SetFloat("coinsCounter", 500);
        Run(0);
        Assert.Equal((true, false), (stage.Bouton.activeSelf, stage.Text.activeSelf));
        Assert.False(stage.Bouton.GetComponent<Button>().interactable);
        stage.BuyStage();
        Assert.Equal(0, PlayerPrefs.GetInt("stage1"));

        PlayerPrefs.SetFloat("coinsCounter", 1500);
        Run(0);
        Assert.True(stage.Bouton.GetComponent<Button>().interactable);
        stage.BuyStage();
        Assert.Equal((500f, 1), (PlayerPrefs.GetFloat("coinsCounter"), PlayerPrefs.GetInt("stage1")));
        Assert.True(Controller.enabled && Find("Ecraseur").GetComponent<Animator>().enabled);
        Assert.True(Find("RoueG").GetComponent<RoueRotate>().enabled && Find("Convoyeur2").GetComponent<MoveConvoyeur>().enabled);
        Assert.True(stage.Paillette.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(stage.gameObject.activeSelf);
    }

    [Fact]
    public void ABoughtStageHidesItsPanel()
    {
        PlayerPrefs.SetInt("stage1", 1);
        LoadStage();
        var stage = Wired<BuyNewStage>("BuyStage", s => s.stage = 1);
        Run(0);
        Assert.False(stage.gameObject.activeSelf);
        Assert.True(Controller.enabled);
    }

    [Fact]
    public void ASwipeUpOnStageZeroPlaysTheChangeAndItsEventLoadsTheNextScene()
    {
        Scenes.Register();
        Advertising.ShowBannerAd(BannerAdPosition.Bottom);
        var change = Add<SwitchStage>("Switch", s =>
        {
            s.gameObject.AddComponent<Animator>();
            s.nextScene = 1;
        });
        Animator animator = change.GetComponent<Animator>();
        Run(0);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("LoadStage"));
        Host.SetTouches(new Touch { position = new Vector2(540, 400), phase = TouchPhase.Began });
        Run(0);
        Host.SetTouches(new Touch { position = new Vector2(540, 650), phase = TouchPhase.Moved });
        Run(0);
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("LoadStage"));
        Host.SetTouches(new Touch { position = new Vector2(540, 750), phase = TouchPhase.Moved });
        Run(0);
        Host.SetTouches();
        Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("LoadStage2"));
        Assert.False(Advertising.IsBannerShown);

        change.SendMessage("NextScene");
        Run(0);
        Assert.False(change);
        Assert.NotNull(Find("Main Camera"));
    }

    [Fact]
    public void EachStageTakesItsOwnArrowKey()
    {
        var first = Add<SwitchStage>("Switch0", s => s.gameObject.AddComponent<Animator>());
        var second = Add<SwitchStage>("Switch1", s => { s.gameObject.AddComponent<Animator>(); s.stage = 1; });
        Run(0);
        Host.SetKey(KeyCode.UpArrow, true);
        Run(0);
        Host.SetKey(KeyCode.UpArrow, false);
        Assert.True(first.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LoadStage"));
        Assert.True(second.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LoadStage2"));
        Host.SetKey(KeyCode.DownArrow, true);
        Run(0);
        Assert.True(first.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("LoadStage2"));
    }
}
