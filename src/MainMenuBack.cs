/*
 * Escape on the main menu switches the state to the quit dialog and shows it. In any other state
 * Escape is ignored here.
 */
using UnityEngine;

public class MainMenuBack : MonoBehaviour {

    public QuitGameDialog quitGameDialog;

    void Update(){
        if (Input.GetKeyDown (KeyCode.Escape)
            && FindObjectOfType<StateManager> ().GameState == StateManager.GameStates.MainMenu) {

            FindObjectOfType<StateManager> ().GameState = StateManager.GameStates.QuitDialog;
            quitGameDialog.gameObject.SetActive (true);
        }
    }

}
