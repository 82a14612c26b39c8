/*
 * Shows the car's distance along x since the start as the score and tracks the best score, which
 * is loaded from and saved to PlayerPrefs under "MaxScore". When the car object is gone, it saves
 * the best score and posts it to the leaderboard once.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour
{
    Car car;
    float startXPos;
    Text scoreText;

    public int score;
    public int maxScore;

    /// <summary>
    /// Makes sure the save and leaderboard post run only on the first frame after the car is gone.
    /// </summary>
    bool hasSaved;
    // Start is called before the first frame update
    void Start()
    {
        car = FindObjectOfType<Car>();
        startXPos = car.transform.position.x;
        scoreText = GetComponent<Text>();
        scoreText.text = "0";
        maxScore = PlayerPrefs.GetInt("MaxScore", 0);
    }

    void SaveData ()
    {
        PlayerPrefs.SetInt("MaxScore", maxScore);
    }

    // Update is called once per frame
    void Update()
    {
        if (car)
        {
            // The score is the floor of the x distance travelled since Start.
            score = Mathf.FloorToInt(car.transform.position.x - startXPos);
            scoreText.text = score.ToString();
            if (score > maxScore)
            {
                maxScore = score;
            }
        } else if (!hasSaved)
        {
            SaveData();
            FindObjectOfType<PlayServicesManager>().PostScoreToLeaderboard(maxScore);
            hasSaved = true;
        }
    }
}
