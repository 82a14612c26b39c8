using UnityEngine;

/// <summary>
/// Marker type. CarsMenu uses it to find the price row.
/// </summary>
public class PriceRef : MonoBehaviour
{
}
