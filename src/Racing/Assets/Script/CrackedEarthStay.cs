/*
 * Inside the zone, thrust rises and the threshold drops; on exit, both return to the parent
 * CrackedEarthScript's entry values.
 */
using UnityEngine;

public class CrackedEarthStayScript : MonoBehaviour 
{
	public Car car;
	public int crackedEarthStayPercent = 60;
	
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
	}
	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 8000;
			// With 500 torque: 5 * 60 = 300.
			car.min_accelerate = (car.maxTorque / 100) * crackedEarthStayPercent;
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 7000;
			// Requires a CrackedEarthScript on this object or a parent.
			car.min_accelerate = (car.maxTorque / 100) * GetComponentInParent<CrackedEarthScript>().crackedEarthPercent;
		}
	}
}
