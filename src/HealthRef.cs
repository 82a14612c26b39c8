using UnityEngine;

/// <summary>
/// Marker type. CarScreen and CarsMenu use it to find the health stat row.
/// </summary>
public class HealthRef : MonoBehaviour
{
}
