/*
 * Plays the game scene through Session and checks the rules of a run against what the screen, the
 * scene and the saved prefs show. The rules covered are driving and scoring, how the road lays and
 * clears tiles, obstacles, coins and doors, steering, the brake, damage and defeat, pausing, and
 * what follows a run. Most tests press Play on the first garage page, so the car is the Runner
 * with 100 health and a 4 second brake reload. Live<T> lists the live objects that carry a T at
 * that moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    static StateManager.GameStates State => Session.Find<StateManager>().GameState;
    static string HealthText => Session.Obj("HealthText").GetComponent<Text>().text;

    static GameObject[] Live<T>() where T : Component => Engine.Live.Where(g => g.GetComponent<T>()).ToArray();

    // Moves the car off the road's lanes, where nothing the road laid stands in its way.
    static Car OffRoad()
    {
        Session.Start();
        Car car = Session.Drive();
        car.transform.position = new Vector3(car.transform.position.x, 0, 20);
        return car;
    }

    /// <summary>
    /// Places a copy of the prefab the given distance ahead along x, in the car's lane and 0.2
    /// above it, so driving on brings the two together.
    /// </summary>
    static GameObject Ahead(GameObject prefab, Car car, float distance) =>
        Object.Instantiate(prefab, car.transform.position + new Vector3(distance, 0.2f, 0), Quaternion.identity);

    [Fact]
    public void Drive_TheCarSpeedsUp_TheRoadAndCameraFollow_PassedThingsAreCleared()
    {
        Session.Start();
        Car car = Session.Drive();
        Session.Run("wait 10");
        float x = car.transform.position.x;
        Assert.True(x > 200 && car.initialSpeed > 20);
        float[] tiles = Live<TileCollider>().Select(t => t.transform.position.x).ToArray();
        // Only about twenty tiles are live at once: passed tiles are gone within 40 behind the
        // car, and the road reaches more than 450 ahead.
        Assert.InRange(tiles.Length, 20, 22);
        Assert.True(tiles.Min() > x - 40 && tiles.Max() > x + 450);
        // The camera trails exactly 10 behind the car along x, to three decimal places.
        Assert.Equal(x - 10, Session.Find<CameraControl>().transform.position.x, 3);
        // The score text is the distance driven as a whole number, so it lies between x - 1 and x.
        Assert.InRange(int.Parse(Session.Obj("Score").GetComponent<Text>().text), x - 1, x);
        Assert.Equal(Session.Find<Score>().maxScore.ToString(), Session.Obj("MaxScore").GetComponent<Text>().text);
        Assert.DoesNotContain(Live<Obstacle>().Concat(Live<Coin>()), g => g.transform.position.x < x - 50);

        // Without the Wiper, RoadController.ClearWrongObstacles still clears them every 5 seconds.
        Session.Find<Wiper>().gameObject.SetActive(false);
        Session.Run("wait 10");
        x = car.transform.position.x;
        // The bound widens from 50 to 140 because, without the Wiper, things are cleared only on
        // that timer and can lag behind the car in between.
        Assert.DoesNotContain(Live<Obstacle>().Concat(Live<Coin>()), g => g.transform.position.x < x - 140);
    }

    [Fact]
    public void Road_TheFirstThreeTilesGetNoObstacles()
    {
        Session.Start();
        Session.Drive();
        Assert.NotEmpty(Live<Obstacle>());
        Assert.All(Live<Obstacle>(), g => Assert.True(g.transform.position.x >= 50));
    }

    [Fact]
    public void Road_DoorsFaceTheirSide_PushedObstaclesStand20Apart_CoinsLeaveAnObstaclesLane()
    {
        Session.Start();
        Session.Drive();
        RoadController road = Session.Find<RoadController>();
        var gaps = new System.Collections.Generic.List<float>();
        GameObject last = null;
        for (int tile = 0; tile < 200; tile++)
        {
            // Each tile is added directly, and what it laid is found by comparing the live objects
            // before and after, so one tile's objects are checked apart from the rest.
            GameObject[] before = Engine.Live.ToArray();
            road.AddTile();
            GameObject[] added = Engine.Live.Except(before).ToArray();
            // Only root objects count, so parts parented under an obstacle are not taken for
            // obstacles of their own.
            GameObject[] obstacles = added.Where(g => !g.transform.parent && (g.GetComponent<Obstacle>() || g.GetComponent<Door>())).ToArray();
            foreach (GameObject obstacle in obstacles)
            {
                // A door, or a hammer over its lane, is pushed up to 20 past the obstacle before it.
                if (last && (obstacle.GetComponent<Door>() || obstacle.transform.position.y > 1))
                    gaps.Add(obstacle.transform.position.x - last.transform.position.x);
                // last carries over between tiles, so a gap can also be measured across a tile
                // boundary.
                last = obstacle;
            }
            foreach (GameObject door in obstacles.Where(g => g.GetComponent<Door>()))
            {
                bool right = door.transform.position.z > 0;
                // A rotation with y 1 and w 0 is a half turn about the vertical axis: doors on the
                // positive-z side are turned round, and the others keep the identity rotation.
                Assert.Equal(right ? 1 : 0, door.transform.rotation.y, 3);
                Assert.Equal(right ? 0 : 1, door.transform.rotation.w, 3);
            }
            // A coin near a single obstacle of its tile, not a door nor one of a row, leaves its lane.
            foreach (GameObject coin in added.Where(g => g.GetComponent<Coin>()))
            {
                GameObject[] near = obstacles.Where(o => System.Math.Abs(o.transform.position.x - coin.transform.position.x) < 4).ToArray();
                // The check applies only when exactly one obstacle lies within 4 along x, it is
                // not a door, and no other obstacle shares its x.
                if (near.Length == 1 && !near[0].GetComponent<Door>() && obstacles.Count(o => o.transform.position.x == near[0].transform.position.x) == 1)
                    Assert.NotEqual(near[0].transform.position.z, coin.transform.position.z);
            }
        }
        // At least one pushed obstacle stood exactly 20 after the one before it, and no measured
        // obstacle lay more than 10 behind its predecessor.
        Assert.Contains(gaps, g => System.Math.Abs(g - 20) < 0.01f);
        Assert.All(gaps, g => Assert.True(g > -10));
    }

    [Fact]
    public void Steer_HoldTheTurnButtonsOrSwipeALane()
    {
        Session.Start();
        Car car = Session.Drive();
        // Holding left for 0.2 seconds moves the car toward positive z by more than 1, and once
        // the button is released the car holds that z.
        Session.Run("down TurnLeft", "wait 0.2", "up TurnLeft");
        float z = car.transform.position.z;
        Assert.True(z > 1);
        Session.Run("wait 0.2");
        Assert.Equal(z, car.transform.position.z);
        Session.Run("down TurnRight", "wait 0.1", "up TurnRight");
        Assert.True(car.transform.position.z < z);
        car.transform.position = new Vector3(car.transform.position.x, 0, 0);
        Session.Run("swipe 300 100");
        Assert.Equal(4, car.transform.position.z);
    }

    [Fact]
    public void Swipe_IgnoresShortDrags_AndStopsAtTheOuterLanes()
    {
        Session.Start();
        Car car = Session.Drive();
        // Both drags are only 10 long, too short to count, so the car stays in the centre lane.
        Session.Run("swipe 100 90", "swipe 90 100");
        Assert.Equal(0, car.transform.position.z);
        // Lanes lie at z -4, 0 and 4. A second swipe the same way leaves the car at the outer
        // lane, and three swipes the other way stop at -4.
        Session.Run("swipe 300 100", "swipe 300 100");
        Assert.Equal(4, car.transform.position.z);
        Session.Run("swipe 100 300", "swipe 100 300", "swipe 100 300");
        Assert.Equal(-4, car.transform.position.z);
    }

    [Fact]
    public void Brake_ReadyAfterItsReload_SlowsTheCar()
    {
        Session.Start();
        Car car = Session.Drive();
        Image fill = Session.Obj("Brake").GetComponent<Image>();
        Session.Run("tap Brake");
        Assert.True(car.initialSpeed > 20);
        Session.Run("wait 4");
        // After 4 seconds, the Runner's reload time, the fill is full and the brake is ready.
        Assert.Equal(1, fill.fillAmount);
        Session.Run("tap Brake");
        // Braking from above 20 drops speed to the floor of 13 and turn speed to 5, and the fill
        // starts over from near empty.
        Assert.Equal(13, car.initialSpeed, 1);
        Assert.Equal(5, car.turnSpeed, 1);
        Assert.True(fill.fillAmount < 0.1f);

        // The upgraded reload time counts: ten levels take the Runner's 4 seconds down to 2.
        Session.Start(("Car0BrakingSystemReloadTimeUpgrade", 10));
        Session.Drive();
        Session.Run("wait 2.1");
        Assert.Equal(1, Session.Obj("Brake").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void CarBrake_FloorsSpeedAt13AndTurnSpeedAt5()
    {
        Session.Start();
        Car car = Session.Drive();
        car.brakingSystemPower = 10;
        // Each case is (speed, turn, expected speed, expected turn) at brake power 10. Speed 30
        // and turn 12 drop to 20 and 7. Speed 14 and turn 6 stop at the floors 13 and 5. A car
        // already at 13 keeps its turn speed of 9.
        foreach (var (speed, turn, wantSpeed, wantTurn) in new[] { (30f, 12f, 20f, 7f), (14f, 6f, 13f, 5f), (13f, 9f, 13f, 9f) })
        {
            car.initialSpeed = speed;
            car.turnSpeed = turn;
            car.Brake();
            Assert.Equal((wantSpeed, wantTurn), (car.initialSpeed, car.turnSpeed));
        }
    }

    [Fact]
    public void Crash_ObstaclesEndTheRun_ProgressIsSavedAndPosted()
    {
        // Cleared first so that the leaderboard entry checked below can only come from this run.
        Social.best.Clear();
        Session.Start();
        Session.Drive();
        // Driving for a minute with no steering ends in a crash, and by then the car object is
        // gone.
        Session.Run("wait 60");
        Assert.False(Session.Car);
        Assert.Equal("0", HealthText);
        Assert.NotNull(Session.Obj("DefeatScreen"));
        Assert.NotNull(Session.Obj("Explosion"));
        int score = Session.Find<Score>().score;
        Assert.True(score > 50);
        Assert.Equal(score.ToString(), Session.Obj("TotalScore").GetComponent<Text>().text);
        Assert.Equal(score, PlayerPrefs.GetInt("MaxScore"));
        Assert.Equal(score, Social.best[GPGSIds.leaderboard_leaderboard]);
        // Defeat saves the money and records car 0 as owned. The -1 default makes a missing money
        // key fail the check.
        Assert.Equal(Session.Money.money, PlayerPrefs.GetInt("money", -1));
        Assert.Equal(1, PlayerPrefs.GetInt("Car0"));
    }

    [Fact]
    public void TakeDamage_FloorsHealthAtZeroAndEndsTheRun()
    {
        Session.Start();
        Car car = Session.Drive();
        // 30 damage from 100 leaves 70, and the health bar fills to 0.7.
        car.TakeDamage(30);
        Assert.Equal("70", HealthText);
        Assert.Equal(0.7f, Session.Obj("HealthImage").GetComponent<Image>().fillAmount, 3);
        // Damage beyond the remaining health stops at 0 and brings up the defeat screen.
        car.TakeDamage(500);
        Assert.Equal("0", HealthText);
        Assert.NotNull(Session.Obj("DefeatScreen"));
        float z = car.transform.position.z;
        // After defeat the car no longer steers, and within a tenth of a second it is destroyed.
        car.TurnLeft();
        Assert.Equal(z, car.transform.position.z);
        Session.Run("wait 0.1");
        Assert.False(car);
    }

    [Fact]
    public void Obstacle_DamagesTheCarThatHitsIt()
    {
        Car car = OffRoad();
        Ahead(Session.Find<RoadController>().obstacles[1], car, 10);
        Session.Run("wait 1");
        Assert.Equal("70", HealthText);
    }

    [Fact]
    public void Coin_AddsItsPriceToTheMoney_SavedAtDefeat()
    {
        Car car = OffRoad();
        Ahead(Session.Find<RoadController>().dollarCoin, car, 10).GetComponent<Coin>().coinPrice = 5;
        Session.Run("wait 1");
        Assert.Equal(5, Session.Money.money);
        Assert.DoesNotContain(Live<Coin>(), c => c.transform.position.z == 20);
        car.TakeDamage(1000);
        Session.Run("wait 0.1");
        Assert.Equal(5, PlayerPrefs.GetInt("money"));
    }

    [Fact]
    public void Door_TheKeyOpensIt_ElseItDamages()
    {
        Car car = OffRoad();
        GameObject[] obstacles = Session.Find<RoadController>().obstacles;
        // obstacles[3] is a door. Placed 40 ahead, it brings up a Key within a second, and that
        // Key points at this very door.
        GameObject door = Ahead(obstacles[3], car, 40);
        Session.Run("wait 1");
        Key key = Session.Find<Key>();
        Assert.True(key && key.openingDoor.gameObject == door);
        // Tapping the key opens the door, so the car passes unharmed and the key hides.
        Session.Run("tap Key", "wait 2");
        Assert.False(key.gameObject.activeSelf);
        Assert.Equal("100", HealthText);

        // A second door with no key tapped costs 10 health.
        Ahead(obstacles[3], car, 40);
        Session.Run("wait 3");
        Assert.Equal("90", HealthText);
    }

    [Fact]
    public void Pause_ButtonPausesAndResumes_APausedCarStaysStill()
    {
        Session.Start();
        Car car = Session.Drive();
        Session.Run("tap Pause");
        Assert.True(car.isPaused && Session.Obj("PauseMenu"));
        Assert.Equal(StateManager.GameStates.GamePaused, State);
        float x = car.transform.position.x;
        Session.Run("wait 1");
        Assert.Equal(x, car.transform.position.x);
        Session.Run("tap Continue", "wait 0.5");
        Assert.False(car.isPaused || Session.Obj("PauseMenu"));
        Assert.Equal(StateManager.GameStates.GameActive, State);
        Assert.True(car.transform.position.x > x);
    }

    [Fact]
    public void Pause_BackKeyToggles_HomeAndMenuOnlyPause()
    {
        Session.Start();
        Car car = Session.Drive();
        Session.Run("key Escape");
        Assert.True(car.isPaused);
        Session.Run("key Escape");
        Assert.False(car.isPaused);
        // Home and Menu only ever pause, so pressing either twice leaves the car paused.
        Session.Run("key Home", "key Home");
        Assert.True(car.isPaused);
        Session.Run("key Escape", "key Menu", "key Menu");
        Assert.True(car.isPaused);
    }

    [Fact]
    public void AfterARun_PlayAgainWithTheSameCar_OrBackToTheMenu()
    {
        // Owning Car1 lets page 1, the Falcon, be played.
        Session.Start(("Car1", 1));
        Session.Run("tap Right");
        Session.Drive(1).TakeDamage(1000);
        // These objects must outlive the scene reloads below. Assert.True on a GameObject checks
        // that it has not been destroyed.
        GameObject[] kept = { Session.Obj("CarIndex"), Session.Obj("CarPrefabs"), Session.Obj("StateManager"), Session.Obj("LocalizationService") };
        Session.Run("tap PlayAgain", "wait 0.1");
        Assert.Equal("Falcon", Session.Car.title);
        Assert.All(kept, g => Assert.True(g));

        Session.Car.TakeDamage(1000);
        // Going back to the menu keeps the same objects but resets the chosen car to index 0, so
        // the preview is the Runner again.
        Session.Run("tap Menu", "wait 0.1");
        Assert.Equal("Menu", Engine.scene);
        Assert.All(kept, g => Assert.True(g));
        Assert.Equal(0, kept[0].GetComponent<CarIndex>().currentCarIndex);
        Assert.Equal("Runner", Session.Car.title);
    }
}
