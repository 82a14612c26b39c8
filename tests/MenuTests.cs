/*
 * Drives the menu scene through Session to check the garage and the menus. It covers browsing the
 * five cars, buying, selling and upgrading them with money or diamonds, and starting a game with
 * the chosen car. It also covers settings and language, the store, the no-ads purchase, rewarded
 * ads and the quit dialog. Each test starts from prefs cleared except those passed to
 * Session.Start, and checks results both on screen and in PlayerPrefs. The numbers agree across
 * tests: the Runner costs 1000 and the Falcon 5000, and each upgrade level changes a base stat by
 * a fixed share.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static CarManager Cars => Session.Find<CarManager>();
    static StateManager.GameStates State => Session.Find<StateManager>().GameState;

    [Fact]
    public void Garage_ShowsEachCarWithItsStatsAndOwnership()
    {
        Session.Start();
        Transform runner = Session.Page(0), falcon = Session.Page(1), bullet = Session.Page(2);
        // Five garage pages, one per car.
        Assert.Equal(5, Session.Find<Carscreens>().transform.childCount);
        Assert.Equal(new[] { "Runner", "1000$", "100", "60", "8", "10", "4" },
            new[] { "Title", "Price/Value", "Health/Value", "MaxSpeed/Value", "TurnSpeed/Value", "BrakePower/Value", "BrakeReload/Value" }.Select(runner.Text));
        // The bars are fills: health 100 gives 0.4 and a 4 second reload gives 0.5.
        Assert.Equal(0.4f, runner.Fill("Health/Fill"), 3);
        Assert.Equal(0.5f, runner.Fill("BrakeReload/Fill"), 3);
        // The Runner is owned from the start, so it can be sold and played, while the unowned
        // Falcon can only be bought.
        Assert.True(runner.Shown("Sell") && !runner.Shown("Buy") && runner.CanTap("Play"));
        Assert.True(falcon.Shown("Buy") && !falcon.Shown("Sell"));
        Assert.False(falcon.CanTap("Play") || falcon.CanTap("Upgrade"));
        // Page 2's car has no brakes, so both brake stats read N/A.
        Assert.Equal("N/A", bullet.Text("BrakePower/Value"));
        Assert.Equal("N/A", bullet.Text("BrakeReload/Value"));
        Car preview = Session.Car;
        Assert.True(preview.isPreview);
        Assert.Equal("Runner", preview.title);
        Assert.Equal(42, preview.transform.position.y);
    }

    [Fact]
    public void Browse_ArrowsSlideOneCarAndStopAtTheEnds()
    {
        Session.Start();
        Session.Run("tap Left");
        Assert.Equal(0, Session.Find<CarIndex>().currentCarIndex);
        Session.Run("tap Right");
        Assert.Equal(1, Session.Find<CarIndex>().currentCarIndex);
        // Each step slides the page strip 1500 to the left, and only the chosen car's preview is
        // live.
        Assert.Equal(-1500, Session.Find<CarsMenuContent>().GetComponent<RectTransform>().anchoredPosition.x);
        Assert.Equal("Falcon", Assert.Single(Engine.Live.Select(g => g.GetComponent<Car>()), c => c).title);
        // Four steps right from index 1 stop at the last index, 4, so one step left lands on 3, at
        // -4500.
        Session.Run("tap Right", "tap Right", "tap Right", "tap Right", "tap Left");
        Assert.Equal(3, Session.Find<CarIndex>().currentCarIndex);
        Assert.Equal(-4500, Session.Find<CarsMenuContent>().GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void BuyCar_WithMoneyOrDiamonds_AnEqualBalanceIsEnough()
    {
        // 5000 money is exactly the Falcon's price and 10 diamonds exactly page 3's, so both
        // purchases go through and leave nothing.
        Session.Start(("money", 5000), ("diamonds", 10));
        Session.Page(1).Tap("Buy");
        Session.Page(3).Tap("Buy");
        Assert.Equal((0, 0), (Session.Money.money, Session.Money.diamonds));
        Assert.True(Cars.HaveCarWithIndex(1) && Cars.HaveCarWithIndex(3));
        Assert.Equal(1, PlayerPrefs.GetInt("Car1"));
        Assert.Equal(0, PlayerPrefs.GetInt("money", -1));
        Transform falcon = Session.Page(1);
        Assert.True(falcon.Shown("Sell") && !falcon.Shown("Buy") && falcon.CanTap("Play") && falcon.CanTap("Upgrade"));
    }

    [Fact]
    public void BuyCar_ShortOfMoneyOrDiamonds_WarnsAndBuysNothing()
    {
        // Each balance is one short of its price, so both buys are refused, the warning shows, and
        // nothing is spent.
        Session.Start(("money", 4999), ("diamonds", 9));
        Session.Page(1).Tap("Buy");
        Assert.Equal("Not enough money", Session.Obj("WarningMessage").transform.Text("Message"));
        Session.Page(3).Tap("Buy");
        Assert.Equal((4999, 9), (Session.Money.money, Session.Money.diamonds));
        Assert.False(Cars.HaveCarWithIndex(1) || Cars.HaveCarWithIndex(3));
        Assert.True(Session.Page(1).Shown("Buy"));
    }

    [Fact]
    public void SellCar_PaysBackClearsUpgrades_ButNeverTheLastCar()
    {
        Session.Start(("Car1", 1), ("Car1HealthUpgrade", 3));
        Session.Page(1).Tap("Sell");
        // Selling the Falcon pays 3500, seven tenths of its 5000 price, and resets its upgrade
        // pref to 0.
        Assert.Equal(3500, Session.Money.money);
        Assert.False(Cars.HaveCarWithIndex(1));
        Assert.Equal(0, PlayerPrefs.GetInt("Car1HealthUpgrade", -1));
        Assert.True(Session.Page(1).Shown("Buy") && !Session.Page(1).CanTap("Play") && !Session.Page(1).CanTap("Upgrade"));

        // The Runner is the only car left, so selling it is refused and nothing is paid.
        Session.Page(0).Tap("Sell");
        Assert.Equal(3500, Session.Money.money);
        Assert.True(Cars.HaveCarWithIndex(0) && Session.Page(0).Shown("Sell"));
    }

    [Fact]
    public void Upgrade_BuysALevelOfEachStat_AndTheGarageFollows()
    {
        Session.Start(("money", 1000));
        Session.Page(0).Tap("Upgrade");
        Transform screen = Session.Find<UpgradeScreen>().transform;
        Assert.Equal("100$", screen.Text("HealthUpgrade/UpgradeHealth/Price"));
        // Each row's button path is the row name with Upgrade dropped, e.g.
        // HealthUpgrade/UpgradeHealth. Each first level costs 100 here, so four of them take 1000
        // down to 600.
        foreach (string row in new[] { "HealthUpgrade", "TurnSpeedUpgrade", "BrakePowerUpgrade", "BrakeReloadUpgrade" })
            screen.Tap(row + "/Upgrade" + row.Replace("Upgrade", ""));
        Assert.Equal(600, Session.Money.money);
        Assert.Equal("200$", screen.Text("HealthUpgrade/UpgradeHealth/Price"));
        UpgradeValue[] pips = screen.Child("HealthUpgrade").GetComponentsInChildren<UpgradeValue>();
        // The pip for the bought level is fully opaque at 255, and the next one is dimmed to 0.5.
        Assert.Equal(new[] { 255f, 0.5f }, pips.Take(2).Select(p => p.GetComponent<Image>().color.a));
        Assert.Equal(1, PlayerPrefs.GetInt("Car0BrakingSystemReloadTimeUpgrade"));
        // The garage page updates after a frame. One level adds a tenth to health (100 to 110),
        // turn speed (8 to 8.8) and brake power (10 to 11), and takes 0.2 off the 4 second reload.
        Session.Run("wait 0.1");
        Assert.Equal(new[] { "110", "8.8", "11", "3.8" },
            new[] { "Health/Value", "TurnSpeed/Value", "BrakePower/Value", "BrakeReload/Value" }.Select(Session.Page(0).Text));
        screen.Tap("Close");
        Assert.False(screen.gameObject.activeSelf);
    }

    [Fact]
    public void Upgrade_PriceGrowsByATenthOfTheCarPrice_AndStopsAtLevelTen()
    {
        Session.Start(("money", 100000), ("Car0TurnSpeedUpgrade", 3), ("Car0BrakingSystemPowerUpgrade", 9));
        Session.Page(0).Tap("Upgrade");
        Transform screen = Session.Find<UpgradeScreen>().transform;
        // Each level costs a tenth of the car's 1000 price times the level being bought, so at
        // level 3 the next level costs 400.
        Assert.Equal("400$", screen.Text("TurnSpeedUpgrade/UpgradeTurnSpeed/Price"));
        // Going from level 9 to 10 costs 1000. After that the price reads Max, the button is
        // disabled and all pips are lit.
        screen.Tap("BrakePowerUpgrade/UpgradeBrakePower");
        Assert.Equal(99000, Session.Money.money);
        Assert.Equal("Max", screen.Text("BrakePowerUpgrade/UpgradeBrakePower/Price"));
        Assert.False(screen.CanTap("BrakePowerUpgrade/UpgradeBrakePower"));
        Assert.All(screen.Child("BrakePowerUpgrade").GetComponentsInChildren<UpgradeValue>(), p => Assert.Equal(255, p.GetComponent<Image>().color.a));
    }

    [Fact]
    public void Upgrade_InDiamonds_NotAvailableWithoutBrakes_AndWarnsWhenShort()
    {
        Session.Start(("Car2", 1), ("Car3", 1), ("diamonds", 1));
        Session.Page(2).Tap("Upgrade");
        Transform screen = Session.Find<UpgradeScreen>().transform;
        Assert.Equal(new[] { "N/A", "N/A" }, new[] { "BrakePowerUpgrade/UpgradeBrakePower/Price", "BrakeReloadUpgrade/UpgradeBrakeReload/Price" }.Select(screen.Text));
        Assert.False(screen.CanTap("BrakePowerUpgrade/UpgradeBrakePower") || screen.CanTap("BrakeReloadUpgrade/UpgradeBrakeReload"));
        // With only 1 diamond, the health upgrade is refused with the same warning as for money,
        // and the level stays 0.
        screen.Tap("HealthUpgrade/UpgradeHealth");
        Assert.Equal("Not enough money", Session.Obj("WarningMessage").transform.Text("Message"));
        Assert.Equal(0, Cars.CarsUpgrades[2].HealthUpgrade);

        screen.Tap("Close");
        Session.Page(3).Tap("Upgrade");
        // Page 3's car prices its upgrades in diamonds: one reload level costs 1, shown with an
        // opaque diamond icon.
        Assert.Equal("1", screen.Text("BrakeReloadUpgrade/UpgradeBrakeReload/Price"));
        Assert.Equal(255, screen.Child("BrakeReloadUpgrade/UpgradeBrakeReload/Diamonds").GetComponent<Image>().color.a);
        screen.Tap("BrakeReloadUpgrade/UpgradeBrakeReload");
        Assert.Equal(0, Session.Money.diamonds);
        Assert.Equal(1, Cars.CarsUpgrades[3].BrakingSystemReloadTimeUpgrade);
    }

    [Fact]
    public void CarManager_AppliesUpgradesToTheBaseStats()
    {
        Session.Start(("Car1HealthUpgrade", 2), ("Car1TurnSpeedUpgrade", 5), ("Car1BrakingSystemPowerUpgrade", 1), ("Car1BrakingSystemReloadTimeUpgrade", 4));
        CarManager.CarRef falcon = Cars.GetUpgradedCarRef(1);
        // Two health levels raise the Falcon's base 150 by two tenths to 180, and four reload
        // levels take a fifth off. The sell price stays seven tenths of the 5000 price whatever
        // the upgrades.
        Assert.Equal((180f, 15f, 16.5f, 2.4f, 3500), (falcon.health, falcon.turnSpeed, falcon.brakePower, falcon.brakeReload, falcon.sellPrice));
        // Page 3's car, priced at 10 diamonds, sells for 7.
        Assert.Equal(7, Cars.GetUpgradedCarRef(3).sellPrice);
    }

    [Fact]
    public void Play_StartsTheGameWithTheChosenCar()
    {
        Session.Start(("Car1", 1));
        Session.Run("tap Right");
        Car car = Session.Drive(1);
        Assert.Equal("Game", Engine.scene);
        Assert.Equal("Falcon", car.title);
        Assert.False(car.isPreview);
        Assert.Equal("150", Session.Obj("HealthText").GetComponent<Text>().text);
    }

    [Fact]
    public void Settings_OpenAndClose_SlidersApply_SavedOnQuitAndReadBack()
    {
        Session.Start();
        Session.Run("tap Settings");
        Assert.Equal(StateManager.GameStates.Settings, State);
        // Quality 3.7 sets level 3, and these sliders apply to QualitySettings straight away.
        Session.Run("set Sounds 40", "set Quality 3.7", "set VSync 1");
        SettingsManager settings = Session.Find<SettingsManager>();
        Assert.Equal((40f, 3, 1), (settings.soundsVolume, settings.graphicsLevel, settings.VSync));
        Assert.Equal((3, 1), (QualitySettings.level, QualitySettings.vSyncCount));
        Session.Run("key Escape");
        Assert.Null(Session.Obj("SettingsPanel"));
        Assert.Equal(StateManager.GameStates.MainMenu, State);
        Session.Run("tap Settings", "tap Close");
        Assert.Null(Session.Obj("SettingsPanel"));
        // Closing the panel does not save: the volume pref is still missing, so the 100 default
        // comes back.
        Assert.Equal(100, PlayerPrefs.GetFloat("soundsVolume", 100));

        // Quitting saves the settings, and the next start reads them back into the sliders and the
        // quality level.
        Session.Run("quit");
        Session.Restart();
        Session.Run("tap Settings");
        Assert.Equal(40, Session.Obj("Sounds").GetComponent<Slider>().value);
        Assert.Equal(3, Session.Obj("Quality").GetComponent<Slider>().value);
        Assert.Equal(3, QualitySettings.level);
    }

    [Fact]
    public void SettingsManager_AntiAliasingSteps()
    {
        Session.Start();
        SettingsManager settings = Session.Find<SettingsManager>();
        // Levels 0 to 3 map to 0, 2, 4 and 8 samples, set both on the manager and in
        // QualitySettings.
        foreach (var (level, samples) in new[] { (0, 0), (1, 2), (2, 4), (3, 8) })
        {
            settings.SetAntiAliasingLevel(level);
            Assert.Equal((samples, samples), (settings.antiAliasing, QualitySettings.antiAliasing));
        }
    }

    [Fact]
    public void Language_SwitchesTheMessages_AndIsSavedOnQuit()
    {
        Session.Start();
        // Language index 1 switches the warning to Russian.
        Session.Run("tap Settings", "set Language 1", "tap Close");
        Session.Page(1).Tap("Buy");
        Assert.Equal("Недостаточно денег", Session.Obj("WarningMessage").transform.Text("Message"));
        Session.Run("quit");
        Assert.Equal(1, PlayerPrefs.GetInt("LanguageValue"));
    }

    [Fact]
    public void Language_DefaultFollowsTheSystemLanguage()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // A German culture makes the default language index 3. The finally block restores the
            // previous culture so that later tests on this thread do not run in German.
            CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
            Session.Start();
            Session.Run("tap Settings");
            Assert.Equal(3, Session.Obj("Language").GetComponent<Dropdown>().value);
            Session.Page(1).Tap("Buy");
            Assert.Equal("Nicht genug Geld", Session.Obj("WarningMessage").transform.Text("Message"));
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    [Fact]
    public void Store_OpensAndClosesByButtonAndBackKey()
    {
        Session.Start();
        Session.Run("tap Store");
        Assert.NotNull(Session.Obj("StorePanel"));
        Assert.Equal(StateManager.GameStates.Bank, State);
        Session.Run("key Escape");
        Assert.Null(Session.Obj("StorePanel"));
        Assert.Equal(StateManager.GameStates.MainMenu, State);
        Session.Run("tap Store", "tap Close");
        Assert.Null(Session.Obj("StorePanel"));
    }

    [Fact]
    public void NoAds_UnpaidKeepsTheButton_PaidRemovesItAtTheNextLoad()
    {
        Session.Start();
        // By default the billing answers unpaid, so the purchase saves 0 and the button is still
        // there after a restart.
        Session.Run("tap Store", "tap NoAds");
        Assert.Equal(0, PlayerPrefs.GetInt("noAds"));
        Session.Restart();
        Session.Run("tap Store");
        Assert.NotNull(Session.Obj("NoAds"));

        // Once paid, the pref becomes 1, and the button is gone only from the next load on.
        Billing.BillingService.answerPaid = true;
        Session.Run("tap NoAds");
        Assert.Equal(1, PlayerPrefs.GetInt("noAds"));
        Session.Restart();
        Session.Run("tap Store");
        Assert.Null(Session.Obj("NoAds"));
    }

    [Fact]
    public void RewardedAd_Pays100_AndIsRemovedPastTheDailyCap()
    {
        // adDay is today's day number, so the stored count of 9 applies to today.
        Session.Start(("adDay", (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay)), ("showedTodayAds", 9));
        Session.Run("tap Store", "tap WatchAd");
        Assert.Equal(100, Session.Money.money);
        Assert.Equal(100, PlayerPrefs.GetInt("money"));
        Assert.NotNull(Session.Obj("WatchAd"));
        // The first watch brings the count to 10 and the button stays. The second watch also pays,
        // brings the count to 11 and removes the button.
        Session.Run("tap WatchAd");
        Assert.Equal(200, Session.Money.money);
        Assert.Null(Session.Obj("WatchAd"));
        Assert.Equal(11, PlayerPrefs.GetInt("showedTodayAds"));
    }

    [Fact]
    public void RewardedAd_AnotherDaysCountStartsAgain()
    {
        // Yesterday's day number makes the stored 11 stale, so the count restarts and this watch
        // makes it 1.
        Session.Start(("adDay", (int)(DateTime.Today.Ticks / TimeSpan.TicksPerDay) - 1), ("showedTodayAds", 11));
        Session.Run("tap Store", "tap WatchAd");
        Assert.NotNull(Session.Obj("WatchAd"));
        Assert.Equal(1, PlayerPrefs.GetInt("showedTodayAds"));
    }

    [Fact]
    public void QuitDialog_BackKeyOpensAndCloses_QuitSaves()
    {
        // The prefs file is deleted first so that the line checked at the end can only come from
        // this quit.
        File.Delete("PlayerPrefs.txt");
        Session.Start();
        Session.Run("key Escape");
        Assert.NotNull(Session.Obj("QuitGameDialog"));
        Assert.Equal(StateManager.GameStates.QuitDialog, State);
        Session.Run("key Escape");
        Assert.Null(Session.Obj("QuitGameDialog"));
        Session.Run("key Escape", "tap Close");
        Assert.Null(Session.Obj("QuitGameDialog"));
        Assert.Equal(StateManager.GameStates.MainMenu, State);
        Session.Run("key Escape", "tap Quit");
        Assert.True(Engine.quit);
        // Quitting writes the prefs file, including the default anti-aliasing of 2 samples.
        Assert.Contains("antiAliasing=2", File.ReadAllLines("PlayerPrefs.txt"));
    }

    [Fact]
    public void MessageDialogs_Close()
    {
        Session.Start();
        Session.Page(1).Tap("Buy");
        Session.Obj("WarningMessage").transform.Tap("Close");
        Assert.Null(Session.Obj("WarningMessage"));
        // A LoadGameMessage is already up from the start and closes the same way.
        Session.Obj("LoadGameMessage").transform.Tap("Close");
        Assert.Null(Session.Obj("LoadGameMessage"));
    }
}
