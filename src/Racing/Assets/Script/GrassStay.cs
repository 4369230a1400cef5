/*
 * Keeps thrust at 12000 and a lower threshold while the car is inside, then restores GrassScript's
 * entry values.
 */
using UnityEngine;

public class GrassStayScript : MonoBehaviour 
{
	public Car car;
	public int grassStayPercent = 35;
	
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
	}
	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 12000;
			// With 500 torque: 5 * 35 = 175, so AddForce boosts only below that.
			car.min_accelerate = (car.maxTorque / 100) * grassStayPercent;
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 10000;
			car.min_accelerate = (car.maxTorque / 100) * GetComponentInParent<GrassScript>().grassPercent;
		}
	}
}
