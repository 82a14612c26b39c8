/*
 * Shows a 3D preview of the car selected by the persistent CarIndex at the PreviewCarPos marker,
 * and forwards slide requests to the CarsMenuContent animator. DisplayCar replaces the previous
 * preview. SlideLeft and SlideRight do nothing at the first or last prefab.
 */
using UnityEngine;

public class CarMenuSlider : MonoBehaviour
{
    public bool isLeft;
    /// <summary>
    /// The single preview instance this slider holds; DisplayCar destroys it before spawning the
    /// next one.
    /// </summary>
    private GameObject displayingCar;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void DisplayPreviousCar()
    {
        // Unlike DisplayCar, this neither destroys the old instance nor marks the new one as a
        // preview.
        displayingCar = Instantiate(FindObjectOfType<CarPrefabs>().carPrefabs[FindObjectOfType<CarIndex>().currentCarIndex], FindObjectOfType<PreviewCarPos>().transform.position, Quaternion.identity);
        displayingCar.GetComponent<Animator>().enabled = true;

    }

    public void DisplayCar()
    {
        Destroy(displayingCar);
        displayingCar = Instantiate(FindObjectOfType<CarPrefabs>().carPrefabs[FindObjectOfType<CarIndex>().currentCarIndex], FindObjectOfType<PreviewCarPos>().transform.position, Quaternion.identity);
        displayingCar.transform.position = FindObjectOfType<PreviewCarPos>().transform.position;
        // Some prefab indices get a fixed height instead of the marker's y, and other indices keep
        // the marker position; index 2, for example, sits at y 42.6.
        if (FindObjectOfType<CarIndex>().currentCarIndex == 2)
        {
            displayingCar.transform.position = new Vector3(displayingCar.transform.position.x, 42.6f, displayingCar.transform.position.z);
        }
        if (FindObjectOfType<CarIndex>().currentCarIndex == 3)
        {
            displayingCar.transform.position = new Vector3(displayingCar.transform.position.x, 42.5f, displayingCar.transform.position.z);
        }
        if (FindObjectOfType<CarIndex>().currentCarIndex == 5)
        {
            displayingCar.transform.position = new Vector3(displayingCar.transform.position.x, 42.7f, displayingCar.transform.position.z);
        }
        if (FindObjectOfType<CarIndex>().currentCarIndex == 6)
        {
            displayingCar.transform.position = new Vector3(displayingCar.transform.position.x, 42.45f, displayingCar.transform.position.z);
        }
        if (FindObjectOfType<CarIndex>().currentCarIndex == 7)
        {
            displayingCar.transform.position = new Vector3(displayingCar.transform.position.x, 42.2f, displayingCar.transform.position.z);
        }
        if (FindObjectOfType<CarIndex>().currentCarIndex == 9)
        {
            displayingCar.transform.position = new Vector3(displayingCar.transform.position.x, 42.9f, displayingCar.transform.position.z);
        }
        // isPreview stops the Car from running its game setup and movement in Start and Update.
        displayingCar.GetComponent<Car>().isPreview = true;
        displayingCar.GetComponent<Animator>().enabled = true;
    }

    public void SlideLeft()
    {
        if (FindObjectOfType<CarIndex>().currentCarIndex == 0)
        {
            return;
        }
        // The trigger only starts the animation; currentCarIndex is not changed here.
        FindObjectOfType<CarsMenuContent>().GetComponent<Animator>().SetTrigger("SlideLeft");
    }

    public void SlideRight()
    {
        // The last index is the prefab count minus one, so with 10 prefabs, index 9 cannot slide
        // right.
        if (FindObjectOfType<CarIndex>().currentCarIndex == (FindObjectOfType<CarPrefabs>().carPrefabs.Length - 1))
        {
            return;
        }
        FindObjectOfType<CarsMenuContent>().GetComponent<Animator>().SetTrigger("SlideRight");
    }


}
