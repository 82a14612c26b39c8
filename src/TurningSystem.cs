/*
 * Steers the car for as long as a turn is held. StartTurning sets the direction and a flag, and
 * Update calls the car's turn method every frame until EndTurning clears the flag.
 */
using UnityEngine;

public class TurningSystem : MonoBehaviour
{

    Car car;
    bool isTurning;
    bool isTurningLeft;
    // Start is called before the first frame update
    void Start()
    {
        car = FindObjectOfType<Car>();
    }

    // Update is called once per frame
    void Update()
    {
        // The turn repeats every frame, so the amount turned depends on how long the turn is held.
        if (isTurning)
        {
            if (isTurningLeft)
            {
                car.TurnLeft();
            }
            else
            {
                car.TurnRight();
            }
        }
    }

    public void StartTurning (bool isLeft)
    {
        if (isLeft)
        {
            isTurningLeft = true;
        }
        else
        {
            isTurningLeft = false;
        }
        isTurning = true;
    }

    public void EndTurning ()
    {
        isTurning = false;
    }
}
