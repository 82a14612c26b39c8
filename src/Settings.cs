/*
 * Opens and closes the settings panel and sets the shared GameState to Settings or back to
 * MainMenu. SettingsBack relies on that state to know when Escape applies.
 */
using UnityEngine;

public class Settings : MonoBehaviour
{
    public GameObject settingsUI;
    public void ShowSettings()
    {
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.Settings;
        settingsUI.SetActive(true);
    }

    public void CloseSettings()
    {
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.MainMenu;
        // This hides the object this component is on, not settingsUI.
        gameObject.SetActive(false);
    }
}
