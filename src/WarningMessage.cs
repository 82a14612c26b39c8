/*
 * Shows or hides a dialog; ShowMessage passes the message as a localization key to the child text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WarningMessage : MonoBehaviour {

	public void ShowMessage(string message) {
        gameObject.SetActive(true);
        GetComponentInChildren<Text>().GetComponent<SunCubeStudio.Localization.UILocalization>().Key = message;
    }

    public void CloseDialog() {
        gameObject.SetActive(false);
    }
}
