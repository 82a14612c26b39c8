using UnityEngine;

public class BuyValue : MonoBehaviour
{
    /// <summary>
    /// CarsMenu sets this to the money price, or to the diamond price when the car's money price is
    /// 0.
    /// </summary>
    public int value;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
