using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>Scene 1, the menu: Play, sound, settings, exit, and the shaking and resting decorations.</summary>
public class MenuScene
{
    public static MenuScene Current;
    public Menu menu;
    public PnSetting setting;
    public PnExit exit;
    public GameObject fade, thankYou, btnPlay;
    public Image btnAudio;
    public ChangeAnimationDemo demo;
    public Sprite mute = new Sprite(), normal = new Sprite(), soundOn = new Sprite(), soundOff = new Sprite(), musicOn = new Sprite(), musicOff = new Sprite();

    public static void Load()
    {
        var s = Current = new MenuScene();
        var camera = Make("Main Camera", tag: "MainCamera");
        camera.Add<Camera>();
        var canvas = Make("Canvas", ui: true).transform;
        var music = Make("BGMenu", canvas).Add<AudioSource>();
        var click = Make("Click", canvas).Add<AudioSource>();
        var chain = Make("Chain", canvas).Add<AudioSource>();

        s.fade = Make("fade", canvas, ui: true, active: false);
        s.fade.Add<Image>();
        s.fade.Panel();

        var play = Make("PlayHolder", canvas, 0, -1, ui: true);
        var shadow = Make("shadow", play.transform, ui: true);
        s.btnPlay = Button("btnPlay", play.transform).gameObject;
        s.btnPlay.Add<Earthquake>().tranShadow = shadow.transform;
        Button("btnSetting", canvas);
        Button("btnExit", canvas);
        s.btnAudio = Button("btnAudio", canvas).image;
        s.btnAudio.sprite = s.normal;

        var zombie = Make("zombieDemo", null, 3, -2);
        zombie.Sprite();
        var anim = zombie.Add<Animator>();
        anim.SetClip("isRest", 1);
        s.demo = zombie.Add<ChangeAnimationDemo>();
        s.demo.timeIdle = 3;
        s.demo.timeRest = 2;

        var settingPanel = Make("pnSetting", canvas, ui: true, active: false);
        settingPanel.Panel("TriggerAnimSetting");
        s.setting = settingPanel.Add<PnSetting>();
        s.setting.fade = s.fade;
        s.setting.btnSound = Button("btnSound", settingPanel.transform);
        s.setting.btnMusic = Button("btnMusic", settingPanel.transform);
        (s.setting.soundOn, s.setting.soundOff, s.setting.musicOn, s.setting.musicOff) = (s.soundOn, s.soundOff, s.musicOn, s.musicOff);
        (s.setting.audioClick, s.setting.audioChain, s.setting.audioBGMenu) = (click, chain, music);

        var exitPanel = Make("pnExit", canvas, ui: true, active: false);
        exitPanel.Panel("TriggerAnimExit");
        s.exit = exitPanel.Add<PnExit>();
        s.exit.fade = s.fade;
        (s.exit.audioClick, s.exit.audioChain) = (click, chain);
        s.thankYou = Make("pnThankYou", canvas, ui: true, active: false);

        var menu = Make("Menu", canvas);
        s.menu = menu.Add<Menu>();
        Set(s.menu, "audioClick", click);
        Set(s.menu, "audioChain", chain);
        Set(s.menu, "muteAudio", s.mute);
        Set(s.menu, "normalAudio", s.normal);
        Set(s.menu, "objExitGame", exitPanel);
        Set(s.menu, "objThankYou", s.thankYou);
        Set(s.menu, "ButtonImageAudio", s.btnAudio);
    }

    /// <summary>The settings button: Menu.Setting, and the panel comes in over the fade.</summary>
    public void OpenSetting()
    {
        menu.Setting();
        Show(setting.gameObject);
    }

    /// <summary>The exit button: the exit panel comes in over the fade.</summary>
    public void OpenExit() => Show(exit.gameObject);

    void Show(GameObject panel)
    {
        fade.SetActive(true);
        panel.SetActive(true);
        fade.GetComponent<Animator>().Play("In");
        panel.GetComponent<Animator>().Play("In");
    }
}
