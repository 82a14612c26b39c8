using UnityEngine;

/// <summary>
/// Marker type. Car finds the health Text by it.
/// </summary>
public class HealthText : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
