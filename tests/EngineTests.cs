/*
 * Checks that CoinsCounter on a bare object formats a stored 1500 coins as $1.50K after one frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EngineTests : Game
{
    [Fact]
    public void CoinsCounterShowsTheBalanceOnTheEngineStandIn()
    {
        var counter = Add<CoinsCounter>("Coins", c => c.uiText = c.gameObject.AddComponent<Text>());
        PlayerPrefs.SetFloat("coinsCounter", 1500);
        Run(0);
        Assert.Equal("$1.50K", counter.uiText.text);
    }
}
