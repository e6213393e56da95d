using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes in build order, built in code with the objects that the scripts' fields and lookups need,
/// as the editor's scene files would hold them. Art is missing: sprites and clips are blank, with a name.
/// </summary>
public static class Scenes
{
    /// <summary>The levels of gameplay's table.</summary>
    public const int Levels = 61;

    /// <summary>
    /// Array order is the build index: LoadLevel(0) opens MainMenu, and LoadLevelAsync finds an
    /// entry by its name.
    /// </summary>
    public static readonly (string name, Action build)[] All =
    {
        ("MainMenu", () => Menu(false)),
        ("LevelMenu", () => Menu(true)),
        ("Demo", Demo),
    };

    /// <summary>
    /// A null parent leaves the object a root, which is what Player.Show lists at the top level.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, GameObject parent) => Obj(name, parent).AddComponent<Text>();
    static AudioClip Clip(string name) => new AudioClip { name = name };

    static void Menu(bool levelList)
    {
        var menu = Obj("mainmenu");
        var m = menu.AddComponent<mainmenu>();
        m.audio = menu.AddComponent<AudioSource>();
        m.Buttonaudiclip = Clip("button");
        m.mainPanel = Obj("mainPanel");
        m.TotalCoins = Label("TotalCoins", m.mainPanel);
        m.soundBtn = Obj("soundBtn", m.mainPanel);
        m.soundBtn.AddComponent<Image>();
        // The sprite names say which is which: index 0 is the on icon and index 1 the off icon, as
        // the tests read them from soundBtn.
        m.soundONOff = new[] { new Sprite { name = "sound on" }, new Sprite { name = "sound off" } };
        m.removebtn = Obj("removebtn", m.mainPanel);
        m.unlockbtn = Obj("unlockbtn", m.mainPanel);

        m.CarSelectionPanel = Obj("CarSelectionPanel", active: false);
        m.ScoreText = Label("ScoreText", m.CarSelectionPanel);
        m.cars = Obj("cars", m.CarSelectionPanel);
        Obj("car 0", m.cars);
        // Each car after the first is an inactive child of cars with its lock button under it,
        // while car 0 has no lock at all.
        GameObject Lock(int car) => Obj("lockButton" + car, Obj("car " + car, m.cars, false));
        (m.lockButton1, m.lockButton2, m.lockButton3, m.lockButton4, m.lockButton5) = (Lock(1), Lock(2), Lock(3), Lock(4), Lock(5));
        // Prices are by car index, so car 1 costs 500 and car 0 nothing.
        m.CarPrices = new List<int> { 0, 500, 1000, 1500, 2000, 3000 };
        m.playButtonCar = Obj("playButtonCar", m.CarSelectionPanel);
        m.BuyButton = Obj("BuyButton", m.CarSelectionPanel, false);

        m.LevelSelectionPanel = Obj("LevelSelectionPanel", active: false);
        m.lvls = Obj("lvls", m.LevelSelectionPanel);
        // Levels + 1 = 62 buttons, named level 1 to level 62, all created locked.
        for (int level = 1; level <= Levels + 1; level++) Obj("level " + level, m.lvls).AddComponent<Button>().interactable = false;

        m.quitPanel = Obj("quitPanel", active: false);
        m.settingPanel = Obj("settingPanel", active: false);
        m.notEnoughCoinsPanel = Obj("notEnoughCoinsPanel", active: false);
        // Shown from the start only in LevelMenu.
        m.LoadingScreenPanel = Obj("LoadingScreenPanel", active: levelList);

        var promo = Obj("adsAlternate").AddComponent<adsAlternate>();
        promo.ads = Enumerable.Range(0, 8).Select(i => Obj("ad" + i, promo.gameObject)).ToArray();
    }

    static void Demo()
    {
        var game = Obj("gameplay");
        var g = game.AddComponent<gameplay>();
        g.audio = game.AddComponent<AudioSource>();
        (g.Buttonaudiclip, g.completeaudiclip, g.failaudiclip, g.CheckPointaudiclip) = (Clip("button"), Clip("complete"), Clip("fail"), Clip("checkpoint"));
        g.GamePlayPannel = Obj("GamePlayPannel");
        g.ScoreText = Label("ScoreText", g.GamePlayPannel);
        g.timeText = Label("timeText", g.GamePlayPannel);
        g.completePannel = Obj("completePannel", active: false);
        g.FailPannel = Obj("FailPannel", active: false);
        g.PausePannel = Obj("PausePannel", active: false);
        g.penelReward = Obj("penelReward", active: false);
        g.pages = new[] { Obj("page 0"), Obj("page 1") };

        g.players = Obj("car", Obj("cars", tag: "cars"));
        var spawns = Obj("spawn points", active: false); // markers, read for their places only
        g.positions = Enumerable.Range(0, Levels).Select(i => Obj("spawn " + (i + 1), spawns)).ToArray();
        // Spawn i sits at x = 100 × i, so level 5 starts from positions[4] at (400, 0, 50).
        for (int i = 0; i < Levels; i++) g.positions[i].transform.position = new Vector3(100 * i, 0, 50);

        var cam = Obj("camera", tag: "Cam");
        cam.AddComponent<RCCCarCamera>();
        cam.AddComponent<RCCCamManager>();
        // The collider lets Player.Drive find this object by its tag.
        Obj("checkpoint", tag: "CheckPoint").AddComponent<Collider>();
        var heli = Obj("heli", tag: "heli");
        heli.AddComponent<Collider>();
        heli.transform.position = new Vector3(0, 40, 200);
        Obj("lookscript").AddComponent<lookscript>();
    }
}
