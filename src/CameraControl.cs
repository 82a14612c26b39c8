/*
 * Keeps the camera at the x and y offset it had from the car at start, following it in LateUpdate
 * while keeping its own z.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{

    Car car;
    Vector3 posDifference;

    // Start is called before the first frame update
    void Start()
    {
        car = FindObjectOfType<Car>();
        posDifference = transform.position - car.transform.position;

    }

    private void LateUpdate()
    {
        if (car)
        {
            transform.position = new Vector3(car.transform.position.x + posDifference.x, car.transform.position.y + posDifference.y, transform.position.z);

        }
    }
}
