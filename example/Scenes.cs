// The host's part of the game: builds the Menu and Game scenes in code, as their scene files would
// hold them (objects, wired fields and button handlers), with the prefabs kept as assets.
using System;
using System.Linq;
using SunCubeStudio.Localization;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Prefab assets, built on first use and kept across scene loads; Cars, CarScreenPrefab and
    /// GamePrefabs return the cached ones.
    /// </summary>
    static GameObject[] cars, obstacles;
    static GameObject carScreen, roadTile, coin;

    /// <summary>
    /// The names registered here are the ones Play.PlayGame and Program load by.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", BuildMenu);
        Engine.AddScene("Game", BuildGame);
    }

    /// <summary>
    /// A null parent leaves the object at the root of the scene.
    /// </summary>
    static GameObject Make(string name, Transform parent, params Type[] components)
    {
        var go = new GameObject(name, components);
        if (parent) go.transform.SetParent(parent);
        return go;
    }

    /// <summary>
    /// T is added before the extra components.
    /// </summary>
    static T Make<T>(string name, Transform parent, params Type[] more) where T : Component =>
        Make(name, parent, more.Prepend(typeof(T)).ToArray()).GetComponent<T>();

    // A UI object: a RectTransform and its components.
    static T UI<T>(string name, Transform parent, params Type[] more) where T : Component =>
        Make<T>(name, parent, more.Append(typeof(RectTransform)).ToArray());

    static Button Button(string name, Transform parent, params Type[] more) => UI<Button>(name, parent, more);

    /// <summary>
    /// Returns the button so the call can end a build expression.
    /// </summary>
    static Button OnClick(this Button button, UnityAction action)
    {
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// Returns the object itself; panels are hidden only after their children and handlers are
    /// wired.
    /// </summary>
    static GameObject Hidden(this Component c)
    {
        c.gameObject.SetActive(false);
        return c.gameObject;
    }

    static BoxCollider Box(GameObject go, Vector3 size, Vector3 center = default)
    {
        // Reuses a BoxCollider already on the object, as on the car, which is made with one, so no
        // second box appears.
        BoxCollider box = go.GetComponent<BoxCollider>() ?? go.AddComponent<BoxCollider>();
        box.size = size;
        box.center = center;
        // Only the car's box is solid; every other box is a trigger, so Coin, Obstacle and Door
        // get OnTriggerEnter when the car passes.
        box.isTrigger = !go.GetComponent<Car>();
        return box;
    }

    static void BuildMenu()
    {
        Make<StateManager>("StateManager", null);
        Make<SettingsManager>("SettingsManager", null);
        Make<MoneySystem>("MoneySystem", null);
        // carPrefabs is set before CarManager is made on the next line, because CarManager.Awake
        // counts cars from it at creation.
        Make<CarPrefabs>("CarPrefabs", null).carPrefabs = Cars();
        CarManager carManager = Make<CarManager>("CarManager", null);
        Make<CarIndex>("CarIndex", null);
        PlayServicesManager services = Make<PlayServicesManager>("PlayServicesManager", null);
        Make<LocalizationService>("LocalizationService", null, typeof(DontDestroy));
        Make<AdController>("AdController", null);
        Make<Utilities>("Utilities", null);
        // Made before the panels, so its back key is read before theirs in a frame.
        MainMenuBack mainMenuBack = Make<MainMenuBack>("MainMenuBack", null);
        Make<PreviewCarPos>("PreviewCarPos", null).transform.position = new Vector3(0, 42, 0);

        // Named Canvas so that the show command prints it as a tree.
        Transform canvas = UI<RectTransform>("Canvas", null);
        CarsMenu carsMenu = UI<CarsMenu>("CarsMenu", canvas);
        carsMenu.carScreenPrefab = CarScreenPrefab();
        CarsMenuContent content = UI<CarsMenuContent>("Content", carsMenu.transform, typeof(Animator));
        content.GetComponent<Animator>().events["SlideLeft"] = new[] { "SlideRight", "UpdatePreviewCar" };
        content.GetComponent<Animator>().events["SlideRight"] = new[] { "SlideLeft", "UpdatePreviewCar" };
        UI<Carscreens>("Carscreens", content.transform);
        CarMenuSlider left = UI<CarMenuSlider>("Left", canvas, typeof(Button));
        left.isLeft = true;
        // Each arrow's click runs its own slide method; only Left has isLeft set.
        left.GetComponent<Button>().OnClick(left.SlideLeft);
        CarMenuSlider right = UI<CarMenuSlider>("Right", canvas, typeof(Button));
        right.GetComponent<Button>().OnClick(right.SlideRight);

        WarningMessage warning = UI<WarningMessage>("WarningMessage", canvas);
        UI<Text>("Message", warning.transform, typeof(UILocalization));
        Button("Close", warning.transform).OnClick(warning.CloseDialog);
        // PlayServicesManager and UpgradeScreen share this one warning dialog.
        services.message = warning;

        UpgradeScreen upgrades = UI<UpgradeScreen>("UpgradeScreen", canvas);
        upgrades.carManager = carManager;
        upgrades.warningMessage = warning;
        // Each row's button gets upgradeScreen before its click listener is added, through the
        // wire and upgrade delegates.
        UpgradeRow<HealthUpgrade, UpgradeHealthButton>("HealthUpgrade", upgrades, b => b.upgradeScreen = upgrades, b => b.Upgrade);
        UpgradeRow<TurnSpeedUpgrade, UpgradeTurnSpeedButton>("TurnSpeedUpgrade", upgrades, b => b.upgradeScreen = upgrades, b => b.Upgrade);
        UpgradeRow<BrakingSystemPowerUpgrade, UpgradeBrakingSystemButton>("BrakePowerUpgrade", upgrades, b => b.upgradeScreen = upgrades, b => b.Upgrade);
        UpgradeRow<BrakingSystemReloadTimeUpgrade, UpgradeBrakingSystemReloadTimeButton>("BrakeReloadUpgrade", upgrades, b => b.upgradeScreen = upgrades, b => b.Upgrade);
        Button("Close", upgrades.transform).OnClick(upgrades.Close);
        carsMenu.upgradeScreen = upgrades;

        // settingsUI is the panel's own object, and SettingsBack sits on that object too.
        Settings settings = UI<Settings>("SettingsPanel", canvas, typeof(SettingsBack));
        settings.settingsUI = settings.gameObject;
        SoundsSlider sounds = UI<SoundsSlider>("Sounds", settings.transform, typeof(Slider));
        // These listeners drop the new value, since the methods they call take none.
        sounds.GetComponent<Slider>().onValueChanged.AddListener(v => sounds.SetVolume());
        QualitySlider quality = UI<QualitySlider>("Quality", settings.transform, typeof(Slider));
        quality.GetComponent<Slider>().onValueChanged.AddListener(v => quality.SetGraphicsLevel());
        VSyncSlider vsync = UI<VSyncSlider>("VSync", settings.transform, typeof(Slider));
        vsync.GetComponent<Slider>().onValueChanged.AddListener(v => vsync.SetVSyncCount());
        LanguageDropdown language = UI<LanguageDropdown>("Language", settings.transform, typeof(Dropdown));
        language.GetComponent<Dropdown>().onValueChanged.AddListener(v => language.ChangeLanguage());
        Button("Close", settings.transform).OnClick(settings.CloseSettings);
        // The Settings and Store buttons sit on the canvas, outside their panels, so they stay
        // reachable while the panels are hidden.
        Button("Settings", canvas).OnClick(settings.ShowSettings);

        Store store = UI<Store>("StorePanel", canvas, typeof(StoreBack));
        store.storeUI = store.gameObject;
        NoAdsButton noAds = UI<NoAdsButton>("NoAds", store.transform, typeof(Button));
        noAds.GetComponent<Button>().OnClick(noAds.RemoveAds);
        WatchRewardAd ad = UI<WatchRewardAd>("WatchAd", store.transform, typeof(Button));
        ad.GetComponent<Button>().OnClick(ad.ShowRewardedVideo);
        Button("Close", store.transform).OnClick(store.CloseStore);
        Button("Store", canvas).OnClick(store.ShowStore);

        QuitGameDialog quit = UI<QuitGameDialog>("QuitGameDialog", canvas);
        Button("Close", quit.transform).OnClick(quit.CloseDialog);
        Button("Quit", quit.transform).OnClick(quit.QuitGame);
        mainMenuBack.quitGameDialog = quit;

        // Not in the list hidden below, so this message starts shown.
        LoadGameMessage loaded = UI<LoadGameMessage>("LoadGameMessage", canvas);
        UI<Text>("Message", loaded.transform).text = "Progress loaded";
        Button("Close", loaded.transform).OnClick(loaded.CloseDialog);

        // Several panels hold a button named Close; hiding them leaves only the on-screen ones for
        // Program.Find, so "tap Close" reaches the visible panel.
        foreach (Component panel in new Component[] { warning, upgrades, settings, store, quit }) panel.Hidden();
    }

    static void UpgradeRow<TRow, TButton>(string name, UpgradeScreen screen, Action<TButton> wire, Func<TButton, UnityAction> upgrade)
        where TRow : Component where TButton : Component
    {
        TRow row = UI<TRow>(name, screen.transform);
        // Ten Level images per row, with valueIndex 0 to 9.
        for (int i = 0; i < 10; i++) UI<UpgradeValue>("Level", row.transform, typeof(Image)).valueIndex = i;
        // The button name drops "Upgrade" from the row name and puts it in front:
        // "BrakePowerUpgrade" gives "UpgradeBrakePower".
        TButton button = UI<TButton>("Upgrade" + name.Replace("Upgrade", ""), row.transform, typeof(Button));
        wire(button);
        // upgrade(button) yields that button's own method, so each row's click reaches its own
        // button.
        button.GetComponent<Button>().OnClick(upgrade(button));
        UI<Text>("Price", button.transform);
        UI<ImageDiamonds>("Diamonds", button.transform, typeof(Image));
    }

    // The garage's page for one car, filled in by CarsMenu.
    static GameObject CarScreenPrefab()
    {
        // Built once; later calls return the cached page.
        if (carScreen) return carScreen;
        // Children are built under the object Engine.Asset returns.
        Transform screen = Engine.Asset(UI<CarScreen>("CarScreen", null).gameObject).transform;
        UI<Text>("Title", screen, typeof(CarTitle));
        // Stat returns its row, so this Diamonds image goes into the Price row after Fill and
        // Value.
        UI<ImageDiamonds>("Diamonds", Stat<PriceRef>("Price", screen), typeof(Image));
        Stat<HealthRef>("Health", screen);
        Stat<MaxSpeedRef>("MaxSpeed", screen);
        Stat<TurnSpeedRef>("TurnSpeed", screen);
        Stat<BrakingSystemRef>("BrakePower", screen);
        Stat<BrakingReloadRef>("BrakeReload", screen);
        Play play = UI<Play>("Play", screen, typeof(Button));
        play.GetComponent<Button>().OnClick(play.PlayGame);
        BuyCar buy = UI<BuyCar>("Buy", screen, typeof(Button));
        buy.GetComponent<Button>().OnClick(buy.Buy);
        UI<BuyValue>("Value", buy.transform, typeof(Text));
        UI<ImageDiamonds>("Diamonds", buy.transform, typeof(Image));
        SellCar sell = UI<SellCar>("Sell", screen, typeof(Button));
        sell.GetComponent<Button>().OnClick(sell.Sell);
        UI<SellValue>("Value", sell.transform, typeof(Text));
        UI<ImageDiamonds>("Diamonds", sell.transform, typeof(Image));
        UpgradeButton upgrade = UI<UpgradeButton>("Upgrade", screen, typeof(Button));
        upgrade.GetComponent<Button>().OnClick(upgrade.OpenUpgradeScreen);
        // Buy and Sell each hold the other and share the page's Play and Upgrade buttons.
        buy.sellCar = sell;
        buy.play = sell.play = play;
        buy.upgradeButton = sell.upgradeButton = upgrade;
        sell.buyCar = buy;
        return carScreen = screen.gameObject;
    }

    // A stat row: its fill Image first, then its value Text.
    static Transform Stat<T>(string name, Transform screen) where T : Component
    {
        Transform row = UI<T>(name, screen).transform;
        UI<Image>("Fill", row);
        UI<ValueRef>("Value", row, typeof(Text));
        return row;
    }

    static GameObject[] Cars()
    {
        // Rebuilt when the first cached car no longer passes the Unity bool test, as after it is
        // destroyed.
        if (cars != null && cars[0]) return cars;
        // Arguments run index, title, price, diamond price, sell price, sell diamond price, max
        // speed, health, turn speed, brake power, reload. Each index equals its array slot, since
        // CarSpawn picks by slot and CarManager by developCarIndex. Titan and Comet cost 0 money,
        // so CarManager sells them for 7 and 14 diamonds.
        return cars = new[]
        {
            Car(0, "Runner", 1000, 0, 700, 0, 60, 100, 8, 10, 4),
            Car(1, "Falcon", 5000, 0, 3500, 0, 80, 150, 10, 15, 3),
            Car(2, "Bullet", 12000, 0, 8400, 0, 100, 120, 12, 0, 0),
            Car(3, "Titan", 0, 10, 0, 7, 90, 250, 9, 20, 3),
            Car(4, "Comet", 0, 20, 0, 14, 120, 200, 14, 25, 2),
        };
    }

    static GameObject Car(int index, string title, int price, int diamondsPrice, int sellPrice, int sellDiamondsPrice,
        float maxSpeed, float health, float turnSpeed, float brakePower, float brakeReload)
    {
        // BoxCollider is added here so Box below reuses it; the Rigidbody lets trigger contacts
        // with coins, doors and obstacles fire.
        Car car = Make<Car>(title, null, typeof(Animator), typeof(AudioSource), typeof(BoxCollider), typeof(Rigidbody));
        Engine.Asset(car.gameObject);
        car.developCarIndex = index;
        // Every car starts at speed 20, whatever its maxSpeed.
        car.initialSpeed = 20;
        car.title = title;
        car.price = price;
        car.diamondsPrice = diamondsPrice;
        car.sellPrice = sellPrice;
        car.sellDiamondsPrice = sellDiamondsPrice;
        car.maxSpeed = maxSpeed;
        car.initialHealth = health;
        car.turnSpeed = turnSpeed;
        car.brakingSystemPower = brakePower;
        car.brakingSystemReloadTime = brakeReload;
        // A 4 by 1 by 2 box raised half a unit; it stays solid because the object has a Car.
        Box(car.gameObject, new Vector3(4, 1, 2), new Vector3(0, 0.5f, 0));
        return car.gameObject;
    }

    static void BuildGame()
    {
        Make<SettingsManager>("SettingsManager", null);
        Make<MoneySystem>("MoneySystem", null);
        Make<CarManager>("CarManager", null);
        Make<PlayServicesManager>("PlayServicesManager", null);
        Utilities utilities = Make<Utilities>("Utilities", null);
        RoadController road = Make<RoadController>("Road", null);
        // GamePrefabs fills roadTile, obstacles and coin, so it runs before the road takes them.
        GamePrefabs();
        road.roadTile = roadTile;
        road.obstacles = obstacles;
        road.dollarCoin = coin;
        road.explosion = Make<Explosion>("Explosion", null);
        road.explosion.Hidden();
        road.explosionSound = new AudioClip();
        CameraControl camera = Make<CameraControl>("Main Camera", null);
        // The camera starts at x = -10, behind the spawn at the origin along x, the axis show uses
        // for what lies ahead.
        camera.transform.position = new Vector3(-10, 5, 0);
        // Rides far enough behind the car that it never meets a tile's trigger.
        Wiper wiper = Make<Wiper>("Wiper", camera.transform, typeof(Rigidbody));
        // Local to the camera, so it moves with it: a camera at x = -10 puts the wiper at -45.
        wiper.transform.localPosition = new Vector3(-35, -5, 0);
        // Its 14-deep trigger matches a road tile's width.
        Box(wiper.gameObject, new Vector3(1, 6, 14));

        Transform canvas = UI<RectTransform>("Canvas", null);
        UI<Score>("Score", canvas, typeof(Text));
        UI<MaxScore>("MaxScore", canvas, typeof(Text));
        UI<HealthImage>("HealthImage", canvas, typeof(Image));
        UI<HealthText>("HealthText", canvas, typeof(Text));
        DefeatScreen defeat = UI<DefeatScreen>("DefeatScreen", canvas);
        UI<TotalScore>("TotalScore", defeat.transform, typeof(Text));
        Button("PlayAgain", defeat.transform).OnClick(utilities.PlayAgain);
        // A lambda, because LoadLevel takes the scene name.
        Button("Menu", defeat.transform).OnClick(() => utilities.LoadLevel("Menu"));
        Pause pause = UI<Pause>("Pause", canvas, typeof(Button));
        pause.GetComponent<Button>().OnClick(pause.PauseGame);
        // The pause menu is a sibling of the Pause button, wired before being hidden.
        pause.PauseUI = UI<PauseBack>("PauseMenu", canvas);
        Button("Continue", pause.PauseUI.transform).OnClick(pause.ContinueGame);
        pause.PauseUI.Hidden();
        TurningSystem turning = UI<TurningSystem>("Turning", canvas);
        // Each iteration has its own isLeft, so the left handler passes true and the right one
        // false.
        foreach (var (name, isLeft) in new[] { ("TurnLeft", true), ("TurnRight", false) })
        {
            PointerHandler turn = UI<PointerHandler>(name, turning.transform, typeof(Image));
            turn.onPointerDown.AddListener(() => turning.StartTurning(isLeft));
            turn.onPointerUp.AddListener(turning.EndTurning);
        }
        // Named SwipeArea because Program's swipe command looks it up by that name.
        Swipe swipe = UI<Swipe>("SwipeArea", canvas, typeof(PointerHandler));
        swipe.GetComponent<PointerHandler>().onPointerDown.AddListener(swipe.SwipeStart);
        swipe.GetComponent<PointerHandler>().onPointerUp.AddListener(swipe.SwipeEnd);
        BrakingSystem brake = UI<BrakingSystem>("Brake", canvas, typeof(Image), typeof(Button));
        brake.GetComponent<Button>().OnClick(brake.Brake);
        Key key = UI<Key>("Key", canvas, typeof(Button));
        key.GetComponent<Button>().OnClick(key.OpenDoor);

        // Made last, so the road, camera and HUD already exist when its Awake places the chosen
        // car.
        Make<CarSpawn>("CarSpawn", null);
    }

    static void GamePrefabs()
    {
        // Built once; later Game loads reuse the cached assets.
        if (roadTile) return;
        roadTile = Engine.Asset(Make<TileCollider>("RoadTile", null).gameObject);
        // Each tile's trigger covers its own 25 units; the next tile goes 25 past its ConnectionPoint.
        Box(roadTile, new Vector3(25, 4, 14));
        Make<ConnectionPoint>("ConnectionPoint", roadTile.transform);
        coin = Engine.Asset(Make<Coin>("Coin", null).gameObject);
        Box(coin, new Vector3(1, 1, 1));
        GameObject door = Engine.Asset(Make<Door>("Door", null).gameObject);
        // Nearing the door (its own trigger, ahead of it) shows the key.
        Box(door, new Vector3(20, 4, 14), new Vector3(-15, 0, 0));
        Make<LeftDoor>("LeftDoor", door.transform);
        Make<RightDoor>("RightDoor", door.transform);
        // Door.OpenDoor deactivates this child, found as the door's Obstacle, so an opened door
        // does no damage.
        Obstacle doorObstacle = Make<Obstacle>("DoorObstacle", door.transform);
        doorObstacle.damage = 10;
        Box(doorObstacle.gameObject, new Vector3(1, 4, 14));
        // The door is one of the five obstacles; Hammer adds a Hammer component beside its
        // Obstacle.
        obstacles = new[] { Obstacle("Barrier", 20), Obstacle("Cones", 30), Obstacle("Truck", 50), door, Obstacle("Hammer", 50, typeof(Hammer)) };
    }

    static GameObject Obstacle(string name, int damage, params Type[] more)
    {
        Obstacle obstacle = Make<Obstacle>(name, null, more);
        obstacle.damage = damage;
        // Every plain obstacle gets a 2 by 2 by 2 trigger.
        Box(obstacle.gameObject, new Vector3(2, 2, 2));
        return Engine.Asset(obstacle.gameObject);
    }
}
