using UnityEngine;

public class GameController : MonoBehaviour 
{
	public float timeCounter;
	
	//Gui Time Variables
	public float FastestTime;
	public float ThisTime;
	
	//If user has finished the race, it is game over
	public bool gameOver;

	//Used to get the prevous best time and set it to a string so the text can be changed.
	public float preBestTime;

	//Spawn a random slip dust everytime when powerslide
	public int slipDustNumber;
	
	
	public bool Started;
	
	
	public float timer;
	public float timerStore;
	
	void Start () 
	{
		gameOver = false;
		//Unpause the game
		Time.timeScale = 1;
		
		//Sets the current fastest time and updates the previous fastest time
		PlayerPrefs.GetFloat("FastTime");
		// GetFloat returns 0 when no FastTime is saved, so both best times start at 0.
		FastestTime = PlayerPrefs.GetFloat("FastTime");
		preBestTime = FastestTime;
		
		//Timer start from 0
		timer = 0;
		
		//Started boolean starts as false but gets activated at the beginning of the race
		Started = false; 
	}
	
	void Update()
	{	
		//Use delta time to count up time
		timer += Time.deltaTime;
		//Once started, time will count by second
		if (Started == true)
		{
			// timerStore is the timer when the car left the start box, e.g. left at 2.5, now 12.5
			// gives 10.02.
			timeCounter = Time.timeSinceLevelLoad - timerStore + 0.02f; 
		}
	}
}
