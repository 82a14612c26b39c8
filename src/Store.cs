/*
 * Opens and closes the store panel and sets the shared GameState to Bank or back to MainMenu,
 * which StoreBack checks.
 */
using UnityEngine;

public class Store : MonoBehaviour
{
    public GameObject storeUI;
    public void ShowStore()
    {
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.Bank;
        storeUI.SetActive(true);
    }

    public void CloseStore()
    {
        FindObjectOfType<StateManager>().GameState = StateManager.GameStates.MainMenu;
        gameObject.SetActive(false);
    }
}
