/*
 * On entry, selects dust prefab 0 and the strongest entry thrust, and lowers the torque threshold
 * for boost and slip.
 */
using UnityEngine;

public class GrassScript : MonoBehaviour 
{
	public Car car;
	private GameController gameController;
	public int grassPercent = 45;
	void Start()
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	public void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{	
			gameController.slipDustNumber = 0;
			car.thrust = 10000;
			// With 500 torque: 5 * 45 = 225.
			car.min_accelerate = (car.maxTorque / 100) * grassPercent;
		}
	}
}
