using UnityEngine;

/// <summary>
/// Adds a road tile on entering this trigger and drops the oldest on leaving it.
/// </summary>
public class TileCollider : MonoBehaviour
{
    RoadController roadController;

    // Start is called before the first frame update
    void Start()
    {
        roadController = FindObjectOfType<RoadController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider col)
    {
        // Runs for any collider that enters, not only the car.
        roadController.AddTile();
    }

    private void OnTriggerExit(Collider col)
    {
        roadController.RemoveFirstTile();
    }
}
