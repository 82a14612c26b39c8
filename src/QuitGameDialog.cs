/*
 * Controls the quit dialog: CloseDialog or Escape hides it and returns the state to MainMenu, and
 * QuitGame exits the application.
 */
using UnityEngine;

public class QuitGameDialog : MonoBehaviour
{

    public void CloseDialog()
    {
        gameObject.SetActive(false);
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.MainMenu;
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
           // Escape acts only while the state is QuitDialog, so the key is ignored in other
           // states.
           if (FindObjectOfType<StateManager>().GameState == StateManager.GameStates.QuitDialog)
            {
                FindObjectOfType<StateManager>().GameState = StateManager.GameStates.MainMenu;
                gameObject.SetActive(false);
            }

        }
    }
}
