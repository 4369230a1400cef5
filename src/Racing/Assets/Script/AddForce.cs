using UnityEngine;

public class AddForce : MonoBehaviour 
{
	public Car car;
	public Rigidbody rb;

	void Start () 
	{
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		rb = this.GetComponent<Rigidbody>();
	}
	
	void FixedUpdate()
    {
		//If the car's velocity < 7.5, add a forward force to give car a boost
		if (rb.velocity.magnitude <= 7.5 && car.accelerate != 0)
		{
			// Slider fraction, e.g. 250/500 = 0.5 halves the thrust; the boost needs a grounded
			// car below min_accelerate.
			float speed = car.accelerate / car.maxTorque;
			
			if(car.accelerate < car.min_accelerate && car.touching == true)
			{
				rb.AddForce(0,car.thrust * speed,car.thrust * speed);
			}
		}
    }
}
