using UnityEngine;

/// <summary>
/// Marker type. CarsMenu uses it to find the max speed stat row.
/// </summary>
public class MaxSpeedRef : MonoBehaviour
{
}
