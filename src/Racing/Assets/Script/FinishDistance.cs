using UnityEngine;
using UnityEngine.UI;

public class FinishDistance : MonoBehaviour 
{

	public SliderBarAcceleration sliderBar;
	private GameController gameController;
	private UIController uiController;
	
	//Car object
	public GameObject car;
	private Car carScript;
	
	//Distance between car and finish
	public float curDistance;
	
	//Distance for sliderbar
	public int WholeDistance;
	public float storeFloatTime;
	void Start()
	{
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		uiController = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
		car = GameObject.FindGameObjectWithTag("Car");
		carScript = car.GetComponent<Car>();
		
		// Car must be found first; FindCar reads its position.
		FindCar(transform.position);
		
		// curDistance is squared (sqrMagnitude), so 30 units away gives 900; ToInt32 rounds to the
		// nearest integer.
		WholeDistance = System.Convert.ToInt32(curDistance);	
	}
	
	void Update () 
	{
		FindCar(transform.position);
	}
	
	//Finding how far away the car is from the finish line
	public void FindCar (Vector3 myPosition)
	{
		Vector3 difference = car.transform.position - myPosition;
		curDistance = difference.sqrMagnitude;
	}
	
	
	void OnTriggerEnter(Collider collider)
	{
		//If car has reached the finish line:
		if (collider.gameObject.tag == "Car")
		{
			
			//Dampen the car with raised wheel dampig rate
			for (int j = 0; j < 4; j++)
			{
				// Assumes Car has four wheel colliders.
				carScript.wheelColliders[j].wheelDampingRate = 100;
			}
			
			//Stop the slider
			sliderBar.slider.interactable = false;
			
			//Stop the car
			carScript.accelerate = 0;
			// Zeroing the slider too keeps Car.Update from reading the old value back into
			// accelerate.
			sliderBar.slider.value = 0;
			
			// Set Pitch to 1 and engineSound to 0.5
			car.GetComponent<Car>().engineSound.pitch = 1;
			car.GetComponent<Car>().engineSound.volume = 0.5f;
		
			// Set gameOver variable to true in Game Controller
			gameController.gameOver = true;
			
			// Store the timer
			storeFloatTime = gameController.timeCounter;
			gameController.ThisTime = storeFloatTime;
			
			//Set this time as fast if there has been no saving for fast time
			if(!PlayerPrefs.HasKey("FastTime"))
			{
				PlayerPrefs.SetFloat("FastTime",storeFloatTime);
			}
			
			//If The player has reached a new fastest time, update
			if (storeFloatTime < gameController.FastestTime)
			{
				//store the time
				PlayerPrefs.SetFloat("FastTime",storeFloatTime);
			}
			
			// Set the text for "Your Time: (Time)
			uiController.yourTimeText.GetComponent<Text>().text = "Your Time: " + gameController.ThisTime.ToString("0.00") + "s";
			
			// Set the text for "Time Difference:(difference)
			if (gameController.ThisTime < gameController.FastestTime)
			{
				// preBestTime still holds the old best, because PlayerPrefs now hold the new time.
				uiController.timeDifferenceText.GetComponent<Text>().text = "Time Difference: -"
					+ (gameController.preBestTime - gameController.ThisTime).ToString("0.00") + "s";
				//Setting the previous fastest time
				uiController.fastestTimeText.GetComponent<Text>().text = "Best Time: " 
					+ gameController.preBestTime.ToString("0.00") + "s";
			}
			else if (gameController.ThisTime > gameController.FastestTime)
			{
				// An exact tie matches neither branch, so both texts keep what they had.
				uiController.timeDifferenceText.GetComponent<Text>().text = "Time Difference: +"
					+ (gameController.ThisTime - PlayerPrefs.GetFloat("FastTime")).ToString("0.00") + "s";
				//Setting the previous fastest time
				uiController.fastestTimeText.GetComponent<Text>().text = "Best Time: " 
					+ PlayerPrefs.GetFloat("FastTime").ToString("0.00") + "s";
			}
			// Activate Game Over GUI
			uiController.gameOverCanvas.enabled = true;
		}
	}
}
