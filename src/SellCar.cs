/*
 * Sells a car from the garage UI. CarManager first decides whether the sale can proceed. The value
 * of a child SellValue is then added to money or diamonds, the car's upgrade data is cleared, the
 * buy and sell buttons are swapped, the play and upgrade buttons are disabled, and both managers
 * save.
 */
using UnityEngine;
using UnityEngine.UI;

public class SellCar : MonoBehaviour
{
    public int carIndex;
    public bool isDiamond;
    public BuyCar buyCar;
    public Play play;
    public UpgradeButton upgradeButton;

    public int CarDevelopIndex;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {        


    }

    public void Sell()
    {
        CarManager carManager = FindObjectOfType<CarManager>();
        // If ManageCarWithIndex returns false, the method returns before any currency or UI
        // change.
        if (!carManager.ManageCarWithIndex(CarDevelopIndex, false))
        {
            return;
        }
        if (!isDiamond)
        {
            int value = (GetComponentInChildren<SellValue>().value);
            MoneySystem moneySystem = FindObjectOfType<MoneySystem>();
            moneySystem.money += value;
        }
        else
        {
            int value = (GetComponentInChildren<SellValue>().value);
            MoneySystem moneySystem = FindObjectOfType<MoneySystem>();
            moneySystem.diamonds += value;
        }

        // The buy button replaces this sell button, and Play is disabled because the car is no
        // longer owned.
        buyCar.gameObject.SetActive(true);
        gameObject.SetActive(false);
        play.GetComponent<Button>().interactable = false;
        carManager.ClearUpgradeDataOfCarWithIndex(CarDevelopIndex);
        carManager.hasUpdated = false;
        carManager.hasUpdatedNum = 0;
        
        // Saving comes after every change above so that the stored data matches.
        carManager.SaveData();
        FindObjectOfType<MoneySystem>().SaveMoney();
        upgradeButton.GetComponent<Button>().interactable = false;
    }
}
