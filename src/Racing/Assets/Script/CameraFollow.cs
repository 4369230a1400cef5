/*
 * Each frame keeps the camera at x 6, one unit above the car and level with its z.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour 
{
	
	public Transform myTransform;
	public GameObject Car;
	
	void Start()
	{
		myTransform = transform;
		Car = GameObject.FindGameObjectWithTag("Car");
	}

	void Update()
	{
		myTransform.position = new Vector3(6, Car.transform.position.y + 1 , Car.transform.position.z);
	}
}
