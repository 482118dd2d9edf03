using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene 3, play: the lawn of 5 x 9 slots, the managers, the camera, the HUD and its panels, the
/// choose panel with its fourteen shop panels, and the prefabs kept under an inactive holder.
/// </summary>
public class PlayScene
{
    public static PlayScene Current;
    public static float ColX(int col) => -4 + col;
    public static float RowY(int row) => 2.2f - 1.1f * row;
    /// <summary>Where a planted helper or a walking zombie stands in a row.</summary>
    public static float FeetY(int row) => RowY(row) - 0.4f;

    public static readonly string[] PanelNames = { "Sunflower", "OneShooter", "Stone", "FireShooter", "PotatoMine", "TwinSunflower",
        "TwoShooter", "Lightning", "ThreeShooter", "KernelPult", "Gun", "Boom", "Shoot Sky", "BoomAround" };
    static readonly int[] prices = { 50, 100, 50, 175, 25, 125, 200, 150, 325, 100, 200, 150, 200, 150 };
    static readonly int[] cooldowns = { 7, 7, 20, 10, 20, 10, 7, 10, 10, 7, 10, 20, 10, 20 };

    public GameObject manager, dynamic, helpers, holder, camera, shovel, btnShowPower, pnShowPower, fade, finish;
    public CanvasController canvas;
    public PnChooseFruit choose;
    public ManagerZombie managerZombie;
    public ManagerBullet managerBullet;
    public PoolEffectManager poolEffect;
    public PowerManager power;
    public SlotManager slots;
    public ShowPosition showPosition;
    public SeeZombie seeZombie;
    public GameOver gameOver;
    public NextLevel nextLevel;
    public Pause pause;
    public Image lineWent;
    public GameObject[] vehicles = new GameObject[5], helperPrefabs = new GameObject[14], zombiePrefabs = new GameObject[17];
    public GameObject collGameOver, star;
    public Transform meteorStorm;
    public Background background;

    /// <summary>The On Click of each shop panel of the choose panel, in its order.</summary>
    public Action[] Picks => new Action[] { choose.Sunflower, choose.OneShooter, choose.Stone, choose.FireShooter, choose.PotatoMine,
        choose.TwinSunflower, choose.TwoShooter, choose.InfiNut, choose.ThreeShooter, choose.KernelPult, choose.Gun, choose.Boom,
        choose.ShootSky, choose.BoomAround };

    public static void Load()
    {
        var s = Current = new PlayScene();
        s.dynamic = Make("_Dynamic", tag: "_Dynamic");
        s.helpers = Make("Helpers", s.dynamic.transform);
        var bullets = Make("Bullets");
        s.holder = Make("Prefabs", active: false);
        var click = Make("Click").Add<AudioSource>();

        s.manager = Make("Manager", null, 0, 4.5f, "Manager");
        s.slots = s.manager.Add<SlotManager>();
        s.managerZombie = s.manager.Add<ManagerZombie>();
        s.managerBullet = s.manager.Add<ManagerBullet>();
        s.poolEffect = s.manager.Add<PoolEffectManager>();
        s.manager.Add<ComputerSpawnStar>();
        s.showPosition = s.manager.Add<ShowPosition>();
        s.power = s.manager.Add<PowerManager>();
        s.manager.Add<AudioSource>();

        s.camera = Make("Main Camera", tag: "MainCamera");
        s.camera.Add<Camera>();
        s.seeZombie = s.camera.Add<SeeZombie>();
        s.camera.Add<ScaleGameobject>();
        s.camera.Add<TouchStar>();
        s.finish = Make("SunFinish", null, -4, 4.5f, "Finish");
        var dragDrop = Make("DragDrop", tag: "DragDrop");
        for (int i = 0; i < 3; i++) dragDrop.Add<AudioSource>();

        var bg = Make("Background");
        bg.Sprite();
        s.background = bg.Add<Background>();
        s.background.spriteBg = new[] { new Sprite(), new Sprite(), new Sprite() };
        s.background.spriteFence = new[] { new Sprite(), new Sprite(), new Sprite() };
        s.background.fence = Make("fence", bg.transform);
        s.background.fence.Sprite();

        BuildLawn(s);
        BuildCanvas(s, click);
        s.BuildPrefabs(bullets.transform);
        BuildChoosePanel(s, click);
    }

