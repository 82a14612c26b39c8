using UnityEngine;

/// <summary>
/// Damages the car that runs into it.
/// </summary>
public class Obstacle : MonoBehaviour
{
    public int damage;

    private void OnTriggerEnter(Collider col)
    {
        Car car = col.GetComponent<Car>();
        if (car)
        {
            car.TakeDamage(damage);
        }
    }
}
