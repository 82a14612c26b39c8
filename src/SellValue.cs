/*
 * Holds the amount SellCar refunds, in money or diamonds, when its car is sold.
 */
using UnityEngine;


public class SellValue : MonoBehaviour
{
    public int value;
}