    static void BuildLawn(PlayScene s)
    {
        var lawn = Make("Lawn").transform;
        var rows = new GameObject[5][];
        for (int r = 0; r < 5; r++)
        {
            rows[r] = new GameObject[9];
            for (int c = 0; c < 9; c++)
            {
                var slot = Make($"S{r}{c}", lawn, ColX(c), RowY(r), "Slot");
                slot.layer = LayerMask.NameToLayer("Slot");
                slot.Box(0.98f, 1.08f);
                rows[r][c] = slot;
            }
        }
        (s.slots.row0, s.slots.row1, s.slots.row2, s.slots.row3, s.slots.row4) = (rows[0], rows[1], rows[2], rows[3], rows[4]);
        s.slots.hitGround = Effect("hitGround", lawn, active: false);
        s.showPosition.showH = Enumerable.Range(0, 9).Select(c => Marker($"showH{c}", lawn, ColX(c), 0)).ToArray();
        s.showPosition.showV = Enumerable.Range(0, 5).Select(r => Marker($"showV{r}", lawn, 0, RowY(r))).ToArray();
        s.managerZombie.posSpawn = Enumerable.Range(0, 5).Select(r => Make($"spawn{r}", lawn, 6, FeetY(r))).ToArray();
        for (int r = 0; r < 5; r++)
        {
            var v = s.vehicles[r] = Make($"vehicle{r}", lawn, -5.2f, FeetY(r), active: false);
            v.Sprite();
            v.Box(0.8f, 0.9f, 0, 0.45f);
            v.Add<Vehicle>().rowStandVehicle = r;
        }
        s.collGameOver = Make("gameOverLine", lawn, -6.2f, 0, active: false);
        s.collGameOver.Box(0.2f, 7);
        s.collGameOver.Add<CollGameover>();
        var catcher = Make("bulletCatcher", lawn, 7.5f, 0);
        catcher.Box(0.5f, 9);
        catcher.Add<DestroyGoOut>();
    }

    static GameObject Marker(string name, Transform parent, float x, float y)
    {
        var g = Make(name, parent, x, y, active: false);
        g.Sprite();
        return g;
    }

    static void BuildCanvas(PlayScene s, AudioSource click)
    {
        var canvasObject = Make("Canvas", tag: "CanvasController", ui: true);
        var ui = canvasObject.transform;
        canvasObject.Add<AudioSource>();
        var c = s.canvas = canvasObject.Add<CanvasController>();
        c.txtSunflower = Text("txtSun", ui);
        c.txtLevel = Text("txtLevel", ui);
        c.iNumbCanDrag = Image("numbCanDrag", ui, active: false);
        c.txtNumbCanDrag = Text("txtNumbCanDrag", c.iNumbCanDrag.transform);
        c.managerZombie = s.managerZombie;
        c.audioClick = click;
        c.powerManager = s.power;
        s.managerZombie.canvasController = c;
        s.managerZombie._Dynamic = s.dynamic.transform;
        s.lineWent = Image("lineWent", ui);
        Set(s.managerZombie, "lineWent", s.lineWent);

        s.fade = c.pnFade = Make("pnFade", ui, ui: true, active: false);
        s.fade.Add<Image>();
        s.fade.Panel();
        var next = Make("pnNextLevel", ui, ui: true, active: false);
        next.Panel("AfterAnimation");
        next.Add<AudioSource>();
        s.nextLevel = next.Add<NextLevel>();
        (s.nextLevel.canvasController, s.nextLevel.audioClick, s.nextLevel.fade) = (c, click, s.fade);
        c.pnNextLevel = next;
        var over = Make("pnGameOver", ui, ui: true, active: false);
        over.Panel("AfterAnimation");
        over.Add<AudioSource>();
        s.gameOver = over.Add<GameOver>();
        (s.gameOver.audioClick, s.gameOver.fade) = (click, s.fade);
        c.pnGamOver = over;
        var pause = Make("pnPause", ui, ui: true, active: false);
        pause.Panel("AfterAnimation");
        s.pause = pause.Add<Pause>();
        (s.pause.audioClick, s.pause.fade) = (click, s.fade);
        c.pnPause = pause;
        s.collGameOver.GetComponent<CollGameover>().canvasController = c;

        s.pnShowPower = Make("pnShowPower", ui, ui: true, active: false);
        s.pnShowPower.Panel();
        s.btnShowPower = Button("btnShowPower", ui).gameObject;
        s.meteorStorm = Make("meteorStorm", null, 0, 6).transform;
        for (int i = 0; i < 3; i++)
        {
            var meteor = Make($"meteor{i}", s.meteorStorm, i * 3 - 3, 0);
            var particles = meteor.Add<ParticleSystem>();
            (particles.playOnAwake, particles.duration) = (false, 2);
            meteor.Add<AudioSource>();
        }
        var lightning = Make("lightningArc", s.pnShowPower.transform);
        lightning.Add<ArcReactor_Arc>().shapeTransforms = new Transform[2];
        Set(s.power, "pnShowPower", s.pnShowPower);
        Set(s.power, "btnShowPower", s.btnShowPower);
        Set(s.power, "pnFade", s.fade);
        Set(s.power, "posStartLightning", Make("lightningStart", null, 0, 6));
        Set(s.power, "preLightning", lightning);
        Set(s.power, "tranMeteorStorm", s.meteorStorm);
        s.power.txtCoin = Text("txtCoin", ui);
    }

