using UnityEngine;

/// <summary>
/// Which cars the player owns and each car's upgrade levels, by developCarIndex, kept in
/// PlayerPrefs.
/// </summary>
public class CarManager : MonoBehaviour
{
    public CarPrefabs cars;
    public bool hasUpdated = false;
    public int hasUpdatedNum = 0;
    public CarUpgrades[] CarsUpgrades;
    private bool[] ownedCars;

    public class CarUpgrades
    {
        public int HealthUpgrade;
        public int TurnSpeedUpgrade;
        public int BrakingSystemPowerUpgrade;
        public int BrakingSystemReloadTimeUpgrade;
    }

    public class CarRef
    {
        public float health;
        public float turnSpeed;
        public float brakePower;
        public float brakeReload;
        public int sellPrice;
    }

    private void Awake()
    {
        cars = FindObjectOfType<CarPrefabs>();
        int count = 0;
        foreach (GameObject car in cars.carPrefabs)
        {
            count = Mathf.Max(count, car.GetComponent<Car>().developCarIndex + 1);
        }
        CarsUpgrades = new CarUpgrades[count];
        ownedCars = new bool[count];
        for (int i = 0; i < count; i++)
        {
            // Car 0 is owned on the first start, so a new player can play.
            ownedCars[i] = PlayerPrefs.GetInt("Car" + i, i == 0 ? 1 : 0) == 1;
            CarsUpgrades[i] = new CarUpgrades();
            CarsUpgrades[i].HealthUpgrade = PlayerPrefs.GetInt("Car" + i + "HealthUpgrade", 0);
            CarsUpgrades[i].TurnSpeedUpgrade = PlayerPrefs.GetInt("Car" + i + "TurnSpeedUpgrade", 0);
            CarsUpgrades[i].BrakingSystemPowerUpgrade = PlayerPrefs.GetInt("Car" + i + "BrakingSystemPowerUpgrade", 0);
            CarsUpgrades[i].BrakingSystemReloadTimeUpgrade = PlayerPrefs.GetInt("Car" + i + "BrakingSystemReloadTimeUpgrade", 0);
        }
    }

    /// <summary>
    /// The stats of the prefab with this developCarIndex with its upgrades applied: each health,
    /// turn speed and brake power level adds a tenth of the base value, each reload level takes a
    /// twentieth off. Diamond cars (price 0) sell for diamonds.
    /// </summary>
    public CarRef GetUpgradedCarRef(int developCarIndex)
    {
        Car car = null;
        foreach (GameObject prefab in cars.carPrefabs)
        {
            if (prefab.GetComponent<Car>().developCarIndex == developCarIndex)
            {
                car = prefab.GetComponent<Car>();
            }
        }
        CarUpgrades upgrades = CarsUpgrades[developCarIndex];
        CarRef carRef = new CarRef();
        carRef.health = car.initialHealth + upgrades.HealthUpgrade * car.initialHealth / 10;
        carRef.turnSpeed = car.turnSpeed + upgrades.TurnSpeedUpgrade * car.turnSpeed / 10;
        carRef.brakePower = car.brakingSystemPower + upgrades.BrakingSystemPowerUpgrade * car.brakingSystemPower / 10;
        carRef.brakeReload = car.brakingSystemReloadTime - upgrades.BrakingSystemReloadTimeUpgrade * car.brakingSystemReloadTime / 20;
        carRef.sellPrice = car.price == 0 ? car.sellDiamondsPrice : car.sellPrice;
        return carRef;
    }

    public bool HaveCarWithIndex(int index)
    {
        return ownedCars[index];
    }

    /// <summary>
    /// Sets whether the car is owned. Selling the last car owned is refused, so the player can
    /// always play.
    /// </summary>
    public bool ManageCarWithIndex(int index, bool have)
    {
        int owned = 0;
        foreach (bool o in ownedCars)
        {
            if (o) owned++;
        }
        if (!have && owned <= 1)
        {
            return false;
        }
        ownedCars[index] = have;
        return true;
    }

    public void ClearUpgradeDataOfCarWithIndex(int index)
    {
        CarsUpgrades[index] = new CarUpgrades();
    }

    public void SaveLocalUpgrades()
    {
        for (int i = 0; i < CarsUpgrades.Length; i++)
        {
            PlayerPrefs.SetInt("Car" + i + "HealthUpgrade", CarsUpgrades[i].HealthUpgrade);
            PlayerPrefs.SetInt("Car" + i + "TurnSpeedUpgrade", CarsUpgrades[i].TurnSpeedUpgrade);
            PlayerPrefs.SetInt("Car" + i + "BrakingSystemPowerUpgrade", CarsUpgrades[i].BrakingSystemPowerUpgrade);
            PlayerPrefs.SetInt("Car" + i + "BrakingSystemReloadTimeUpgrade", CarsUpgrades[i].BrakingSystemReloadTimeUpgrade);
        }
    }

    public void SaveData()
    {
        for (int i = 0; i < ownedCars.Length; i++)
        {
            PlayerPrefs.SetInt("Car" + i, ownedCars[i] ? 1 : 0);
        }
        SaveLocalUpgrades();
    }
}
