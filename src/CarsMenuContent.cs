/*
 * Slides the car menu panel 1500 units per step, changes the current car index in the scene's
 * CarIndex with each slide, and asks the scene's CarMenuSlider to show the preview car.
 */
using UnityEngine;

public class CarsMenuContent : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void UpdatePreviewCar(){
		FindObjectOfType<CarMenuSlider>().DisplayCar ();
	}

	public void SlideLeft(){
		GetComponent<RectTransform>().anchoredPosition -= new Vector2(1500, 0);
		// Moving the panel left raises the index, so panel position and index change together.
		FindObjectOfType<CarIndex>().currentCarIndex ++;
	}

	public void SlideRight(){
		GetComponent<RectTransform>().anchoredPosition += new Vector2(1500, 0);
		FindObjectOfType<CarIndex>().currentCarIndex --;
	}

}
