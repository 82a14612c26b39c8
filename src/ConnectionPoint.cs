using UnityEngine;

/// <summary>
/// Marker type. RoadController places the next road tile 25 units past this point.
/// </summary>
public class ConnectionPoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
