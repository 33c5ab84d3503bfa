// The start's scenes, built as the engine would load them from the game's scene files: blank
// placeholder objects that carry the game's real components. Prefabs wait under an inactive root
// that survives scene loads.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Register builds the prefabs and dialogs once under the inactive Prefabs root. Each scene builder
/// only makes roots and wires them to those shared objects, so every load of a scene uses the same
/// prefabs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These pool ids are the slots BuildPool fills and the spawn command asks for.
    /// </summary>
    public const int Enemy = 0, Boss = 10;
    /// <summary>
    /// Keyed by prefab name, filled by Dialog and read by Commands.Open.
    /// </summary>
    public static readonly Dictionary<string, GameObject> Dialogs = new Dictionary<string, GameObject>();
    /// <summary>
    /// Roots made by the scene now being built. They are woken and cleared at the end of that
    /// build.
    /// </summary>
    static readonly List<GameObject> building = new List<GameObject>();
    /// <summary>
    /// These are kept in fields because the scene builders run later, at load time, and wire these
    /// prefabs into the objects they make.
    /// </summary>
    static GameObject prefabs, mainMenu, levelSelect, setting, info, moneyShop, moneyGoldShop, gameOver, joystick, joystickBG;
    static GameObject[] backGrounds, pool;

    public static void Register()
    {
        prefabs = new GameObject("Prefabs");
        // The inactive root keeps every prefab asleep. The children keep activeSelf true, so
        // copies placed elsewhere come out active.
        prefabs.SetActive(false);
        // Keeps the prefabs through scene loads, so later loads can still copy them.
        Object.DontDestroyOnLoad(prefabs);
        // All three run before any scene is built, since the builders read the fields they set.
        BuildScreens();
        BuildDialogs();
        BuildPool();
        // Loading is index 0, the scene the program loads first.
        Scene(0, "Loading", () => Add<Loading>(Root("Loading")));
        Scene(1, "Menu", Menu);
        Scene(2, "GameLevel", GameLevel);
    }

    /// <summary>Each scene's roots are filled while inactive, then woken together, so Awake sees its fields set.</summary>
    static void Scene(int index, string name, Action build)
    {
        // Registration only stores the builder; build runs when the scene loads.
        Host.RegisterScene(index, name, () =>
        {
            build();
            // Waking every root only after all are made lets each Awake find objects in the other
            // roots.
            building.ForEach(root => root.SetActive(true));
            // Clearing keeps this scene's roots from being woken again by the next load.
            building.Clear();
        });
    }

    static void Menu()
    {
        var canvas = Root("Canvas");
        // The MenuManager sits on the canvas, so Click finds it by walking up from any button
        // under it.
        var menu = Add<MenuManager>(canvas);
        Buttons(canvas, "Player", "Help", "Setting");
        menu.panelHelp = Node("PanelHelp", canvas);
        menu.panelSetting = Node("PanelSetting", canvas);
        Buttons(menu.panelHelp, "Close");
        Buttons(menu.panelSetting, "Cancel");
        // Both panels start hidden; state lists them once a button shows them.
        menu.panelHelp.SetActive(false);
        menu.panelSetting.SetActive(false);
        Add<EventSystem>(Root("EventSystem"));
        var audio = Root("AudioManager");
        Add<AudioSource>(audio);
        Add<AudioManager>(audio).backClip = new[] { new AudioClip { name = "MenuMusic" }, new AudioClip { name = "BattleMusic" } };
        var music = Root("MusicManager");
        Add<AudioSource>(music);
        Add<MusicManager>(music);
        // The copy sits under an inactive root, so the main menu wakes together with the rest of
        // the scene.
        NGUITools.AddChild(UIRoot().gameObject, mainMenu);
    }

    static void GameLevel()
    {
        var camera = Root("Main Camera");
        // The tag lets Camera.main find this camera, which state prints.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 30, -30);
        // Seen from 30 up and 30 back and pitched down 45°, the view centre falls on the origin,
        // where the tank stands.
        camera.transform.rotation = Quaternion.Euler(45, 0, 0);
        Add<Camera>(camera);
        UIRoot();
        var cursor = Root("Cursor");
        var tank = Root("Tank");
        tank.transform.position = new Vector3(0, 0.5f, 0);
        // PlayerManager's Start sets the battle running once the scene wakes.
        Add<PlayerManager>(tank);
        Add<Rigidbody>(tank);
        var motor = Add<TankMovementMotor>(tank);
        motor.weapons = Node("Weapons", tank).transform;
        motor.armors = Node("Armors", tank).transform;
        var controller = Add<TankMoveController>(tank);
        controller.motor = motor;
        controller.cursorObject = cursor.transform;
        controller.joystickPrefabl = joystick;
        controller.joystickbgPrefabl = joystickBG;
        Add<SupportManager>(Root("SupportManager"));
        // ObjectBuffer's Awake publishes this instance, which spawn needs before it can run.
        Add<ObjectBuffer>(Root("ObjectBuffer")).prefabs = pool;
    }

    static UIManager UIRoot()
    {
        var root = Root("UI Root");
        var ui = Add<UIManager>(root);
        // State skips this child by its Camera when it lists screens.
        ui.uiCamera = Add<Camera>(Node("UICamera", root));
        // UIManager's Awake copies this node to its static, and state reads blood bars from its
        // children.
        ui.specialEffect = Node("SpecialEffect", root);
        ui.gameMenu = mainMenu;
        ui.gameLevel = levelSelect;
        ui.gameSetting = setting;
        ui.info = info;
        ui.moneyShop = moneyShop;
        ui.moneyGoldShop = moneyGoldShop;
        ui.gameOver = gameOver;
        ui.backGrounds = backGrounds;
        return ui;
    }

    static void BuildScreens()
    {
        mainMenu = Prefab("MainMenu");
        Add<MainMenu>(mainMenu);
        Tween(mainMenu, mainMenu, "AnimateFinished");
        Buttons(mainMenu, "StartGame", "SetAnOption", "HelpAbout", "ExitGame");
        setting = Prefab("GameSetting");
        // Sound comes before music, matching the slider command's indices 0 and 1.
        Add<GameSetting>(setting).slider = new[] { Add<Slider>(Node("Sound", setting)), Add<Slider>(Node("Music", setting)) };
        Buttons(setting, "Close");
        info = Prefab("Information");
        Add<Information>(info);
        Buttons(info, "Back");
        levelSelect = Prefab("LevelSelect");
        moneyShop = Prefab("MoneyShop");
        moneyGoldShop = Prefab("MoneyGoldShop");
        gameOver = Prefab("GameOver");
        backGrounds = new[] { Prefab("BackGround0"), Prefab("BackGround1") };
        joystick = Prefab("Joystick");
        // Joystick and the stick command both read this GUITexture's pixelInset.
        Add<GUITexture>(joystick);
        Add<Joystick>(joystick);
        joystickBG = Prefab("JoystickBG");
        Add<GUITexture>(joystickBG);
    }

    static void BuildDialogs()
    {
        var hint = Dialog<HintShop>("HintShop");
        // The confirm panel is nested three levels deep under the dialog.
        var panel = Node("ConfirmPanel", Node("Anchor", Node("Camera", hint.gameObject)));
        Label(panel, "Label", "");
        Buttons(panel, "Confirm", "Cancel");
        Buttons(Dialog<LevelShop>("LevelShop").gameObject, "Close", "Confirm");
        var popUp = Dialog<PopUpShop>("PopUpShop");
        // In both arrays, index 0 is the gold text and index 1 the money text.
        popUp.labels = new[] { Label(popUp.gameObject, "GoldTitle", "Not enough gold"), Label(popUp.gameObject, "MoneyTitle", "Not enough money") };
        popUp.labels2 = new[] { Label(popUp.gameObject, "GoldTip", "Go to the gold shop?"), Label(popUp.gameObject, "MoneyTip", "Go to the shop?") };
        Buttons(popUp.gameObject, "Confirm", "Close");
        var revive = Dialog<Resurrection>("Resurrection");
        // Only the panel tween reports its end to the dialog; the shade tween has no receiver.
        revive.tweenTrans = new UITweener[] { Tween(Node("Panel", revive.gameObject), revive.gameObject, "AnimateFinished"), Tween(Node("Shade", revive.gameObject), null, null) };
        revive.ResurrectionNum = Label(revive.gameObject, "Num", "");
        revive.ResurrectionIco = Add<UISprite>(Node("Icon", revive.gameObject));
        Buttons(revive.gameObject, "Continue", "Return");
    }

    /// <summary>The pool's prefabs, indexed by the ids the scripts pass.</summary>
    static void BuildPool()
    {
        // Slots run from 0 to 46; any slot not filled below stays null.
        pool = new GameObject[47];
        var enemy = pool[Enemy] = Prefab("Enemy");
        enemy.tag = "Enemy";
        Add<NPC>(enemy);
        Add<NPCAI>(enemy);
        Add<Collider>(enemy).radius = 1;
        pool[Boss] = BossPrefab();
        // Slots 41, 42 and 43 are the Index values SupportConfig gives the drones, the flame tower
        // and the black hole.
        var drone = pool[41] = Prefab("Drone");
        Node("ShootPoint", Node("drake", drone), 0, 0, 2);
        var tower = pool[42] = Prefab("FireTower");
        // The flame sits 16.5 ahead of the turret, the same as its collider radius. It starts
        // switched off.
        var flame = Node("FireSteam", Node("Turret", Node("Base", tower), 0, 2, 0), 0, 0, 16.5f);
        Add<Collider>(flame).radius = 16.5f;
        flame.SetActive(false);
        pool[43] = Prefab("BlackHole");
        Add<XLine>(pool[44] = Prefab("XLine"));
        // Ids 28 and 29 share the name Drop but are separate prefabs.
        foreach (var (id, name) in new[] { (12, "Wreck"), (24, "GuidedMissile"), (25, "Missile"), (26, "Bullet"), (28, "Drop"), (29, "Drop"), (46, "Portal") })
        {
            pool[id] = Prefab(name);
        }
    }

    static GameObject BossPrefab()
    {
        var go = Prefab("Boss");
        Add<MeshRenderer>(go);
        Add<MaterialFlash>(go);
        var boss = Add<Boss>(go);
        boss.mAnima = Add<Animation>(go);
        boss.muzzle = new[] { Muzzle(go, "MuzzleL"), Muzzle(go, "MuzzleR") };
        // Each side gets two points at heights 3 and 5, with the sign of x choosing the side.
        boss.bulletPosL = Points(go, "BulletL", -3);
        boss.bulletPosR = Points(go, "BulletR", 3);
        boss.guidePosL = Points(go, "GuideL", -4);
        boss.guidePosR = Points(go, "GuideR", 4);
        // The blood bar and the explosion are prefabs outside the pool slots.
        boss.bloodBarPrefab = Prefab("BloodBar");
        boss.explosions = Prefab("Explosion").transform;
        return go;
    }

    static MuzzleFlashAnimate Muzzle(GameObject boss, string name)
    {
        var go = Node(name, boss, 0, 4, 3);
        var muzzle = Add<MuzzleFlashAnimate>(go);
        muzzle.fireRender = Add<MeshRenderer>(go);
        return muzzle;
    }

    static Transform[] Points(GameObject boss, string name, float x) =>
        new[] { Node(name + "1", boss, x, 3, 2).transform, Node(name + "2", boss, x, 5, 2).transform };

    static T Dialog<T>(string name) where T : Component, new()
    {
        var go = Prefab(name);
        // A repeated name would replace the earlier dialog.
        Dialogs[name] = go;
        return Add<T>(go);
    }

    static TweenPosition Tween(GameObject go, GameObject receiver, string call)
    {
        var tween = Add<TweenPosition>(go);
        tween.duration = 0.5f;
        // A null receiver and call, as the shade uses, gives a tween with no callback.
        tween.eventReceiver = receiver;
        tween.callWhenFinished = call;
        return tween;
    }

    static UILabel Label(GameObject parent, string name, string text)
    {
        var label = Add<UILabel>(Node(name, parent));
        label.text = text;
        return label;
    }

    /// <summary>
    /// Buttons are bare named nodes, found by name and clicked through the click command.
    /// </summary>
    static void Buttons(GameObject parent, params string[] names)
    {
        foreach (var name in names)
        {
            Node(name, parent);
        }
    }

    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        // Each root stays inactive until Scene wakes the whole set.
        go.SetActive(false);
        building.Add(go);
        return go;
    }

    static GameObject Prefab(string name) => Node(name, prefabs);

    static GameObject Node(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        // The parent is set before the local position, so x, y and z are relative to the parent.
        go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
}
