using UnityEngine;
using UnityEngine.SceneManagement;

public class Utilities : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Resets the chosen car index to 0 before loading the scene.
    /// </summary>
    public void LoadLevel ( string sceneName )
    {
        FindObjectOfType<CarIndex>().currentCarIndex = 0;
        SceneManager.LoadScene(sceneName);
    }

    public void PlayAgain ()
    {
        // Reloads the Game scene by name.
        SceneManager.LoadScene("Game");
    }
}
