/*
 * While the car stays inside, raises thrust and lowers the boost threshold; leaving restores the
 * parent AsphaltScript's values.
 */
using UnityEngine;

public class AsphaltStayScript : MonoBehaviour 
{
	public Car car;
	public int asphaltStayPercent = 80;
	
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
	}
	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 7000;
			// With 500 torque: 5 * 80 = 400, so AddForce boosts only below 400.
			car.min_accelerate = (car.maxTorque / 100) * asphaltStayPercent;
		}
	}
	
	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 5000;
			// Needs an AsphaltScript on this object or a parent.
			car.min_accelerate = (car.maxTorque / 100) * GetComponentInParent<AsphaltScript>().asphaltPercent;
		}
	}
}
