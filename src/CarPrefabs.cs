using UnityEngine;

public class CarPrefabs : MonoBehaviour
{
    public GameObject[] carPrefabs;
    public static bool isCars = false;
    // Start is called before the first frame update
    void Start()
    {
        // The static flag keeps a single persistent copy, and later instances destroy themselves.
        if (isCars)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        isCars = true;

    }

    // Update is called once per frame
    void Update()
    { }
}
