using UnityEngine;

/// <summary>
/// Marker type. Car.Start finds the defeat screen by it and hides it; Car.Defeat shows it.
/// </summary>
public class DefeatScreen : MonoBehaviour
{
}
