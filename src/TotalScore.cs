using UnityEngine;

/// <summary>
/// Copies the current score into this Text every frame.
/// </summary>
public class TotalScore : MonoBehaviour
{
    Score Score;
    // Start is called before the first frame update
    void Start()
    {
        Score = FindObjectOfType<Score>();
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<UnityEngine.UI.Text>().text = Score.score.ToString();
    }
}
