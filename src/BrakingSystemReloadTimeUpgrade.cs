using UnityEngine;

/// <summary>
/// Marker type. UpgradeScreen uses it to find the brake reload row.
/// </summary>
public class BrakingSystemReloadTimeUpgrade : MonoBehaviour
{
}
