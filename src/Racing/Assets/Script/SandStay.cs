/*
 * While the car stays inside, thrust is 10000 and the threshold is lower; on exit, the SandScript
 * percentage comes back with thrust 9000.
 */
using UnityEngine;

public class SandStayScript : MonoBehaviour 
{
	public Car car;
	public int sandStayPercent = 45;
	
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
	}
	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 10000;
			// With 500 torque: 5 * 45 = 225.
			car.min_accelerate = (car.maxTorque / 100) * sandStayPercent;
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			car.thrust = 9000;
			car.min_accelerate = (car.maxTorque / 100) * GetComponentInParent<SandScript>().sandPercent;
		}
	}
}
