// Stand-in for the Realistic Car Controller asset: a car's controller with its speed, and the
// steering settings. It drives nothing.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
	public float speed;
}

public class RCC_Settings
{
	public static RCC_Settings Instance = new RCC_Settings();
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
