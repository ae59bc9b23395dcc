// Stand-in for the RCC car-camera asset, which can't be had here: it only holds the car to follow.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
}
