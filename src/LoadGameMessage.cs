/*
 * Hides this message's own object when its dialog is closed.
 */
using UnityEngine;

public class LoadGameMessage : MonoBehaviour {
    public void CloseDialog() {
        gameObject.SetActive(false);
    }
}
