/*
 * On entry, selects dust prefab 1 and sets the thrust and the torque threshold that AddForce and
 * WheelScript read.
 */
using UnityEngine;

public class SandScript : MonoBehaviour 
{
	public Car car;
	private GameController gameController;

	public int sandPercent = 60;
	void Start()
	{
		
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			gameController.slipDustNumber = 1;
			car.thrust = 8000;
			// With maxTorque 500: 5 * 60 = 300.
			car.min_accelerate = (car.maxTorque / 100) * sandPercent;
		}
	}
}
