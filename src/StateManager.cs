/*
 * Holds the current GameState shared by the menus. DontDestroyOnLoad keeps it alive across scene
 * loads.
 */
using UnityEngine;

public class StateManager : MonoBehaviour
{
    public GameStates GameState;

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Menus set these states and the Escape handlers check them.
    /// </summary>
    public enum GameStates
    {
        MainMenu,
        Bank,
        Settings,
        GameActive,
        GamePaused,
        QuitDialog
    }
}
