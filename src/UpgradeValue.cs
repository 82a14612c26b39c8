using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One level pip. UpgradeScreen lights these in hierarchy order.
/// </summary>
public class UpgradeValue : MonoBehaviour {

    public int valueIndex;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
