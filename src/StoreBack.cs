/*
 * Closes the store with Escape, but only while GameState is Bank. It needs a Store component on
 * the same object.
 */
using UnityEngine;

public class StoreBack : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && FindObjectOfType<StateManager>().GameState == StateManager.GameStates.Bank)
        {
            GetComponent<Store>().CloseStore();
        }
    }
}
