using UnityEngine;

/// <summary>
/// Marker type. Car.Defeat moves the explosion to the car and shows it.
/// </summary>
public class Explosion : MonoBehaviour
{
}
