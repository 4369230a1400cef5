/*
 * Drives the player's car. Each frame it reads the slider into accelerate, poses the tire meshes,
 * pins the car to x = 0, checks ground contact and sets the engine sound. Each physics step
 * applies motor torque and undoes tipping and backward motion. Surface trigger scripts write
 * thrust and min_accelerate, which AddForce and WheelScript read.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Car : MonoBehaviour
{		
	public AudioController audioController;
	[System.Serializable]
	public class AxleInfo 
	{
		public WheelCollider leftWheel;
		public WheelCollider rightWheel;
		public bool motor;
	}

	public List<AxleInfo> axleInfos;
	
	//Accelerate Variable
	public float accelerate;
	
	//Thrust of boost
	public float thrust;
	
	//Minimum accelerate
	public float min_accelerate;
	
	//Extremum slip of wheels
	public float extremum_minSlip;
	public float extremum_maxSlip;
	
	//Get accelerate value
	public Slider slider;
	
	public Transform mytransform;
	public float myZPosition;
	
	//Car rigidbody
	public Rigidbody rb;
	
	//Car's centre of mass
	public Vector3 carCentreOfMass;
	
	//Transforms for anti-flip
	public Transform from, to;
	public GameObject ground;
	
	//Whether the car is touching the ground
	public bool touching;
	
	public AudioSource engineSound;
	
	public float oldZPosition;
	void Start()
	{
		mytransform = transform;
		
		rb = GetComponent<Rigidbody>();
		rb.centerOfMass = carCentreOfMass;
		// WheelScript blends forward extremum slip between these two using its 0-to-1 power value.
		extremum_minSlip = 0.4f;
		extremum_maxSlip = 10;
		audioController = GameObject.FindGameObjectWithTag("AudioController").GetComponent<AudioController>();
		engineSound.loop = true;
	}
	
	void Update()
	{
		// SliderBarAcceleration sets the slider range to 0..maxTorque, so accelerate is used
		// directly as motor torque.
		accelerate = slider.value;
		
		RotateTires();
		
		StayStraight();
		
		RayCastCheck();
		
		EnginePitchSound();
	}
	
	void FixedUpdate()
	{
		Accelerate();
		AntiFlip();
		AntiBackwards();
		myZPosition = transform.position.z;
	}
	
	
	void RotateTires()
	{
		//Rotating tires and positioning them
		for(int i = 0; i < 4; i++)
  		{
    		Quaternion rotation;
    		Vector3 position;
    		wheelColliders[i].GetWorldPose(out position, out rotation);
    		wheels[i].position = position;
    		// rpm * 6 converts revolutions per minute to degrees per second; wheels[i] must match
    		// wheelColliders[i].
    		wheels[i].Rotate(0,0,wheelColliders[i].rpm*6*Time.deltaTime);
  		}
	}
	
	public void Accelerate()
	{
		//Motor wheels, acceleration from player
		foreach (AxleInfo axleInfo in axleInfos)
		{
			if(axleInfo.motor)
			{
				axleInfo.leftWheel.motorTorque = accelerate;
				axleInfo.rightWheel.motorTorque = accelerate;
			}
		}
	}
	
	//Max Torque
	public float maxTorque = 500.0f;
	
	//Wheel Colliders
	public WheelCollider[] wheelColliders = new WheelCollider[4];
	
	//Tires
	public Transform[] wheels = new Transform[4];

	public void StayStraight()
	{
		// Sets the x axis to 0 so the car stays on the road easily
		myZPosition = transform.position.z;
		if (mytransform.position.x !=0)
		{
			// Snaps sideways drift back to x = 0, keeping the car on one lane.
			transform.position = new Vector3(0, transform.position.y, transform.position.z);
		}
		if (mytransform.rotation.y !=0)
		{
			transform.rotation = new Quaternion(mytransform.rotation.x, 0, mytransform.rotation. z, mytransform.rotation.w);
		}
		if (mytransform.position.z <= myZPosition)
		{
			transform.position = new Vector3(0, transform.position.y, myZPosition);
		}
	}
	
	//Slerp speed
	float slerpSpeed = 0.01f;
	
	//Maximum rotation of car
	public void AntiFlip()
	{
		//Slerp car
		if (Mathf.DeltaAngle(0, mytransform.eulerAngles.x) >= 30)
		{
			// DeltaAngle maps 330 degrees to -30, so only a pitch of 30 degrees or more in the
			// positive direction triggers this.
			transform.rotation = Quaternion.Slerp (from.rotation, to.rotation, (Time.time * slerpSpeed));
		}
	}
	
	float JumpDistance = 0.7f;
	
	//Ray cast check
	public void RayCastCheck()
	{	
		Ray ray = new Ray(transform.position, Vector3.down);
		RaycastHit hit;	
		Debug.DrawRay(transform.position, Vector3.down * JumpDistance, Color.red);
	    // A hit within 0.7 units below the origin sets touching, which AddForce requires before
	    // boosting.
	    if (Physics.Raycast (ray, out hit, JumpDistance))
		{
	    	if (hit.collider != null)
	    	{
	        	touching = true;
	    	}
		}
		else 
		{
	  		touching = false; 
		}
	}
	
	//Play engine sound
	public void EnginePitchSound()
	{
		// At accelerate 250 of 500: volume 0.3 + 0.25 = 0.55, pitch 1 + 1 = 2.
		engineSound.volume = 0.3f + ((accelerate / maxTorque) / 2);
		engineSound.pitch = 1 + (accelerate / (maxTorque/2));
		if (accelerate > 0)
		{
			// AudioController plays the engine clip only when its 4-second cooldown has run out,
			// so per-frame calls play it at most once per cooldown.
			audioController.DrivingForward();
		}
	}

	//Prevent going backwards
	public float coolDown = 0.2f;
	public void AntiBackwards()
	{
		coolDown -= Time.deltaTime;
		if (coolDown <= 0)
		{
			// Takes a reference z after the first 0.2 s, then every 2 s.
			oldZPosition = myZPosition;
			coolDown = 2;
		}
		
		// Ending up more than 0.001 behind that reference zeroes the velocity.
		if (myZPosition < oldZPosition -0.001f)
		{
			transform.position = new Vector3 (0, transform.position.y, transform.position.z);
			rb.velocity = new Vector3 (0,0,0);
		}
	}
}
