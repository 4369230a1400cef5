using UnityEngine;

public class StartBox : MonoBehaviour 
{
	private GameController gameController;
	void Start()
	{
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
	}
	//Check if car is touching start box
	void OnTriggerStay(Collider collider)
	{
		if (collider.gameObject.tag == "Car")
		{
			//Don't start if it is
			gameController.Started = false;
		}
	}
	//Check if car has left
	void OnTriggerExit(Collider collider)
	{	
		if (collider.gameObject.tag == "Car")
		{
			//Start the timer
			gameController.timerStore = gameController.timer;
			gameController.Started= true;		
		}
	}
}
