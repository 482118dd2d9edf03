/*
 * Drives a full play session at saved level 1 through how it ends, pauses and uses paid powers,
 * checking scene changes, Time.timeScale and saved PlayerPrefs values. Each test starts from the
 * constructor's state, with helpers already picked and the countdown over. Any button that reloads
 * a scene replaces PlayScene.Current, so a test must read the new instance afterwards rather than
 * the stale field s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EndAndPowerTests : PlayTest
{
    /// <summary>
    /// Saves level 1; StartPlaying with no shops fills the bar with open helpers, up to min(6, open
    /// count).
    /// </summary>
    public EndAndPowerTests() : base(1) => StartPlaying();

    [Fact]
    public void AZombieAtTheLineEndsTheGameAndRetryReloadsTheLevel()
    {
        // Object.Destroy only takes effect at the end of the frame, so a step runs before the
        // row-2 zombie is spawned at x -5.9.
        Object.Destroy(s.vehicles[2]);
        Host.Step();
        Zombie(TypeZombie.Zombie1_1, 2, -5.9f);
        Host.Run(1);
        Assert.Equal(0, Time.timeScale);
        Assert.True(s.gameOver.gameObject.activeSelf);
        // While the game-over panel is up, Escape must not open the pause panel.
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.False(s.pause.gameObject.activeSelf);

        Player.Click(s.gameOver, s.gameOver.Retry);
        Host.Run(0.6f);
        // A new PlayScene instance shows the scene really reloaded; the label stays "2" because
        // the saved level is still 1, shown plus one.
        Assert.NotSame(s, PlayScene.Current);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal("2", PlayScene.Current.canvas.txtLevel.text);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GameOverMenuOpensTheMenu()
    {
        s.canvas.GameOver();
        Player.Click(s.gameOver, s.gameOver.Menu);
        Host.Run(0.6f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(CanvasController.isGameOverOrNext);
    }

    [Fact]
    public void AWonLevelPaysCoinsUnlocksAndNextOpensTheNextLevel()
    {
        // Winning freezes time and writes the rewards: the test expects saved Coin 20 and Stone 1,
        // with the power panel showing the same coin count.
        s.canvas.FinishGame();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(20, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, PlayerPrefs.GetInt("Stone"));
        Assert.Equal("20", s.power.txtCoin.text);
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.False(s.pause.gameObject.activeSelf);

        // Next raises the saved level from 1 to 2, so the reloaded label reads "3".
        Player.Click(s.nextLevel, s.nextLevel.Next);
        Host.Run(0.6f);
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
        Assert.Equal("3", PlayScene.Current.canvas.txtLevel.text);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AWonLevelCanBePlayedAgainOrLeftForTheMenu()
    {
        s.canvas.FinishGame();
        Player.Click(s.nextLevel, s.nextLevel.RePlay);
        Host.Run(0.6f);
        Assert.Equal("2", PlayScene.Current.canvas.txtLevel.text);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));

        // The replay built a new scene, so s is refreshed; a second win adds another 20 coins,
        // giving 40.
        s = PlayScene.Current;
        s.canvas.FinishGame();
        Player.Click(s.nextLevel, s.nextLevel.Menu);
        Host.Run(0.6f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(40, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void EscapePausesAndContinueResumes()
    {
        Host.PressKey(KeyCode.Escape);
        Host.Step();
        Assert.Equal(0, Time.timeScale);
        Assert.True(s.pause.gameObject.activeSelf);
        // With timeScale 0, Time.time must not advance over a second of frames.
        float time = Time.time;
        Host.Run(1);
        Assert.Equal(time, Time.time);

        Player.Click(s.pause, s.pause.Continue);
        Host.Run(0.6f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(s.pause.gameObject.activeSelf);
        // Continue resumes the same scene instance instead of reloading it.
        Assert.Same(s, PlayScene.Current);
    }

    [Fact]
    public void PauseReplayReloadsAndPauseMenuOpensTheMenu()
    {
        s.canvas.PauseGame();
        Player.Click(s.pause, s.pause.Replay);
        Host.Run(0.6f);
        Assert.NotSame(s, PlayScene.Current);
        Assert.Equal(3, Application.loadedLevel);

        // After Replay, s is stale, so the new scene's canvas and pause panel are used.
        PlayScene.Current.canvas.PauseGame();
        Player.Click(PlayScene.Current.pause, PlayScene.Current.pause.Menu);
        Host.Run(0.6f);
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// One zombie in row 0 and one in row 3, both at x 5, so the powers have to reach more than one
    /// row.
    /// </summary>
    GeneralZombie[] TwoZombies() => new[] { Zombie(TypeZombie.Zombie1_1, 0, 5), Zombie(TypeZombie.Zombie2_1, 3, 5) };

    [Fact]
    public void AMeteoriteKillsEveryZombieAfterTwoSeconds()
    {
        var zombies = TwoZombies();
        // Before Power.Test, buying a power does nothing; after it, the meteorite buy goes through
        // and the saved Coin reads 150.
        s.power.Test();
        // Opening the power panel freezes time and hides its button; buying resumes time.
        Player.Click(s.btnShowPower.transform, s.power.ShowPower);
        Assert.Equal(0, Time.timeScale);
        Assert.False(s.btnShowPower.activeSelf);
        s.power.PowerMeteorite();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(150, PlayerPrefs.GetInt("Coin"));
        Assert.True(s.meteorStorm.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        // The meteorite takes effect between 1.9 s and 2.1 s after the buy, and the zombie
        // manager's list must then be empty.
        Host.Run(1.9f);
        Assert.All(zombies, z => Assert.True(z.IsLive()));
        Host.Run(0.2f);
        Assert.All(zombies, z => Assert.False(z.IsLive()));
        Assert.Empty(s.managerZombie.GetListZombie());
    }

    [Fact]
    public void LightningKillsEveryZombieAtOnceAndNothingIsBoughtWithoutCoins()
    {
        var zombies = TwoZombies();
        Host.Step();
        // Without Power.Test, lightning fails, yet the panel still closes, time resumes and the
        // button comes back.
        s.power.ShowPower();
        s.power.PowerLightning();
        Assert.All(zombies, z => Assert.True(z.IsLive()));
        Assert.Equal(1, Time.timeScale);
        Assert.True(s.btnShowPower.activeSelf);
        s.power.PowerMeteorite();
        Host.Run(2.5f);
        Assert.All(zombies, z => Assert.True(z.IsLive()));

        // Just after Power.Test the saved Coin is still 0; it reads 150 only after the lightning
        // buy.
        s.power.Test();
        Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
        s.power.ShowPower();
        s.power.PowerLightning();
        Assert.All(zombies, z => Assert.False(z.IsLive()));
        Assert.Equal(150, PlayerPrefs.GetInt("Coin"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PoolsHandBackAFreeInstanceBeforeMakingANewOne()
    {
        // While the first bullet is active, the pool has to make a second instance; once it is
        // deactivated, the same instance comes back.
        var first = s.managerBullet.GetBullet(TypeHelp.OneShooter);
        var second = s.managerBullet.GetBullet(TypeHelp.OneShooter);
        Assert.NotSame(first, second);
        first.SetActive(false);
        Assert.Same(first, s.managerBullet.GetBullet(TypeHelp.OneShooter));

        var effect = s.poolEffect.GetEffect(TypeEffect.Poison);
        Assert.True(effect.GetComponent<ParticleSystem>().isPlaying);
        // The poison effect deactivates itself within a second, which frees it for reuse; a
        // different effect type gets its own instance.
        Assert.True(Host.RunUntil(() => !effect.activeSelf, 1));
        Assert.Same(effect, s.poolEffect.GetEffect(TypeEffect.Poison));
        Assert.NotSame(effect, s.poolEffect.GetEffect(TypeEffect.RocketFragment));
    }
}
