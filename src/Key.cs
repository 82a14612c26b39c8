/*
 * Starts hidden, and when used passes the opening request to its assigned door.
 */
using UnityEngine;

public class Key : MonoBehaviour {
    public Door openingDoor;

    void Start () {
        gameObject.SetActive(false);
    }

    public void OpenDoor() {
        openingDoor.OpenDoor();
    }
}
