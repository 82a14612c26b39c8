using UnityEngine;

/// <summary>
/// Empty behaviour; both lifecycle methods do nothing yet.
/// </summary>
public class ConnectionPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
