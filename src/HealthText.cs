using UnityEngine;

/// <summary>
/// Empty behaviour; Start and Update currently do nothing.
/// </summary>
public class HealthText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
