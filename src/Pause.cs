/*
 * Pauses and resumes play in three steps, in the same order both ways: it sets the car's pause
 * flag, toggles the pause UI, and updates the state manager.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

    public PauseBack PauseUI;

    public void PauseGame(){
        FindObjectOfType<Car>().isPaused = true;
        PauseUI.gameObject.SetActive(true);
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.GamePaused;
    }

    public void ContinueGame(){
        FindObjectOfType<Car>().isPaused = false;
        PauseUI.gameObject.SetActive(false);
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.GameActive;
    }


    void Update(){
        // Escape toggles between the two states: when active it pauses, and when paused it
        // resumes. In any other state it does nothing.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (FindObjectOfType<StateManager>().GameState == StateManager.GameStates.GameActive)
            {
                PauseGame();
            }
            else if (FindObjectOfType<StateManager>().GameState == StateManager.GameStates.GamePaused)
            {
                ContinueGame();
            }
        }
        // Home and Menu only pause. Resuming needs Escape or a call to ContinueGame.
        if (Input.GetKeyDown(KeyCode.Home)
            || Input.GetKeyDown(KeyCode.Menu))
        {
            if (FindObjectOfType<StateManager>().GameState == StateManager.GameStates.GameActive)
            {
                PauseGame();
            }
        }
    }
}
