/*
 * Builds the car selection menu. Start sizes the scrolling content to 1500 units per car prefab,
 * computes stat maxima with SetMax, creates one card per prefab through AddCarScreen and shows the
 * preview of the current car. Each card gets the prefab's title, its price and its upgraded stats
 * from CarManager, with bars scaled to the maxima, and its buttons are wired to the car's develop
 * index. Ownership decides whether Buy or Sell, Play and Upgrade are available. CarScreen calls
 * SetMax again when stats need redrawing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarsMenu : MonoBehaviour
{
    private CarPrefabs cars;
    public UpgradeScreen upgradeScreen;
    public GameObject carScreenPrefab;
    /// <summary>
    /// Counts the cards created so far. AddCarScreen uses it as a 1-based position, so it must
    /// start at 0 for card i to match prefab i.
    /// </summary>
    public int carScreenCount;
    /// <summary>
    /// The maxima are only raised by SetMax, never reset, so they hold the largest value seen
    /// across all calls, including their inspector start values.
    /// </summary>
    public float maxPrice;
    public float maxDiamondsPrice;
    public float maxHealth;
    /// <summary>
    /// minMaxSpeed and minBrakingReload are minima, reset to 1000 at the start of each SetMax.
    /// </summary>
    public float minMaxSpeed;
    public float maxTurnSpeed;
    public float maxBrakingSystem;
    public float minBrakingReload;
    /// <summary>
    /// Common scale for price bars, in money units, with one diamond counted as 1000.
    /// </summary>
    public int maxNPrice;
    // Start is called before the first frame update
    void Start()
    {
        cars = FindObjectOfType<CarPrefabs>();
        // The width of 1500 per car matches the card spacing in AddCarScreen, so 10 prefabs give
        // content 15000 wide.
        FindObjectOfType<CarsMenuContent>().GetComponent<RectTransform>().sizeDelta = new Vector2(cars.carPrefabs.Length * 1500, FindObjectOfType<CarsMenuContent>().GetComponent<RectTransform>().sizeDelta.y);
        // The maxima must be ready before any card is built, since AddCarScreen divides by them.
        SetMax();
        Carscreens screens = GetComponentInChildren<CarsMenuContent>().GetComponentInChildren<Carscreens>();

        // Cards are created in prefab order, which AddCarScreen relies on through carScreenCount.
        for (int i = 0; i < cars.carPrefabs.Length; i++)
        {
            AddCarScreen(screens.gameObject);
        }
        FindObjectOfType<CarMenuSlider>().DisplayCar();

    }

    public void SetMax()
    {

        // The minima start at 1000 and are lowered by each prefab below that value.
        minMaxSpeed = 1000;
        minBrakingReload = 1000;
        for (int i = 0; i < cars.carPrefabs.Length; i++)
        {

            // Prices and max speed come from the prefab, while health, turn speed and brake stats
            // come from CarManager's upgraded values.
            CarManager.CarRef cr = FindObjectOfType<CarManager>().GetUpgradedCarRef(cars.carPrefabs[i].GetComponent<Car>().developCarIndex);
            if (cars.carPrefabs[i].GetComponent<Car>().price > maxPrice)
            {
                maxPrice = cars.carPrefabs[i].GetComponent<Car>().price;
            }
            if(cars.carPrefabs[i].GetComponent<Car>().diamondsPrice > maxDiamondsPrice)
            {
                maxDiamondsPrice = cars.carPrefabs[i].GetComponent<Car>().diamondsPrice;
            }
            if (cr.health > maxHealth)
            {
                maxHealth = cr.health;
            }
            if (cars.carPrefabs[i].GetComponent<Car>().maxSpeed < minMaxSpeed)
            {
                // Max speed is floored when stored, so 72.8 becomes 72.
                minMaxSpeed = Mathf.FloorToInt(cars.carPrefabs[i].GetComponent<Car>().maxSpeed);
            }
            if (cr.turnSpeed > maxTurnSpeed)
            {
                maxTurnSpeed = cr.turnSpeed;
            }
            if (cr.brakePower > maxBrakingSystem)
            {
                maxBrakingSystem = cr.brakePower;
            }
            // Zero reloads are ignored; otherwise the minimum would be 0 and every reload bar,
            // which divides by it, would show empty.
            if (cr.brakeReload != 0)
            {
                if (cr.brakeReload < minBrakingReload)
                {
                minBrakingReload = cr.brakeReload;

                }
            }

        }
    }

    private GameObject AddCarScreen(GameObject parent)
    {
        // Picks the larger price after converting diamonds at 1000 each: a max price of 5000 with
        // 3 diamonds gives 5000, while 8 diamonds gives 8000.
        if(maxPrice > (maxDiamondsPrice * 1000)) {
            maxNPrice = Mathf.FloorToInt(maxPrice);
        }else{
            maxNPrice = Mathf.FloorToInt(maxDiamondsPrice) * 1000;
        }

        // Incremented first, so the card for prefab 0 has count 1 and sits at x 0, and the card
        // for prefab 2 sits at 3000.
        carScreenCount++;

        GameObject carScreen = Instantiate(carScreenPrefab, new Vector3(carScreenCount * 1500, 0), Quaternion.identity, parent.transform);
        // anchoredPosition sets the final layout position within the parent, replacing the
        // position given to Instantiate.
        carScreen.GetComponent<RectTransform>().anchoredPosition = new Vector2((carScreenCount - 1) * 1500, 0);
        Car car = cars.carPrefabs[carScreenCount - 1].GetComponent<Car>();

        carScreen.GetComponent<CarScreen>().carIndex = car.developCarIndex;
        // A money price of 0 marks a car as bought with diamonds, here and in each price branch
        // below.
        carScreen.GetComponent<CarScreen>().isDiamond = car.price == 0;

        CarManager.CarRef cr = FindObjectOfType<CarManager>().GetUpgradedCarRef(car.developCarIndex);

        carScreen.GetComponentInChildren<CarTitle>().GetComponent<Text>().text = car.title;

        if (car.price != 0)
        {
            carScreen.GetComponentInChildren<PriceRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}$", car.price);
            // The cast to float avoids integer division, so price 2500 on a scale of 5000 fills
            // half.
            carScreen.GetComponentInChildren<PriceRef>().GetComponentInChildren<Image>().fillAmount = (float)car.price / maxNPrice;
            carScreen.GetComponentInChildren<PriceRef>().GetComponentInChildren<ImageDiamonds>().gameObject.SetActive(false);

        } else
        {
            carScreen.GetComponentInChildren<PriceRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}   ", car.diamondsPrice);
            // Diamond prices use the same 1000 conversion, so 4 diamonds on a scale of 8000 fill
            // half.
            carScreen.GetComponentInChildren<PriceRef>().GetComponentInChildren<Image>().fillAmount = (car.diamondsPrice * 1000f) / maxNPrice;
        }

        carScreen.GetComponentInChildren<HealthRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", (cr.health));
        carScreen.GetComponentInChildren<HealthRef>().GetComponentInChildren<Image>().fillAmount = cr.health / maxHealth;


        carScreen.GetComponentInChildren<MaxSpeedRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", car.maxSpeed);
        // The speed bar is inverse: the slowest car fills fully, so a minimum of 60 against 80
        // fills 0.75.
        carScreen.GetComponentInChildren<MaxSpeedRef>().GetComponentInChildren<Image>().fillAmount = minMaxSpeed / car.maxSpeed;

        carScreen.GetComponentInChildren<TurnSpeedRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", cr.turnSpeed);
        carScreen.GetComponentInChildren<TurnSpeedRef>().GetComponentInChildren<Image>().fillAmount = cr.turnSpeed / maxTurnSpeed;

        // Brake presence is read from the prefab's own brakingSystemPower, while the values shown
        // are upgraded; a power below 1 floors to 0 and counts as no brake.
        if (Mathf.FloorToInt(car.brakingSystemPower) != 0)
        {
            carScreen.GetComponentInChildren<BrakingSystemRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", cr.brakePower);
            carScreen.GetComponentInChildren<BrakingSystemRef>().GetComponentInChildren<Image>().fillAmount = cr.brakePower / maxBrakingSystem;
            carScreen.GetComponentInChildren<BrakingReloadRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", cr.brakeReload);
            carScreen.GetComponentInChildren<BrakingReloadRef>().GetComponentInChildren<Image>().fillAmount = minBrakingReload / cr.brakeReload;
        } else
        {
            carScreen.GetComponentInChildren<BrakingSystemRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = "N/A";
            carScreen.GetComponentInChildren<BrakingReloadRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = "N/A";
            carScreen.GetComponentInChildren<BrakingSystemRef>().GetComponentInChildren<Image>().fillAmount = 0;
            carScreen.GetComponentInChildren<BrakingReloadRef>().GetComponentInChildren<Image>().fillAmount = 0;
            // haveBrake stops CarScreen refreshes from overwriting the N/A labels.
            carScreen.GetComponent<CarScreen>().haveBrake = false;
        }

        // Play and BuyCar get the position in the prefab list, while BuyCar, SellCar and
        // UpgradeButton also get the develop index used with CarManager.
        carScreen.GetComponentInChildren<Play>().CarIndex = carScreenCount - 1;

        carScreen.GetComponentInChildren<BuyCar>().carIndex = carScreenCount - 1;
        carScreen.GetComponentInChildren<BuyCar>().CarDevelopIndex = car.developCarIndex;

        if (car.price != 0)
        {
            carScreen.GetComponentInChildren<BuyCar>().GetComponentInChildren<BuyValue>().GetComponent<Text>().text = string.Format("{0}$ ", car.price);
            carScreen.GetComponentInChildren<BuyCar>().GetComponentInChildren<BuyValue>().value = car.price;
            carScreen.GetComponentInChildren<BuyCar>().GetComponentInChildren<ImageDiamonds>().gameObject.SetActive(false);
        } else
        {
            carScreen.GetComponentInChildren<BuyCar>().GetComponentInChildren<BuyValue>().GetComponent<Text>().text = string.Format("{0}   ", car.diamondsPrice);
            carScreen.GetComponentInChildren<BuyCar>().isDiamond = true;
            carScreen.GetComponentInChildren<BuyCar>().GetComponentInChildren<BuyValue>().value = car.diamondsPrice;
        }
        carScreen.GetComponentInChildren<SellCar>().carIndex = carScreenCount - 1;
        carScreen.GetComponentInChildren<SellCar>().CarDevelopIndex = car.developCarIndex;
        if (car.price != 0)
        {
            carScreen.GetComponentInChildren<SellCar>().GetComponentInChildren<SellValue>().GetComponent<Text>().text = string.Format("{0}$ ", cr.sellPrice);
            carScreen.GetComponentInChildren<SellCar>().GetComponentInChildren<SellValue>().value = cr.sellPrice;
            carScreen.GetComponentInChildren<SellCar>().GetComponentInChildren<ImageDiamonds>().gameObject.SetActive(false);
            carScreen.GetComponentInChildren<UpgradeButton>().carIndex = car.developCarIndex;
            carScreen.GetComponentInChildren<UpgradeButton>().isDiamond = false;
            // UpgradeButton receives the money price here and the diamond price in the other
            // branch.
            carScreen.GetComponentInChildren<UpgradeButton>().carPrice = car.price;
        }
        else
        {
            carScreen.GetComponentInChildren<SellCar>().GetComponentInChildren<SellValue>().GetComponent<Text>().text = string.Format("{0}   ", cr.sellPrice);
            carScreen.GetComponentInChildren<SellCar>().isDiamond = true;
            carScreen.GetComponentInChildren<SellCar>().GetComponentInChildren<SellValue>().value = cr.sellPrice;
            carScreen.GetComponentInChildren<UpgradeButton>().carIndex = car.developCarIndex;
            carScreen.GetComponentInChildren<UpgradeButton>().isDiamond = true;
            carScreen.GetComponentInChildren<UpgradeButton>().carPrice = car.diamondsPrice;

        }
        
        // Unowned cars keep Buy, hide Sell and have Play and Upgrade disabled, while owned cars
        // hide Buy; BuyCar reverses this on purchase.
        if (!FindObjectOfType<CarManager>().HaveCarWithIndex(car.developCarIndex))
        {
            carScreen.GetComponentInChildren<Play>().GetComponent<Button>().interactable = false;
            carScreen.GetComponentInChildren<UpgradeButton>().GetComponent<Button>().interactable = false;
            carScreen.GetComponentInChildren<SellCar>().gameObject.SetActive(false);
        }
        else
        {
            carScreen.GetComponentInChildren<BuyCar>().gameObject.SetActive(false);
        }

        return carScreen;
    }

        // Update is called once per frame
    void Update()
    {
        
    }
}
