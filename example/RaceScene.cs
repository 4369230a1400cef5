// The start: does what Unity and the race scene would. It makes the slip dust prefabs, registers the
// race scene's builder as level 0 and loads it; then it drives a race for each slider value given,
// pressing Restart between races and Exit after the last.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Water;

public static class RaceScene
{
	//The surfaces lie in a row along +z from SurfacesZ, each SurfaceLength long, with the finish line after them
	public const float SurfacesZ = 4, SurfaceLength = 40;

	//Slip dust prefabs, indexed as the surfaces number them
	public static GameObject[] slipDust;

	//Makes the prefabs before any level loads, and registers the scene as level 0
	public static void Register()
	{
		// The order gives each dust its index; the tests expect grass 0, sand 1, cracked earth 2,
		// asphalt 3 from the surfaces.
		string[] kinds = { "GrassDust", "SandDust", "CrackedEarthDust", "AsphaltDust" };
		slipDust = new GameObject[kinds.Length];
		for (int i = 0; i < kinds.Length; i++)
		{
			// Made before any level loads, they stay out of the scene as prefabs for Instantiate
			// to copy.
			slipDust[i] = new GameObject(kinds[i]);
			slipDust[i].AddComponent<Rigidbody>().useGravity = false;
			slipDust[i].AddComponent<SlipDust>();
		}
		// Registering again replaces the builder; each LoadLevel(0) calls it anew.
		Application.levels[0] = Build;
	}

	//The race scene, made in the order its scripts' Start calls need
	static void Build()
	{
		// Made first, so its Start runs first: frames start behaviours in the order their objects
		// joined the scene.
		Make("GameController", "GameController").AddComponent<GameController>();

		GameObject sounds = Make("AudioController", "AudioController");
		// The music source is added first: GetComponent<AudioSource> gives the first one, and that
		// is the one the tests read as music.
		AudioSource music = sounds.AddComponent<AudioSource>();
		AudioController audioController = sounds.AddComponent<AudioController>();
		audioController.BGM = music;
		audioController.audio = sounds.AddComponent<AudioSource>();
		audioController.engine = Clip("Engine", 1);
		audioController.BackgroundMusic = new[] { Clip("Music 1", 60), Clip("Music 2", 45) };

		GameObject carObject = Make("Car", "Car", new Vector3(0, 0.5f, 0));
		carObject.AddComponent<Rigidbody>().mass = 1000;
		carObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 4);
		Car car = carObject.AddComponent<Car>();
		// Only the rear axle drives; the front wheels get no motor torque.
		Car.AxleInfo front = new Car.AxleInfo(), rear = new Car.AxleInfo { motor = true };
		car.axleInfos = new List<Car.AxleInfo> { front, rear };
		for (int i = 0; i < 4; i++)
		{
			//Front left, front right, rear left, rear right
			Vector3 place = new Vector3(i % 2 == 0 ? -1 : 1, -0.1f, i < 2 ? 1.5f : -1.5f);
			WheelCollider wheel = Make("Wheel " + i, "Untagged", place, carObject).AddComponent<WheelCollider>();
			wheel.radius = 0.4f;
			WheelScript wheelScript = wheel.gameObject.AddComponent<WheelScript>();
			wheelScript.slipDust = slipDust;
			// Under and behind its wheel: wheel 2 at (-1, -0.1, -1.5) on a car at (0, 0.5, 0)
			// spawns dust at (-1, 0.1, -1.9).
			wheelScript.slipDustSpawnPoint = Make("Dust spawn " + i, "Untagged", new Vector3(0, -0.3f, -0.4f), wheel.gameObject);
			// Index i keeps the order named above in both arrays; the tests read index 2 as the
			// rear left wheel.
			car.wheelColliders[i] = wheel;
			car.wheels[i] = Make("Tire " + i, "Untagged", place, carObject).transform;
			Car.AxleInfo axle = i < 2 ? front : rear;
			if (i % 2 == 0)
			{
				axle.leftWheel = wheel;
			}
			else
			{
				axle.rightWheel = wheel;
			}
		}
		//The engine sound plays on awake
		car.engineSound = carObject.AddComponent<AudioSource>();
		car.engineSound.clip = Clip("Engine loop", 2);
		car.engineSound.Play();
		carObject.AddComponent<AddForce>();
		//A car tilted too far turns back upright
		car.from = car.to = Make("Upright", "Untagged").transform;

		GameObject accelerationBar = Make("Acceleration", "Untagged");
		car.slider = accelerationBar.AddComponent<Slider>();
		SliderBarAcceleration sliderBar = accelerationBar.AddComponent<SliderBarAcceleration>();
		sliderBar.slider = car.slider;

		// 4 + 4 * 40 = 164, just past the last surface.
		float finishZ = SurfacesZ + 4 * SurfaceLength;
		// Centred at z 82 and 224 long, the ground runs from -30 to 194, under the start box and
		// 30 past the finish.
		Box(Make("Ground", "Untagged", new Vector3(0, -0.5f, finishZ / 2)), new Vector3(20, 1, finishZ + 60), false);
		// Spans z -4 to 4, ending where the first surface begins.
		Box(Make("Start box", "Untagged", new Vector3(0, 1, 0)), new Vector3(10, 2, 8), true).AddComponent<StartBox>();
		Surface<AsphaltScript, AsphaltStayScript>("Asphalt", 0);
		Surface<GrassScript, GrassStayScript>("Grass", 1);
		Surface<SandScript, SandStayScript>("Sand", 2);
		Surface<CrackedEarthScript, CrackedEarthStayScript>("Cracked earth", 3);

