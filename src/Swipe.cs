/*
 * Moves the car one lane sideways on a horizontal drag. SwipeStart records the pointer position,
 * and SwipeEnd compares it with the end position and shifts the car's z by 4 while firing the
 * matching animator trigger.
 */
using UnityEngine;

public class Swipe : MonoBehaviour
{
    Car car;
    Vector3 dragStartPos;

    // Start is called before the first frame update
    void Start()
    {
        car = FindObjectOfType<Car>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SwipeStart ()
    {
        dragStartPos = Input.mousePosition;
    }

  
    public void SwipeEnd ()
    {

        Vector3 dragEndPos = Input.mousePosition; 
        
        // The value is positive for a leftward drag, and a drag must exceed 10 pixels either way
        // to count. For example, a drag from 300 to 250 gives 50 and moves the car to z + 4.
        float dragValue = dragStartPos.x - dragEndPos.x;
        if (dragValue > 10)
        {
            // Lanes sit at z 4, 0 and -4, so the car does not move past the outer lanes.
            if (car.transform.position.z < 4)
            {
                car.animator.SetTrigger("SwipeLeft");
                car.transform.position = car.transform.position + new Vector3(0f, 0f,4f);
            }
        }else if (dragValue < -10)
        {
            if (car.transform.position.z > -4)
            {
                car.animator.SetTrigger("SwipeRight");
                car.transform.position = car.transform.position - new Vector3(0f, 0f, 4f);
            }
        }
    }
}
