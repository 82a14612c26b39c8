using UnityEngine;

/// <summary>
/// Adds its price to the money when the car picks it up.
/// </summary>
public class Coin : MonoBehaviour
{
    public int coinPrice = 1;

    private void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<Car>())
        {
            FindObjectOfType<MoneySystem>().money += coinPrice;
            Destroy(gameObject);
        }
    }
}
