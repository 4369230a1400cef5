/*
 * When the car enters, picks dust prefab 3 for WheelScript and sets the boost thrust and the
 * torque threshold that AddForce reads.
 */
using UnityEngine;

public class AsphaltScript : MonoBehaviour 
{
	public Car car;
	
	private GameController gameController;

	public int asphaltPercent = 95;
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{

			gameController.slipDustNumber = 3;
			car.thrust = 5000;
			// With maxTorque 500: 5 * 95 = 475.
			car.min_accelerate = (car.maxTorque / 100) * asphaltPercent;
		}
	}
}
