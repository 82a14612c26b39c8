using UnityEngine;

/// <summary>
/// Copies the current score into this Text every frame.
/// </summary>
public class TotalScore : MonoBehaviour
{
    Score score;
    // Start is called before the first frame update
    void Start()
    {
        score = FindObjectOfType<Score>();
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<UnityEngine.UI.Text>().text = score.score.ToString();
    }
}
