using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CrushTests : Game
{
    [Theory]
    [InlineData(499999, 8)]
    [InlineData(49999, 4)]
    public void TheCrushThatReachesAMilestoneShowsItsCrusherInThePopup(int crushed, int crusher)
    {
        LoadStage();
        PlayerPrefs.SetInt("itemsCrushed", crushed);
        PayOnePiece();
        var daily = Camera.main.GetComponent<DailyReward>();
        Assert.Equal(1, PlayerPrefs.GetInt("Achete" + crusher));
        Assert.Same(daily.Ecraseur[crusher], daily.EcraseurO.GetComponent<Image>().sprite);
        Assert.True(daily.Reward.activeSelf);
    }
}
