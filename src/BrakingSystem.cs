/*
 * Runs a cooldown for the car's brake and shows its progress as the fill of an Image on the same
 * object. Update raises the fill from 0 to 1 over the upgraded reload time. Brake only reaches
 * Car.Brake once the fill is full, and then restarts the cooldown.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrakingSystem : MonoBehaviour
{
    private bool hasReloaded = false;
    private float currentReloadTime;
    private Car car;
    private Image image;
    private float reloadTime;
    // Start is called before the first frame update
    void Start()
    {
        car = FindObjectOfType<Car>();
        image = GetComponent<Image>();
        reloadTime = FindObjectOfType<CarManager>().GetUpgradedCarRef(car.developCarIndex).brakeReload;
        image.fillAmount = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Car destroys itself on defeat, so the cooldown stops once the car is gone.
        if (!car)
        {
            return;
        }
        if (car.isPaused)
        {
            return;
        }
        if (!hasReloaded)
        {
            image.fillAmount = currentReloadTime / reloadTime;
            currentReloadTime += Time.deltaTime;
            if (currentReloadTime >= reloadTime)
            {
                hasReloaded = true;
                image.fillAmount = 1;
            }
        }
    }

    public void Brake()
    {
        Debug.Log("dcd");
        if (!hasReloaded)
        {
            return;
        }
        hasReloaded = false;
        currentReloadTime = 0;
        image.fillAmount = 0;
        car.Brake();
    }

}
