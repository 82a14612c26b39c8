/*
 * Handles the purchase button on a car card. It reads the price from the child BuyValue and pays
 * it in money or diamonds depending on isDiamond. It then records ownership in CarManager, saves
 * both stores, and swaps this button for the sell button while enabling Play and Upgrade.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCar : MonoBehaviour
{
    public int carIndex;
    public bool isDiamond;
    public SellCar sellCar;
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

    /// <summary>
    /// Both branches run the same steps against different balances. A price equal to the balance is
    /// accepted and leaves zero: money 500 and price 500 passes and leaves 0.
    /// </summary>
    public void Buy()
    {
        int value = GetComponentInChildren<BuyValue>().value;
        MoneySystem ms = FindObjectOfType<MoneySystem>();
        if(!isDiamond)
        {
            if(value <= ms.money)
            {
                ms.money -= value;
                ms.SaveMoney();
                FindObjectOfType<CarManager>().ManageCarWithIndex(CarDevelopIndex, true);
                // Clearing hasUpdated and its counter makes the CarScreen cards redraw their stats
                // in Update. CarManager is saved after the ownership change so that it persists.
                FindObjectOfType<CarManager>().hasUpdated = false;
                FindObjectOfType<CarManager>().hasUpdatedNum = 0;
                FindObjectOfType<CarManager>().SaveData();
                sellCar.gameObject.SetActive(true);
                gameObject.SetActive(false);
                play.GetComponent<Button>().interactable = true;
                upgradeButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                FindObjectOfType<PlayServicesManager>().message.ShowMessage("Not enough money");
            }
        }
        else
        {
            if (value <= ms.diamonds)
            {
                ms.diamonds -= value;
                ms.SaveMoney();
                FindObjectOfType<CarManager>().ManageCarWithIndex(CarDevelopIndex, true);
                FindObjectOfType<CarManager>().hasUpdated = false;
                FindObjectOfType<CarManager>().hasUpdatedNum = 0;
                FindObjectOfType<CarManager>().SaveData();
                sellCar.gameObject.SetActive(true);
                gameObject.SetActive(false);
                play.GetComponent<Button>().interactable = true;
                upgradeButton.GetComponent<Button>().interactable = true;
            }
            else
            {
                FindObjectOfType<PlayServicesManager>().message.ShowMessage("Not enough money");
            }
        }
    }
}
