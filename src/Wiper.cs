/*
 * Destroys any obstacle, door or coin object that enters this trigger collider.
 */
using UnityEngine;

public class Wiper : MonoBehaviour {

    private void OnTriggerEnter(Collider col) {
        if (col.GetComponent<Obstacle>() || col.GetComponent<Door>() || col.GetComponent<Coin>())
            Destroy(col.gameObject);
            
    }
}
