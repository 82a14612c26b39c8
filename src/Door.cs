using UnityEngine;

/// <summary>
/// A door across the road. Nearing it shows the car's key; the key opens it, so its Obstacle does
/// no damage.
/// </summary>
public class Door : MonoBehaviour
{
    private Key key;

    private void OnTriggerEnter(Collider col)
    {
        Car car = col.GetComponent<Car>();
        if (car)
        {
            key = car.key;
            key.openingDoor = this;
            key.gameObject.SetActive(true);
        }
    }

    public void OpenDoor()
    {
        GetComponentInChildren<Obstacle>().gameObject.SetActive(false);
        key.gameObject.SetActive(false);
    }
}
