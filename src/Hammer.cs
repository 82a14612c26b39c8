using UnityEngine;

/// <summary>
/// No behaviour of its own; both Unity callbacks are empty.
/// </summary>
public class Hammer : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
