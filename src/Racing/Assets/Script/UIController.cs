using UnityEngine;
using UnityEngine.UI;

public class UIController : MonoBehaviour 
{
	public GameController gameController;
	public FinishDistance finishLine;
	public GameObject distanceToFinishUI;
	
	//Timer UI
	public GameObject uiTime;
	
	//GamoveOver Time UI
	public GameObject fastestTimeText;
	public GameObject yourTimeText;
	public GameObject timeDifferenceText;
	public GameObject currentTime;
	
	//Previous best time UI
	public GameObject previousBestTime;
	
	//GUI Canvas
	public Canvas gameOverCanvas;
	
	//Restart and Exit buttons
	public Button restartButton;
	public Button exitButton;
	
	void Start ()
	{
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		finishLine = GameObject.FindGameObjectWithTag("Finish").GetComponent<FinishDistance>();
		
		// Reads preBestTime set in GameController.Start; if this runs first it shows 0.00.
		previousBestTime.GetComponent<Text>().text = "Best: " + (gameController.preBestTime).ToString("0.00") + "s";
		//Make game over canvas inactive at the beginning
		gameOverCanvas.enabled = false;
	}
	
	
	void Update () 
	{
		// After the finish the display freezes on ThisTime instead of the running counter.
		if (!gameController.gameOver) // as long as game is not over...
		{
			// Update the timer
			uiTime.GetComponent<Text>().text = gameController.timeCounter.ToString("0.00") + "s";
		}
		else
		{
			// If the the game is over stop updating the timer and instead
			// display the amount of time it took the player to finish the race
			uiTime.GetComponent<Text>().text = gameController.ThisTime.ToString("0.00") + "s";
			
		}
	}
	//Restart the game	
	public void Restart()
	{
		// Reloading scene 0 reruns GameController.Start, which resets timeScale, the timer and
		// gameOver.
		Application.LoadLevel(0);
	}
	//Exit the game
	public void ExitApplication()
	{
		Application.Quit();
	}
}
