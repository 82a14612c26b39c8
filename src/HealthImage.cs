using UnityEngine;

/// <summary>
/// Marker type. Car finds the health bar's fill Image by it.
/// </summary>
public class HealthImage : MonoBehaviour
{
}
