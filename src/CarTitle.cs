using UnityEngine;

/// <summary>
/// Marker type. CarsMenu uses it to find the Text that shows the car's title.
/// </summary>
public class CarTitle : MonoBehaviour
{
}
