/*
 * Closes settings with Escape, but only while GameState is Settings. It needs a Settings component
 * on the same object.
 */
using UnityEngine;

public class SettingsBack : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && FindObjectOfType<StateManager>().GameState == StateManager.GameStates.Settings)
        {
            GetComponent<Settings>().CloseSettings();
        }
    }
}
