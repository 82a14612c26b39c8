using UnityEngine;

/// <summary>
/// CarsMenu parents the generated car screens under this object.
/// </summary>
public class Carscreens : MonoBehaviour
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
