/*
 * Builds each scene's objects in code. Scenes.All maps a scene name to a builder, which Host.Load
 * runs after unloading the last scene. The builders make every object through Make, which parents
 * it before setting its active state. Add, Place, Label and Sound then put one component,
 * position, text or clip on that object. The scene scripts get their references and settings from
 * the builder, as a scene file would give them. Host sets RestartPrefs and Money from the command
 * line before any scene loads, and only Store reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets;
using Assets.STORE;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene's objects, with the values a scene would give them; the art is blank placeholders.
/// </summary>
public static class Scenes
{
    // RestartPrefs' switches in the STORE scene.
    public static bool RestartPrefs;
    /// <summary>
    /// Nonzero turns the store's add-money switch on with this amount: 500 gives addMoney true and
    /// money 500, while 0 or no switch leaves it off.
    /// </summary>
    public static int Money;

    /// <summary>
    /// The keys are the names that the load command and Application.requestedLevel use; a name
    /// missing here cannot be loaded.
    /// </summary>
    public static readonly Dictionary<string, Action> All = new Dictionary<string, Action>
    {
        { "Menu", Menu },
        { "STORE", Store },
        { "Game", Game },
        { "Scores", Scores },
    };

    static readonly Color White = new Color(1, 1, 1);
    static readonly Color Gold = new Color(1, 0.8f, 0);

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each call makes a new object carrying just this component, so two calls never share an
    /// object.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Transform Place(string name, Vector3 position, GameObject parent = null)
    {
        Transform transform = Make(name, parent).transform;
        // Set after Make has parented the object, so it is relative to the parent: ListBottom at
        // (0, -10) under ScrollList, which sits at zero under WeaponsList, ends at world (0, -10).
        transform.localPosition = position;
        return transform;
    }

    static Text Label(string name, string text, GameObject parent = null, Color? color = null)
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        // Nullable because a Color cannot be a default parameter value; no colour gives white.
        label.color = color ?? White;
        return label;
    }

    static AudioSource Sound(GameObject go, string clip)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // Each source gets its own new clip named after the given text, so equal names are still
        // different clips.
        source.clip = new AudioClip { name = clip };
        return source;
    }

    static void MainCamera(Vector3 position)
    {
        GameObject camera = Place("Main Camera", position).gameObject;
        // The tag by which Unity's Camera.main finds a camera; Menu and Store each make one, Game
        // and Scores none.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    public static void Menu()
    {
        Add<Play>("Play");
        Add<UnityAnalyticsIntegration>("Analytics");
        MainCamera(new Vector3(0, 1, -10));
        Place("Looker", Vector3.zero).gameObject.AddComponent<LookAtBehaviour>().Target = Place("Target", new Vector3(5, 0, 5));
        Transform idle = Place("IdleLooker", new Vector3(-3, 0, 0));
        // IdleLooker gets no Target, only a starting turn; Euler(0, 30, 0) reads back through
        // eulerAngles as (0, 30, 0), which is what show prints as its rotation.
        idle.rotation = Quaternion.Euler(0, 30, 0);
        idle.gameObject.AddComponent<LookAtBehaviour>();
        Place("Billboard", new Vector3(3, 4, 0)).gameObject.AddComponent<LookAtCameraBehaviour>();
        Add<RotateBehaviour>("Spinner").RotationAmount = new Vector3(0, 90, 0);
        GameObject background = Make("Background");
        background.AddComponent<Renderer>();
        background.AddComponent<ScrollBehaviour>().uvAnimationRate = new Vector2(0.1f, 0);
        Add<forawar>("Walker");
        GameObject watcher = Make("ButtonWatcher");
        watcher.AddComponent<Button>();
        watcher.AddComponent<temp>();
    }

    public static void Store()
    {
        RestartPrefs prefs = Add<RestartPrefs>("RestartPrefs");
        prefs.restartPrefs = RestartPrefs;
        prefs.addMoney = Money != 0;
        prefs.money = Money;

        StoreWindowController store = Add<StoreWindowController>("StoreWindow");
        store.TakeCoinsFromPrefs = true;
        // The weapons tab starts gold and the others white, matching the lists below: WeaponsList
        // starts shown, AmmoList and OtherList hidden.
        store.ActiveColor = Gold;
        store.UnactiveColor = White;
        store.Weapons = Label("WeaponsTab", "WEAPONS", null, Gold);
        store.Ammo = Label("AmmoTab", "AMMO");
        store.Other = Label("OtherTab", "OTHER");
        store.Coins = Label("Coins", "0 $");
        store.Loading = Make("Loading", null, false);
        Label("LoadingText", "LOADING...", store.Loading);
        store.WeaponsList = Make("WeaponsList");
        store.AmmoList = Make("AmmoList", null, false);
        store.OtherList = Make("OtherList", null, false);
        Label("ComingSoon", "COMING SOON", store.OtherList);

        // The weapons list scrolls in a window four units high; the list is ten.
        MainCamera(Vector3.zero);
        // The list's ends are children of ScrollList, while the window's marks and Slider stand at
        // the top level, so if ScrollList moves only the list's ends move with it.
        ScrollViewController list = Add<ScrollViewController>("ScrollList", store.WeaponsList);
        list.ListTop = Place("ListTop", Vector3.zero, list.gameObject);
        list.ListBottom = Place("ListBottom", new Vector3(0, -10), list.gameObject);
        list.ListBottomScrollHelper = Place("ListBottomScrollHelper", new Vector3(0, -10), list.gameObject);
        list.WindowsTop = Place("WindowTop", Vector3.zero);
        list.WindowsBottom = Place("WindowBottom", new Vector3(0, -4));
        list.Slider = Place("Slider", new Vector3(5, 0));

        store.WeponsStoreItems = new[]
        {
            Weapon(list.gameObject, WeaponType.M1911, 0, 7),
            Weapon(list.gameObject, WeaponType.MP5, 1500, 30),
            Weapon(list.gameObject, WeaponType.AK47, 2500, 30),
        };
        // Prices are passed as display text, unlike the weapons' int costs; the ammo rows sit in
        // AmmoList, which starts hidden.
        store.AmmoStoreItems = new[]
        {
            Ammo(store.AmmoList, WeaponType.MP5, "$100", 30),
            Ammo(store.AmmoList, WeaponType.AK47, "$150", 30),
        };

        NotEnoughCashWindow cash = Add<NotEnoughCashWindow>("NotEnoughCashWindow");
        cash.NotEnoughCashGameObject = Make("NotEnoughCash", cash.gameObject, false);
        Label("NotEnoughCashText", "NOT ENOUGH CASH", cash.NotEnoughCashGameObject);
    }

    // A weapon that costs nothing is the basic one, owned from the start. The item's script sits
    // on its buy button, so that only a shown button can be clicked.
    static WeaponStoreItem Weapon(GameObject list, WeaponType type, int cost, int bulletsPerClip)
    {
        // Names follow the enum: for MP5 the objects are MP5, MP5Name, MP5BuyPanel, MP5Buy,
        // MP5Purchased and MP5NoAmmo, the names Host's commands use.
        GameObject row = Make(type.ToString(), list);
        Label(type + "Name", type + "  " + cost + " $", row);
        // The panel is active only when cost > 0, so the M1911, at cost 0, has its buy button
        // under a hidden panel from the start.
        GameObject button = Make(type + "Buy", Make(type + "BuyPanel", row, cost > 0));
        WeaponStoreItem item = button.AddComponent<WeaponStoreItem>();
        item.BuyButton = button.AddComponent<Button>();
        item.WeaponType = type;
        item.ItemCost = cost;
        item.bulletsPerClip = bulletsPerClip;
        item.basicWeapon = cost == 0;
        item.PurchuasedText = Label(type + "Purchased", "PURCHASED", row);
        // Only the basic weapon starts with PURCHASED on; Host prints a disabled label as 'off'.
        item.PurchuasedText.enabled = cost == 0;
        item.noAmmo = Label(type + "NoAmmo", "NO AMMO", row);
        item.noAmmo.enabled = false;
        Sound(button, "cash");
        return item;
    }

    static AmmoStoreItem Ammo(GameObject list, WeaponType type, string price, int ammoInClip)
    {
        GameObject row = Make(type + "Ammo", list);
        // Unlike Weapon, the buy panel starts active for every ammo type.
        GameObject button = Make(type + "AmmoBuy", Make(type + "AmmoBuyPanel", row));
        AmmoStoreItem item = button.AddComponent<AmmoStoreItem>();
        item.BuyButton = button.AddComponent<Button>();
        item.WeaponType = type;
        item.AmmoInClip = ammoInClip;
        item.ItemCostLabel = Label(type + "AmmoPrice", price, row);
        // 'BUY THE MP5 FIRST' and the count '0' both start enabled; the reload sound goes on the
        // button.
        item.BuyThisWeaponFirst = Label(type + "BuyWeaponFirst", "BUY THE " + type + " FIRST", row);
        item.PossesedAmmoNumber = Label(type + "AmmoCount", "0", row);
        Sound(button, "reload");
        return item;
    }

    public static void Game()
    {
        // forawar stands in for the player's motor, which the project lacks: the player runs on.
        GameObject playerObject = Place("Player", new Vector3(5, 1, 10)).gameObject;
        playerObject.tag = "Player";
        playerObject.AddComponent<Collider>();
        playerObject.AddComponent<forawar>();
        // GameController.Player below is this FPSPlayer: its Start keeps (5, 1, 10) as
        // startingPosition, and UpdateDistance measures each lap's distance from there.
        FPSPlayer player = playerObject.AddComponent<FPSPlayer>();

        InputControl input = Add<InputControl>("InputControl");
        input.speed = 1;
        FPSInputController controls = Add<FPSInputController>("Controls");
        controls.InputControl = input;
        // TouchAim covers x 400 to 800 and y 0 to 600, with the right and top edges excluded by
        // Rect.Contains: a touch at (500, 300) is inside, one at (800, 300) is not.
        controls.TouchAim = new TouchScreenVal { Area = new Rect(400, 0, 400, 600), Texture = new Texture2D { name = "TouchAim" } };
        Add<GameController>("GameController").Player = player;

        TurnAround lap = Add<TurnAround>("LapEnd");
        lap.gameObject.AddComponent<Collider>();
        lap.BlackScreen = Add<Image>("BlackScreen");
        lap.BlackScreen.color = new Color(0, 0, 0, 0);
        lap.speedText = Label("SpeedText", "SPEED UP!", null, new Color(1, 1, 1, 0));
        lap.music = Sound(Make("Music"), "music");
        lap.music.pitch = 0.95f;
        lap.musicClips = new[] { lap.music.clip };
        lap.spawner = Add<Spawner>("Spawner");
        lap.spawner.enemyCount = 20;
        lap.inputController = input;
        for (int i = 1; i <= 3; i++)
        {
            // Enemy1 to Enemy3 stand at x 2, 4 and 6, turned 0, 90 and 180 degrees about y.
            GameObject enemy = Place("Enemy" + i, new Vector3(2 * i, 1, 0)).gameObject;
            enemy.tag = "Enemy";
            enemy.transform.rotation = Quaternion.Euler(0, 90 * (i - 1), 0);
            Enemy behaviour = enemy.AddComponent<Enemy>();
            behaviour.Speed = 1;
            behaviour.attackRange = 1.5f;
        }

        ScreenBlood blood = Add<ScreenBlood>("ScreenBlood");
        Sound(blood.gameObject, "splat");
        blood.bloodImages = Enumerable.Range(1, 3).Select(i => Add<Image>("Blood" + i)).ToArray();
        foreach (Image image in blood.bloodImages)
            image.color = new Color(1, 0, 0, 0);
        blood.bloodSprites = new[] { new Sprite { name = "blood1" }, new Sprite { name = "blood2" } };
        // The three blood spots stand at x 200, 400 and 600, y 300; the three images start
        // transparent red.
        blood.spawnPositions = Enumerable.Range(1, 3).Select(i => (RectTransform)Place("BloodSpot" + i, new Vector3(200 * i, 300))).ToArray();
        blood.bloodAudioClips = new[] { new AudioClip { name = "splat1" }, new AudioClip { name = "splat2" } };

        ExitWindowController exit = Add<ExitWindowController>("ExitMenu");
        exit.ExitWindow = Make("ExitWindow", exit.gameObject, false);
        Label("ExitText", "BACK TO THE MENU?", exit.ExitWindow);

        WeaponsController weapons = Add<WeaponsController>("Weapons");
        weapons.Axe = Add<WeaponBehavior>("Axe", weapons.gameObject);
        weapons.Shotgun = Add<WeaponBehavior>("Shotgun", weapons.gameObject);
        weapons.MP5 = Add<WeaponBehavior>("MP5", weapons.gameObject);
        weapons.AK47 = Add<WeaponBehavior>("AK47", weapons.gameObject);
    }

    // The score server's address comes from SCORE_SERVER_URL.
    public static void Scores()
    {
        ScoresController scores = Add<ScoresController>("Scores");
        scores.a1 = Sound(scores.gameObject, "coin").clip;
        scores.a2 = new AudioClip { name = "boom" };
        scores.Facebook = "https://www.facebook.com/";
        // RoundStats starts shown; InputWindow, RanksWindow and Loading start hidden.
        scores.RoundStatsWindow = Make("RoundStats");
        scores.RoundPoints = Label("RoundPoints", "0", scores.RoundStatsWindow);
        scores.RoundMoney = Label("RoundMoney", "0 $", scores.RoundStatsWindow);
        scores.YourMoney = Label("YourMoney", "0 $", scores.RoundStatsWindow);
        scores.DistanceText = Label("Distance", "0", scores.RoundStatsWindow);
        scores.BestDistanceText = Label("BestDistance", "0", scores.RoundStatsWindow);
        scores.InputWindow = Make("InputWindow", null, false);
        // The name input is a Text that starts empty and is filled by Host's type command; the
        // placeholder beside it reads 'name'.
        scores.PlayerNameInput = Label("NameInput", "", scores.InputWindow);
        scores.inputPlaceHolder = Label("NamePlaceholder", "name", scores.InputWindow);
        scores.RanksWindow = Make("RanksWindow", null, false);
        scores.Loading = Make("Loading", null, false);
        Label("LoadingText", "LOADING...", scores.Loading);

        Database database = Add<Database>("Database");
        database.gameName = "Runner";
        // The fallback lies under ScoreServer's default listening prefix, so the two meet with
        // nothing set.
        database.ApiUrl = Environment.GetEnvironmentVariable("SCORE_SERVER_URL") ?? "http://127.0.0.1:5080/scores";
        ScoreListController list = Add<ScoreListController>("ScoreList");
        list.database = database;
        list.RowColor = White;
        list.PlayerRowColor = Gold;
        // Six rows under RanksWindow: ScoreListController.ShowScores fills one per record, blanks
        // the rest and colours the player's row gold, so a seventh record is not shown.
        list.Rows = Enumerable.Range(1, 6).Select(i => Label("Row" + i, "", scores.RanksWindow)).ToArray();
        scores.scoreListController = list;
    }
}
