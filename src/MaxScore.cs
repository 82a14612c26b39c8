using UnityEngine;
using UnityEngine.UI;

public class MaxScore : MonoBehaviour {
    public Score score;

    // Use this for initialization
    void Start () {
        score = FindObjectOfType<Score>();
    }
	
	// Update is called once per frame
	void Update () {
        // Re-read every frame so the text follows score.maxScore; needs a Score in the scene.
        GetComponent<Text>().text = score.maxScore.ToString();
    }
}
