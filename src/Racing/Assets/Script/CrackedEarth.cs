/*
 * On entry, sets dust prefab 2, the boost thrust and the torque threshold used by AddForce and
 * WheelScript.
 */
using UnityEngine;

public class CrackedEarthScript : MonoBehaviour 
{
	public Car car;
	private GameController gameController;

	public int crackedEarthPercent = 75;
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			gameController.slipDustNumber = 2;
			car.thrust = 7000;
			// A maxTorque of 500 gives 5 * 75 = 375; above that, WheelScript's slip grows.
			car.min_accelerate = (car.maxTorque / 100) * crackedEarthPercent;
		}
	}
}
