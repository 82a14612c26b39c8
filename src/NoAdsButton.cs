/*
 * Removes itself at start if the no-ads flag is 1. Otherwise a tap starts the no-ads purchase.
 */
using UnityEngine;

public class NoAdsButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayerPrefs.GetInt ("noAds") == 1) {
            Destroy(gameObject, 0.0f);
        }
	}

    public void RemoveAds() {
        FindObjectOfType<AdController>().BuyNoAds();
    }
}