		GameObject finishLine = Box(Make("Finish line", "Finish", new Vector3(0, 1, finishZ)), new Vector3(10, 2, 1), true);
		finishLine.AddComponent<FinishDistance>().sliderBar = sliderBar;
		GameObject progressBar = Make("Progress bar", "Untagged");
		progressBar.AddComponent<FinishSlider>().slider = progressBar.AddComponent<Slider>();

		UIController ui = Make("UIController", "UIController").AddComponent<UIController>();
		ui.uiTime = Make("Timer", "Untagged");
		ui.previousBestTime = Make("Best", "Untagged");
		ui.yourTimeText = Make("Your Time", "Untagged");
		ui.timeDifferenceText = Make("Time Difference", "Untagged");
		ui.fastestTimeText = Make("Best Time", "Untagged");
		foreach (GameObject text in new[] { ui.uiTime, ui.previousBestTime, ui.yourTimeText, ui.timeDifferenceText, ui.fastestTimeText })
		{
			text.AddComponent<Text>();
		}
		ui.gameOverCanvas = Make("Game over", "Untagged").AddComponent<Canvas>();
		ui.restartButton = Make("Restart", "Untagged").AddComponent<Button>();
		ui.exitButton = Make("Exit", "Untagged").AddComponent<Button>();

		Make("Main Camera", "MainCamera").AddComponent<CameraFollow>();

		GameObject water = Make("Water", "Untagged", new Vector3(-20, -1, finishZ / 2));
		Material waterMaterial = new Material();
		waterMaterial.SetVector("WaveSpeed", new Vector4(19, 9, -16, -7));
		waterMaterial.SetFloat("_WaveScale", 0.118f);
		water.AddComponent<Renderer>().sharedMaterial = waterMaterial;
		water.AddComponent<WaterBasic>();
	}

	//A surface as a trigger box across the road, with its smaller Stay patch in its middle
	static void Surface<TSurface, TStay>(string name, int index) where TSurface : MonoBehaviour, new() where TStay : MonoBehaviour, new()
	{
		// Index 1 centres at 4 + 1.5 * 40 = 64, so grass spans z 44 to 84.
		Vector3 centre = new Vector3(0, 1, SurfacesZ + (index + 0.5f) * SurfaceLength);
		GameObject surface = Box(Make(name, "Untagged", centre), new Vector3(10, 2, SurfaceLength), true);
		surface.AddComponent<TSurface>();
		// At its parent's centre and half as long, the stay patch covers the middle 20: for grass,
		// z 54 to 74.
		Box(Make(name + " stay", "Untagged", new Vector3(), surface), new Vector3(10, 2, SurfaceLength / 2), true).AddComponent<TStay>();
	}

	static GameObject Make(string name, string tag, Vector3 position = new Vector3(), GameObject parent = null)
	{
		GameObject made = new GameObject(name) { tag = tag };
		made.transform.parent = parent ? parent.transform : null;
		made.transform.localPosition = position;
		return made;
	}

	static GameObject Box(GameObject made, Vector3 size, bool trigger)
	{
		BoxCollider box = made.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return made;
	}

	static AudioClip Clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}

	//Runs frames until the race is over, or 120 s have passed; true when the car finished
	public static bool Race(float sliderValue)
	{
		// One frame first, so a freshly loaded scene has run its Start calls before it is read.
		Engine.Frame();
		// Looked up each race, as Restart leaves the old car destroyed.
		Slider acceleration = GameObject.Find("Acceleration").GetComponent<Slider>();
		acceleration.value = sliderValue;
		GameController gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		UIController ui = GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>();
		Car car = GameObject.FindGameObjectWithTag("Car").GetComponent<Car>();
		System.Console.WriteLine("Race at slider " + acceleration.value + ", " + ui.previousBestTime.GetComponent<Text>().text);
		for (int frame = 1; !gameController.gameOver && Time.timeSinceLevelLoad < 120; frame++)
		{
			Engine.Frame();
			if (frame % 50 == 0)
			{
				System.Console.WriteLine(ui.uiTime.GetComponent<Text>().text + "  z " + car.myZPosition.ToString("0.0")
					+ "  progress " + GameObject.Find("Progress bar").GetComponent<Slider>().value.ToString("0")
					+ "  thrust " + car.thrust + "  min_accelerate " + car.min_accelerate
					+ "  dust " + Object.FindObjectsOfType<SlipDust>().Length);
			}
		}
		if (!gameController.gameOver)
		{
			System.Console.WriteLine("The car did not finish in 120 s");
			return false;
		}
		foreach (GameObject text in new[] { ui.yourTimeText, ui.timeDifferenceText, ui.fastestTimeText })
		{
			System.Console.WriteLine(text.GetComponent<Text>().text);
		}
		return true;
	}

	//Arguments: a slider value for each race
	static void Main(string[] args)
	{
		Register();
		Application.LoadLevel(0);
		for (int i = 0; i < args.Length; i++)
		{
			if (i > 0)
			{
				//Press Restart
				GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>().Restart();
			}
			// InvariantCulture reads "0.5" the same in every locale.
			Race(float.Parse(args[i], CultureInfo.InvariantCulture));
		}
		//Press Exit
		GameObject.FindGameObjectWithTag("UIController").GetComponent<UIController>().ExitApplication();
		if (Application.hasQuit)
		{
			System.Console.WriteLine("Exit: the game quits");
		}
	}
}
