using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The two slips of issue 5.</summary>
public class SlipTests
{
    [Fact]
    public void AnExtraLifeKeepsTheMusicMutedWhenSoundIsOff()
    {
        var run = GameRun.Played(coins: 1000);
        run.Run("click Options", "click Sound", "wait 0.1");
        Assert.False(GameRun.State.soundOn);
        run.Run("click Play", "wait 1", "enter Wall", "enter Spike", "enter Rock", "enter Laser", "enter GapCube", "enter CenterBlade",
            "enter BridgePiece", "wait 4", "click UseCoins", "wait 0.2", "click InfoClose", "wait 0.5");
        Assert.Equal(500, GameRun.State.coins);
        Assert.Equal(0f, AudioManager.instance.music.volume);
    }

    [Fact]
    public void SlowMotionRampsBackToTheLevelsSpeedAndDisarms()
    {
        var run = GameRun.Played();
        run.Run("click Play", "wait 1");
        SlowMotion slowMotion = Host.ActiveObjects.Select(g => g.GetComponent<SlowMotion>()).First(s => s != null);
        slowMotion.DoSlowMotion();
        run.Run("wait 2.9");
        Assert.Equal(0.1f, Time.timeScale, 3);
        run.Run("wait 5");
        Assert.Equal(LevelManager.instance.timeScale, Time.timeScale);
        Time.timeScale = 0.5f;
        run.Run("wait 3");
        Assert.Equal(0.5f, Time.timeScale);
    }
}
