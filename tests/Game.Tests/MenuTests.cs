/*
 * Loads the menu scene (scene 1) before each test and presses its buttons, checking scene changes,
 * saved audio switches, panels that open and close with a short delay, and quit requests.
 * Host.QuitRequested records a quit without ending the run.
 */
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    MenuScene menu;

    public MenuTests()
    {
        Load(1);
        menu = MenuScene.Current;
    }

    [Fact]
    public void PlayOpensTheLoadingScene()
    {
        // Click returns whether the press reached the button; Play loads scene 2 a frame later.
        Assert.True(Player.Click(menu.btnPlay.transform, menu.menu.Play));
        Host.Step();
        Assert.Equal(2, Application.loadedLevel);
        Assert.NotNull(LoadingScene.Current.loading);
    }

    [Fact]
    public void TheSoundButtonMutesAndUnmutesAndTheMenuKeepsIt()
    {
        var chain = menu.setting.audioChain;
        Player.Click(menu.btnAudio, menu.menu.SettingAudio);
        // Muting writes 0 to the "sound" pref, silences audioChain and swaps in the mute sprite.
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Equal(0, chain.volume);
        Assert.Same(menu.mute, menu.btnAudio.sprite);

        // Reloading the menu must read the saved mute back.
        Load(1);
        Assert.Equal(0, MenuScene.Current.setting.audioChain.volume);
        Assert.Same(MenuScene.Current.mute, MenuScene.Current.btnAudio.sprite);

        Player.Click(MenuScene.Current.btnAudio, MenuScene.Current.menu.SettingAudio);
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.Equal(1, MenuScene.Current.setting.audioChain.volume);
    }

    [Fact]
    public void TheSettingsPanelSavesItsSwitchesAndCloses()
    {
        menu.OpenSetting();
        // Half a second lets the settings panel finish opening before its buttons are pressed.
        Host.Run(0.5f);
        var setting = menu.setting;
        Assert.Same(menu.soundOn, setting.btnSound.image.sprite);

        Player.Click(setting.btnSound, setting.Sound);
        Assert.False(new ManagerMusic().GetSound());
        Assert.Same(menu.soundOff, setting.btnSound.image.sprite);
        Player.Click(setting.btnMusic, setting.Music);
        Assert.False(new ManagerMusic().GetMusic());
        // Turning music off stops the menu background audio, and turning it on again restarts it.
        Assert.False(setting.audioBGMenu.isPlaying);
        Assert.Same(menu.musicOff, setting.btnMusic.image.sprite);
        Player.Click(setting.btnMusic, setting.Music);
        Assert.True(setting.audioBGMenu.isPlaying);

        Player.Click(setting, setting.Close);
        // Close deactivates the panel only after a delay; within 0.6 s the panel and the fade are
        // off.
        Assert.True(setting.gameObject.activeSelf);
        Host.Run(0.6f);
        Assert.False(setting.gameObject.activeSelf);
        Assert.False(menu.fade.activeSelf);
    }

    [Fact]
    public void TheExitPanelQuitsOnYesAndClosesOnNo()
    {
        menu.OpenExit();
        Host.Run(0.5f);
        Player.Click(menu.exit, menu.exit.No);
        Host.Run(0.6f);
        Assert.False(menu.exit.gameObject.activeSelf);
        // No closes the panel without asking to quit.
        Assert.False(Host.QuitRequested);

        menu.OpenExit();
        Host.Run(0.5f);
        Player.Click(menu.exit, menu.exit.Yes);
        Host.Run(0.6f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void TheThankYouExitQuitsAfterThreeSeconds()
    {
        menu.OpenExit();
        int ads = MyAdvertisement.shown;
        menu.menu.ButtonYesExitGame();
        Assert.False(menu.exit.gameObject.activeSelf);
        Assert.True(menu.thankYou.activeSelf);
        // Exiting through the thank-you screen shows one more advert and requests a quit between
        // 2.9 s and 3.1 s.
        Assert.Equal(ads + 1, MyAdvertisement.shown);
        Host.Run(2.9f);
        Assert.False(Host.QuitRequested);
        Host.Run(0.2f);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void ThePlayButtonShakesThenRestsAndTheZombieRests()
    {
        var button = menu.btnPlay.transform;
        var moved = 0;
        for (int i = 0; i < 50; i++)
        {
            Host.Step();
            if (button.localPosition != Vector3.zero) moved++;
        }
        // In more than 40 of 50 frames the play button is off its rest position, which shows the
        // shake.
        Assert.True(moved > 40);
        var anim = menu.demo.GetComponent<Animator>();
        Assert.False(anim.GetBool("isRest"));

        Host.Run(2.3f);
        // After 2.3 s more, the button is back at zero and the demo zombie's animator has isRest
        // set.
        Assert.Equal(Vector3.zero, button.localPosition);
        Assert.True(anim.GetBool("isRest"));
    }
}
