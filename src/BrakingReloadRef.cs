using UnityEngine;

/// <summary>
/// Marker type. CarScreen and CarsMenu use it to find the brake reload stat row and its value text
/// and fill image.
/// </summary>
public class BrakingReloadRef : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
