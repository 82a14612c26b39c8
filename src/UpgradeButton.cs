/*
 * Opens the CarsMenu upgrade screen for one car and passes it the car's index, currency flag and
 * price.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeButton : MonoBehaviour
{
    public int carIndex;
    public bool isDiamond;
    public int carPrice;

    public void OpenUpgradeScreen ()
    {
        // The screen is activated before SetCarIndex is called on it.
        FindObjectOfType<CarsMenu>().upgradeScreen.gameObject.SetActive(true);
        FindObjectOfType<CarsMenu>().upgradeScreen.SetCarIndex(carIndex, isDiamond, carPrice);
    }
}
