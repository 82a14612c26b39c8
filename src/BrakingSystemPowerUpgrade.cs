using UnityEngine;

/// <summary>
/// Marker type. UpgradeScreen uses it to find the brake power row.
/// </summary>
public class BrakingSystemPowerUpgrade : MonoBehaviour
{
}
