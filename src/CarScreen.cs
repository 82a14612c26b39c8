/*
 * Refreshes one car card's stat labels and bars with CarManager's upgraded values whenever
 * CarManager.hasUpdated is false, such as after a purchase clears it. Each refresh also recomputes
 * the menu-wide maxima through CarsMenu.SetMax and increments a shared counter. When the counter
 * reaches 10, hasUpdated is set and every card stops refreshing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarScreen : MonoBehaviour
{
    public int carIndex;
    public bool isDiamond;
    public bool haveBrake = true;
    private CarsMenu carsMenu;
    // Start is called before the first frame update
    void Start()
    {

        carsMenu = FindObjectOfType<CarsMenu>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!FindObjectOfType<CarManager>().hasUpdated)
        {
            carsMenu.SetMax();
            CarManager.CarRef carRef = FindObjectOfType<CarManager>().GetUpgradedCarRef(carIndex);
            GetComponentInChildren<HealthRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", (carRef.health));
            // Bars are scaled against the largest value across all cars, so health 80 against a
            // maximum of 160 fills half.
            GetComponentInChildren<HealthRef>().GetComponentInChildren<Image>().fillAmount = carRef.health / carsMenu.maxHealth;
            GetComponentInChildren<TurnSpeedRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", carRef.turnSpeed);
            GetComponentInChildren<TurnSpeedRef>().GetComponentInChildren<Image>().fillAmount = carRef.turnSpeed / carsMenu.maxTurnSpeed;
            if (haveBrake)
            {
                GetComponentInChildren<BrakingSystemRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", carRef.brakePower);
                GetComponentInChildren<BrakingSystemRef>().GetComponentInChildren<Image>().fillAmount = carRef.brakePower / carsMenu.maxBrakingSystem;
                GetComponentInChildren<BrakingReloadRef>().GetComponentInChildren<ValueRef>().GetComponent<Text>().text = string.Format("{0}", carRef.brakeReload);
                // The reload bar is inverse: the fastest reload fills fully, and a reload of 4
                // against a minimum of 2 fills half.
                GetComponentInChildren<BrakingReloadRef>().GetComponentInChildren<Image>().fillAmount = carsMenu.minBrakingReload / carRef.brakeReload;
            }
            if (GetComponentInChildren<SellCar>())
            {
                // Diamond cards show spaces where money cards show a dollar sign.
                GetComponentInChildren<SellCar>().GetComponentInChildren<SellValue>().GetComponent<Text>().text = string.Format("{0}{1}", carRef.sellPrice,isDiamond ? "   " : "$");
                GetComponentInChildren<SellCar>().GetComponentInChildren<SellValue>().value = carRef.sellPrice;
            }
            FindObjectOfType<CarManager>().hasUpdatedNum++;
            // Equality is checked, so the flag is set only on the increment that makes the counter
            // exactly 10.
            if (FindObjectOfType<CarManager>().hasUpdatedNum == 10)
            {
                FindObjectOfType<CarManager>().hasUpdated = true;
            }
        }
    }
}
