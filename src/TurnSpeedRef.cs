using UnityEngine;

/// <summary>
/// Marker type. CarScreen and CarsMenu use it to find the turn speed stat row.
/// </summary>
public class TurnSpeedRef : MonoBehaviour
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
