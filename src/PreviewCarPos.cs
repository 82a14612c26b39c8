using UnityEngine;

/// <summary>
/// Marker type. CarMenuSlider places the garage's preview car at its position.
/// </summary>
public class PreviewCarPos : MonoBehaviour
{
}
