using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Play button of a car screen: starts the Game scene with this car.
/// </summary>
public class Play : MonoBehaviour
{
    public int CarIndex;

    public void PlayGame()
    {
        FindObjectOfType<CarIndex>().currentCarIndex = CarIndex;
        SceneManager.LoadScene("Game");
    }
}