    static void BuildChoosePanel(PlayScene s, AudioSource click)
    {
        var ui = s.canvas.transform;
        var panel = Make("pnChooseFruit", ui, ui: true, active: false);
        panel.Add<Animator>().SetClip("Out", 0.5f, "AnimOut");
        var p = s.choose = panel.Add<PnChooseFruit>();
        s.canvas.pnChooseFruit = p;
        s.seeZombie.pnChooseFruit = panel;
        p.seeZombie = s.seeZombie;
        p.txtUses = Text("txtUses", panel.transform);
        p.btnLetPlay = Button("btnLetPlay", panel.transform);
        p.btnLetPlay.image.raycastTarget = false;
        p.txtLetPlay = Text("txtLetPlay", p.btnLetPlay.transform, "Let's Go");
        p.txtLetPlay.color = Color.black;
        p.txtCountDownStart = Text("txtCountDown", ui, active: false);
        p.goShown = Make("goShown", null, -6, 0);
        p.tranDynamic = s.dynamic.transform;
        p.vehicles = s.vehicles;
        p.collGameOver = s.collGameOver;
        Set(p, "audioClick", click);

        var bar = Make("bar", ui, -6, 3.5f, ui: true);
        p.pnFruitFinish = Enumerable.Range(0, 6).Select(i => Make($"barSlot{i}", bar.transform, 0, -i * 1.2f, active: false, ui: true)).ToArray();
        var shovel = s.shovel = Button("btnShovel", ui).gameObject;
        shovel.transform.localPosition = new Vector3(-2, 4.5f, 0);
        var dragShovel = shovel.Add<DragShovel>();
        shovel.Add<AudioSource>();
        (dragShovel.showPosition, dragShovel.canvasController) = (s.showPosition, s.canvas);
        dragShovel.preShovel = Make("shovel", s.holder.transform);
        dragShovel.preShovel.Sprite();

        p.pnFruiStart = new GameObject[14];
        for (int i = 0; i < 14; i++)
        {
            var shop = Make(PanelNames[i], panel.transform, -2 + i % 7, 1 - i / 7, ui: true);
            shop.Add<Image>().sprite = Blank;
            shop.Add<CanvasGroup>();
            Image("fade", shop.transform, tag: "Fade").color = PnChooseFruit.COLOR_FADE_OUT;
            Text("numb", shop.transform, prices[i].ToString()).tag = "Numb";
            Image("lock", shop.transform, active: false, tag: "Lock");
            var drag = shop.Add<DragHelp>();
            drag.enabled = false;
            drag.preHepl = s.helperPrefabs[i];
            (drag.scoreBuy, drag.timeDrag) = (prices[i], cooldowns[i]);
            drag.pnCountDown = Image("countDown", shop.transform).gameObject;
            drag.pnCanDrag = Image("canDrag", shop.transform).gameObject;
            drag._Dynamic = s.helpers.transform;
            drag.canDragStart = cooldowns[i] < 20;
            p.pnFruiStart[i] = shop;
        }
        p.fruitShow = s.helperPrefabs;
    }
}
