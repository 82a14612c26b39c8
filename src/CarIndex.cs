using UnityEngine;

public class CarIndex : MonoBehaviour
{
    public int currentCarIndex;
    // Start is called before the first frame update
    void Start()
    {
        // Keeps currentCarIndex across scene loads.
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
