using UnityEngine;

/// <summary>
/// Empty; holds no data or behaviour.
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
