using UnityEngine;

/// <summary>
/// The type behind Pause.PauseUI, which Pause shows and hides.
/// </summary>
public class PauseBack : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
