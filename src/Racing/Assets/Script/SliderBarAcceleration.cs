using UnityEngine;
using UnityEngine.UI;

public class SliderBarAcceleration : MonoBehaviour 
{
	public Slider slider;
	
	//Car object
	public Car car;
	
	void Start()
	{
		//Fina car script
		car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		//Set slider min value to 0
		slider.minValue = 0;
		//Set slider max value to car's max torque
		slider.maxValue = car.maxTorque;
	}
	
	void Update()
	{
		//Call on car's accelerate function
		car.Accelerate();
	}
}
