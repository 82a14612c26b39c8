using UnityEngine;

/// <summary>
/// The car's spawn point in the Game scene: puts the chosen car here.
/// </summary>
public class CarSpawn : MonoBehaviour
{
    private void Awake()
    {
        Instantiate(FindObjectOfType<CarPrefabs>().carPrefabs[FindObjectOfType<CarIndex>().currentCarIndex], transform.position, Quaternion.identity);
    }
}
