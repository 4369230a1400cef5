using UnityEngine;

public class WheelScript : MonoBehaviour 
{
	//Car
	public Car car;
	
	//Wheel collider
	public WheelCollider wheel;
	
	//Game Controller
	public GameController gameController;
	
	//Random roll value
	private int xRotation;
	private int yRotation;
	private int zRotation;
	
	//Want to rotate the slip dust but have it pointing to a specific direction
	private Quaternion newRotation;

	//Array of slip dust
	public GameObject[] slipDust;
	
	//Slip dust spawn point
	public GameObject slipDustSpawnPoint;

	void Start () 
	{
		//Obtain game controller, car and wheelcollider
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		wheel = GetComponent<WheelCollider>();
		// Every wheel sets 500-1 = 499, so slip needs a near-full slider until a surface trigger
		// lowers it.
		car.min_accelerate = car.maxTorque-1;
	}


	void FixedUpdate () 
	{
		//power is 0
		float power = 0;

		//Once the car's acceleration reach the minimum accelelation
		if (car.accelerate >= car.min_accelerate)
		{
			// Power runs 0..1 above the threshold, e.g. min 375, slider 437.5: 62.5/125 = 0.5.
			power = (car.accelerate - car.min_accelerate)/ (car.maxTorque - car.min_accelerate);
		}
		
		WheelFrictionCurve wheelSlip = wheel.forwardFriction;
		
		//Change the relation between extremum slip and the acceleration of the car
		wheelSlip.extremumSlip 
			= (car.extremum_minSlip) + (car.extremum_maxSlip - car.extremum_minSlip) * power;
		wheel.forwardFriction = wheelSlip;
		
		WheelHit slip;
		
		//Get wheel condition if wheel is touching the ground
		if (wheel.GetGroundHit(out slip) && slip.forwardSlip >= 0.8f)
		{
			//Change the random rotation of the slip dust
			RandomRoll();
			
			//Instatiate a slip dust with a random rotation
			Instantiate(slipDust[gameController.slipDustNumber],slipDustSpawnPoint.transform.position,newRotation);
		}
	}
	
	void RandomRoll()
	{
		//Generate random x, y and z roation for the slip dust between 0 and 360
		xRotation = Random.Range(0,360);
		yRotation = Random.Range(0,360);
		zRotation = Random.Range(0,360);
		newRotation.x = xRotation;
		newRotation.y = yRotation;
		newRotation.z = zRotation;
	}
}
