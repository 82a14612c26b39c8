using UnityEngine;

/// <summary>
/// Marker type. UpgradeScreen uses it to find the turn speed row.
/// </summary>
public class TurnSpeedUpgrade : MonoBehaviour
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
