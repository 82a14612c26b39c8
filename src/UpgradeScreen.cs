/*
 * Drives the car upgrade panel for one car at a time. SetCarIndex stores the car's index, price
 * and currency, resets the panel through ClearData, then fills four rows (health, turn speed,
 * brake power, brake reload) from carManager.CarsUpgrades[ind]. Each row lights one pip per level,
 * shows the next price or "Max" at level 10, and shows the diamond icon only for diamond-priced
 * cars. The Upgrade* methods charge MoneySystem money or diamonds, raise the level, redraw that
 * row and save both upgrades and money. SetBrakeUpgrades must run before SetBrakeReloadUpgrades,
 * because it sets the shared hasBrake flag that the reload row reads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeScreen : MonoBehaviour {

    public CarManager carManager;
    public WarningMessage warningMessage;
    /// <summary>
    /// Full car price; every upgrade step costs a tenth of it, rounded down by integer division.
    /// </summary>
    private int carPrice;
    /// <summary>
    /// Index into carManager.CarsUpgrades for the car shown; it is also matched against
    /// Car.developCarIndex to find the car's prefab.
    /// </summary>
    private int ind;
    /// <summary>
    /// When true, prices are charged in diamonds and shown without the $ suffix.
    /// </summary>
    private bool isDiamond;
    /// <summary>
    /// Cleared by SetBrakeUpgrades when the car's prefab has zero braking power; ClearData sets it
    /// back to true before each refresh.
    /// </summary>
    private bool hasBrake = true;


    public void Close() {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Must run before any Upgrade* method, since those read the ind, carPrice and isDiamond stored
    /// here; ClearData first wipes pips and disabled buttons left over from a previously shown car.
    /// </summary>
    public void SetCarIndex(int index, bool IsDiamond, int CarPrice) {
        ClearData();
        carPrice = CarPrice;
        ind = index;
        isDiamond = IsDiamond;
        SetHealthUpgrades();
        SetTurnSpeedUpgrades();
        SetBrakeUpgrades();
        SetBrakeReloadUpgrades();
    }

    /// <summary>
    /// Dims every pip in the panel to half alpha and re-enables all four buttons, undoing "Max" or
    /// "N/A" states; button labels are rewritten afterwards by the Set* methods.
    /// </summary>
    public void ClearData() {
        UpgradeValue[] upgradeValues = GetComponentsInChildren<UpgradeValue>();
            
        for (int i = 0; i < upgradeValues.Length; i++) {
            upgradeValues[i].GetComponent<Image>().color = new Color(255, 255, 255, 0.5f);
        }

        GetComponentInChildren<UpgradeHealthButton>().GetComponent<Button>().interactable = true;
        GetComponentInChildren<UpgradeTurnSpeedButton>().GetComponent<Button>().interactable = true;
        GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponent<Button>().interactable = true;
        GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponent<Button>().interactable = true;

        // Assumes a braked car until SetBrakeUpgrades finds otherwise.
        hasBrake = true; 
    }

    /// <summary>
    /// The next health step costs (level + 1) * (carPrice / 10): with carPrice 5000 and level 3,
    /// the step is 500 and the loop adds it three times to the base 500, giving 2000. Level 0
    /// returns the single step directly. The other three price methods follow the same rule on
    /// their own level field.
    /// </summary>
    private int GetUpgradeHealthPrice() {
        int price = 0;

        // Integer division: a carPrice of 95 makes each step cost 9.
        if (carManager.CarsUpgrades[ind].HealthUpgrade == 0) return carPrice / 10;

        price = carPrice / 10;

        for (int i = 0; i < carManager.CarsUpgrades[ind].HealthUpgrade; i++) {
            price += carPrice / 10;
        }


        return price;
    }

    private int GetUpgradeTurnSpeedPrice() {
        int price = 0;

        if (carManager.CarsUpgrades[ind].TurnSpeedUpgrade == 0) return carPrice / 10;

        price = carPrice / 10;

        for (int i = 0; i < carManager.CarsUpgrades[ind].TurnSpeedUpgrade; i++) {
            price += carPrice / 10;
        }


        return price;
    }

    private int GetUpgradeBrakePrice() {
        int price = 0;

        if (carManager.CarsUpgrades[ind].BrakingSystemPowerUpgrade == 0) return carPrice / 10;

        price = carPrice / 10;

        for (int i = 0; i < carManager.CarsUpgrades[ind].BrakingSystemPowerUpgrade; i++) {
            price += carPrice / 10;
        }


        return price;
    }

    private int GetUpgradeBrakeReloadPrice() {
        int price = 0;

        if (carManager.CarsUpgrades[ind].BrakingSystemReloadTimeUpgrade == 0) return carPrice / 10;

        price = carPrice / 10;

        for (int i = 0; i < carManager.CarsUpgrades[ind].BrakingSystemReloadTimeUpgrade; i++) {
            price += carPrice / 10;
        }


        return price;
    }

    /// <summary>
    /// Lights the first `upgrade` pips at full alpha, so the health row needs at least that many
    /// UpgradeValue children, taken in hierarchy order; at level 10 the button reads "Max" and is
    /// disabled, otherwise it shows the next price.
    /// </summary>
    private void SetHealthUpgrades() {
        int upgrade = carManager.CarsUpgrades[ind].HealthUpgrade;

        HealthUpgrade healthUpgradeGO = GetComponentInChildren<HealthUpgrade>();

        if (upgrade != 0) {
            UpgradeValue[] upgradeValues = healthUpgradeGO.GetComponentsInChildren<UpgradeValue>();

            for (int i = 0; i < upgrade; i++) {
                upgradeValues[i].GetComponent<Image>().color = new Color(255, 255, 255, 255);
            }               
        }


        // Level 10 is the cap for this row; ClearData re-enables the button, so this check has to
        // run after it on every refresh.
        if (upgrade == 10) {
            healthUpgradeGO.GetComponentInChildren<UpgradeHealthButton>().GetComponentInChildren<Text>().text = "Max";
            healthUpgradeGO.GetComponentInChildren<UpgradeHealthButton>().GetComponent<Button>().interactable = false;
        } else {
            // Money prices get a $ suffix; diamond prices are a bare number next to the diamond
            // icon set below.
            healthUpgradeGO.GetComponentInChildren<UpgradeHealthButton>().GetComponentInChildren<Text>().text = GetUpgradeHealthPrice() + (isDiamond ? "" : "$");
        }


        // Alpha 255 or 0 shows or hides the diamond icon without deactivating it.
        healthUpgradeGO.GetComponentInChildren<UpgradeHealthButton>().GetComponentInChildren<ImageDiamonds>().GetComponent<Image>().color = new Color(255, 255, 255, (isDiamond ? 255 : 0));
    }

    /// <summary>
    /// Same layout as SetHealthUpgrades, driven by TurnSpeedUpgrade.
    /// </summary>
    private void SetTurnSpeedUpgrades() {
        int upgrade = carManager.CarsUpgrades[ind].TurnSpeedUpgrade;

        TurnSpeedUpgrade turnSpeedUpgradeGO = GetComponentInChildren<TurnSpeedUpgrade>();

        if (upgrade != 0) {
            UpgradeValue[] upgradeValues = turnSpeedUpgradeGO.GetComponentsInChildren<UpgradeValue>();

            for (int i = 0; i < upgrade; i++) {
                upgradeValues[i].GetComponent<Image>().color = new Color(255, 255, 255, 255);
            }
        }

        if (upgrade == 10) {
            turnSpeedUpgradeGO.GetComponentInChildren<UpgradeTurnSpeedButton>().GetComponentInChildren<Text>().text = "Max";
            turnSpeedUpgradeGO.GetComponentInChildren<UpgradeTurnSpeedButton>().GetComponent<Button>().interactable = false;
        } else {
            turnSpeedUpgradeGO.GetComponentInChildren<UpgradeTurnSpeedButton>().GetComponentInChildren<Text>().text = GetUpgradeTurnSpeedPrice() + (isDiamond ? "" : "$");            
        }

        turnSpeedUpgradeGO.GetComponentInChildren<UpgradeTurnSpeedButton>().GetComponentInChildren<ImageDiamonds>().GetComponent<Image>().color = new Color(255, 255, 255, (isDiamond ? 255 : 0));
    }

    /// <summary>
    /// Before drawing pips, this looks for the car prefab whose developCarIndex equals ind; if that
    /// prefab has brakingSystemPower 0, the car has no brake, so the button reads "N/A", is
    /// disabled, hasBrake becomes false and the row's pips stay dimmed.
    /// </summary>
    private void SetBrakeUpgrades() {

        int upgrade = carManager.CarsUpgrades[ind].BrakingSystemPowerUpgrade;

        BrakingSystemPowerUpgrade BrakingSystemPowerUpgradeGO = GetComponentInChildren<BrakingSystemPowerUpgrade>();

        for (int i = 0; i < carManager.cars.carPrefabs.Length; i++) {
            if (ind == carManager.cars.carPrefabs[i].GetComponent<Car>().developCarIndex && carManager.cars.carPrefabs[i].GetComponent<Car>().brakingSystemPower == 0) {
                hasBrake = false;
                BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponentInChildren<Text>().text = "N/A";
                BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponent<Button>().interactable = false;

                BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponentInChildren<ImageDiamonds>().GetComponent<Image>().color = new Color(255, 255, 255, (isDiamond ? 255 : 0));
                // Returning here skips the level and price display; if no prefab matches ind, the
                // row is drawn normally.
                return;
            }
        }

        if (upgrade != 0) {
            UpgradeValue[] upgradeValues = BrakingSystemPowerUpgradeGO.GetComponentsInChildren<UpgradeValue>();

            for (int i = 0; i < upgrade; i++) {
                upgradeValues[i].GetComponent<Image>().color = new Color(255, 255, 255, 255);
            }
        }

        if (upgrade == 10) {
            BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponentInChildren<Text>().text = "Max";
            BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponent<Button>().interactable = false;
        } else {
            BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponentInChildren<Text>().text = GetUpgradeBrakePrice() + (isDiamond ? "" : "$");
        }

        BrakingSystemPowerUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemButton>().GetComponentInChildren<ImageDiamonds>().GetComponent<Image>().color = new Color(255, 255, 255, (isDiamond ? 255 : 0));
    }

    /// <summary>
    /// Takes the brake row's result through hasBrake: a car without a brake has nothing to reload,
    /// so this row also shows "N/A" and stays disabled.
    /// </summary>
    private void SetBrakeReloadUpgrades() {
        int upgrade = carManager.CarsUpgrades[ind].BrakingSystemReloadTimeUpgrade;

        BrakingSystemReloadTimeUpgrade BrakingSystemReloadTimeUpgradeGO = GetComponentInChildren<BrakingSystemReloadTimeUpgrade>();

        if (!hasBrake) {
            BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponentInChildren<Text>().text = "N/A";
            BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponent<Button>().interactable = false;

            BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponentInChildren<ImageDiamonds>().GetComponent<Image>().color = new Color(255, 255, 255, (isDiamond ? 255 : 0));
            return;
        }

        if (upgrade != 0) {
            UpgradeValue[] upgradeValues = BrakingSystemReloadTimeUpgradeGO.GetComponentsInChildren<UpgradeValue>();

            for (int i = 0; i < upgrade; i++) {
                upgradeValues[i].GetComponent<Image>().color = new Color(255, 255, 255, 255);
            }
        }

        if (upgrade == 10) {
            BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponentInChildren<Text>().text = "Max";
            BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponent<Button>().interactable = false;
        } else {
            BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponentInChildren<Text>().text = GetUpgradeBrakeReloadPrice() + (isDiamond ? "" : "$");            
        }

        BrakingSystemReloadTimeUpgradeGO.GetComponentInChildren<UpgradeBrakingSystemReloadTimeButton>().GetComponentInChildren<ImageDiamonds>().GetComponent<Image>().color = new Color(255, 255, 255, (isDiamond ? 255 : 0));
    }

    /// <summary>
    /// Charges the price of the current level before raising it: at level 2 with carPrice 1000 the
    /// player pays 300, the level becomes 3 and the button then shows 400. A shortfall shows the
    /// "Not enough money" warning for both currencies and changes nothing.
    /// </summary>
    public void UpgradeHealth() {
        if (isDiamond) {
            if (GetUpgradeHealthPrice() > FindObjectOfType<MoneySystem>().diamonds) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }

            // The price is recomputed here; the level has not changed yet, so it equals the amount
            // just checked.
            FindObjectOfType<MoneySystem>().diamonds -= GetUpgradeHealthPrice();

        } else {
            if (GetUpgradeHealthPrice() > FindObjectOfType<MoneySystem>().money) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }
            FindObjectOfType<MoneySystem>().money -= GetUpgradeHealthPrice();
        }

        // The level is raised only after payment succeeds; then the row is redrawn and both the
        // upgrade levels and the balance are saved.
        carManager.CarsUpgrades[ind].HealthUpgrade++;
        SetHealthUpgrades();
        carManager.SaveLocalUpgrades();
        FindObjectOfType<MoneySystem>().SaveMoney();
        // These two carManager fields are reset after every purchase; what they trigger is handled
        // inside CarManager.
        carManager.hasUpdated = false;
        carManager.hasUpdatedNum = 0;
    }

    /// <summary>
    /// Same purchase flow as UpgradeHealth, using the turn-speed price and level.
    /// </summary>
    public void UpgradeTurnSpeed() {
        if (isDiamond) {
            if (GetUpgradeTurnSpeedPrice() > FindObjectOfType<MoneySystem>().diamonds) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }

            FindObjectOfType<MoneySystem>().diamonds -= GetUpgradeTurnSpeedPrice();

        } else {
            if (GetUpgradeTurnSpeedPrice() > FindObjectOfType<MoneySystem>().money) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }
            FindObjectOfType<MoneySystem>().money -= GetUpgradeTurnSpeedPrice();
        }

        carManager.CarsUpgrades[ind].TurnSpeedUpgrade++;
        SetTurnSpeedUpgrades();
        carManager.SaveLocalUpgrades();
        FindObjectOfType<MoneySystem>().SaveMoney();
        carManager.hasUpdated = false;
        carManager.hasUpdatedNum = 0;
    }

    /// <summary>
    /// Same purchase flow for brake power; SetBrakeUpgrades then redraws the row, including the
    /// no-brake check.
    /// </summary>
    public void UpgradeBrakingSystemPower() {
        if (isDiamond) {
            if (GetUpgradeBrakePrice() > FindObjectOfType<MoneySystem>().diamonds) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }

            FindObjectOfType<MoneySystem>().diamonds -= GetUpgradeBrakePrice();

        } else {
            if (GetUpgradeBrakePrice() > FindObjectOfType<MoneySystem>().money) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }
            FindObjectOfType<MoneySystem>().money -= GetUpgradeBrakePrice();
        }

        carManager.CarsUpgrades[ind].BrakingSystemPowerUpgrade++;
        SetBrakeUpgrades();
        carManager.SaveLocalUpgrades();
        FindObjectOfType<MoneySystem>().SaveMoney();
        carManager.hasUpdated = false;
        carManager.hasUpdatedNum = 0;
    }

    /// <summary>
    /// Same purchase flow for brake reload time, priced from BrakingSystemReloadTimeUpgrade.
    /// </summary>
    public void UpgradeBrakingSystemReloadTime() {
        Debug.LogError(GetUpgradeBrakeReloadPrice());
        if (isDiamond) {
            if (GetUpgradeBrakeReloadPrice() > FindObjectOfType<MoneySystem>().diamonds) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }

            FindObjectOfType<MoneySystem>().diamonds -= GetUpgradeBrakeReloadPrice();

        } else {
            if (GetUpgradeBrakeReloadPrice() > FindObjectOfType<MoneySystem>().money) {
                warningMessage.ShowMessage("Not enough money");
                return;
            }
            FindObjectOfType<MoneySystem>().money -= GetUpgradeBrakeReloadPrice();
        }

        carManager.CarsUpgrades[ind].BrakingSystemReloadTimeUpgrade++;
        SetBrakeReloadUpgrades();
        carManager.SaveLocalUpgrades();
        FindObjectOfType<MoneySystem>().SaveMoney();
        carManager.hasUpdated = false;
        carManager.hasUpdatedNum = 0;
    }


}
