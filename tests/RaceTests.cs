/*
 * Runs the race scene frame by frame under xUnit and checks what its scripts do: driving, surfaces
 * and dust, boost, timing, best times, restart and exit, camera, music and water. Each test gets a
 * freshly loaded level with empty preferences. It drives the scene by setting the acceleration
 * slider, calling Engine.Frame directly, or sending a single message to one object. It then reads
 * the state of the scripts and the UI text.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//The scene the start builds, run frame by frame; the engine is static, so these run one at a time
public class RaceTests
{
	static RaceTests()
	{
		// A static constructor runs only once, before any level has loaded, so the dust prefabs
		// stay out of the scene as assets.
		RaceScene.Register();
	}

	public RaceTests()
	{
		// Clearing preferences first makes every test start with no saved best time.
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
		// One frame runs every Start, so scripts have found their references before a test reads
		// them.
		Engine.Frame();
	}

	static T Tagged<T>(string tag) where T : Component
	{
		return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
	}

	static Car car => Tagged<Car>("Car");
	static GameController game => Tagged<GameController>("GameController");
	static UIController ui => Tagged<UIController>("UIController");
	static Slider slider => GameObject.Find("Acceleration").GetComponent<Slider>();

	static string Text(GameObject label)
	{
		return label.GetComponent<Text>().text;
	}

	static void Run(float seconds)
	{
		// Each frame adds 0.02 s, so Run(1) is about 50 frames.
		for (float end = Time.time + seconds; Time.time < end;)
		{
			Engine.Frame();
		}
	}

	//Puts the car at rest at that z for two frames, as if it had driven there: one enters a trigger, one stays in it
	static void MoveCar(float z)
	{
		car.transform.position = new Vector3(0, 0.5f, z);
		// With no velocity left, the car stays inside the same trigger for the second frame.
		car.rb.velocity = new Vector3();
		Engine.Frame();
		Engine.Frame();
	}

	[Fact]
	public void DriveTurnsTheRearWheelsAndTheEngineSound()
	{
		AudioController audio = Tagged<AudioController>("AudioController");
		slider.value = 300;
		Run(1);
		// Only the rear axle was built with motor set, so the front wheels are expected to get no
		// torque.
		Assert.Equal((0f, 0f), (car.axleInfos[0].leftWheel.motorTorque, car.axleInfos[0].rightWheel.motorTorque));
		Assert.Equal((300f, 300f), (car.axleInfos[1].leftWheel.motorTorque, car.axleInfos[1].rightWheel.motorTorque));
		Assert.True(car.transform.position.z > 0.5f);
		Assert.NotEqual(Quaternion.identity, car.wheels[2].rotation);
		Assert.Equal((0.6f, 2.2f), (car.engineSound.volume, car.engineSound.pitch));
		//The engine clip played once, and again after its cooldown
		Assert.InRange(audio.coolDown, 2.9f, 3.1f);
		Run(3.5f);
		Assert.InRange(audio.coolDown, 3.4f, 3.6f);
	}

	[Fact]
	public void CarStaysOnTheRoadFacingAheadAndNeverRollsBack()
	{
		Assert.True(car.touching);
		car.transform.position = new Vector3(2, 3, 0);
		car.transform.rotation = new Quaternion(0, 0.6f, 0, 0.8f);
		Engine.Frame();
		Assert.Equal((0f, 0f), (car.transform.position.x, car.transform.rotation.y));
		Assert.False(car.touching);
		car.transform.rotation = Quaternion.Euler(40, 0, 0);
		Engine.Frame();
		Assert.Equal(Quaternion.identity, car.transform.rotation);
		Run(1);
		car.rb.velocity = new Vector3(0, 0, -5);
		Run(0.1f);
		Assert.Equal(0, car.rb.velocity.z);
		Assert.True(car.transform.position.z > -0.2f);
	}

	[Fact]
	public void EachSurfaceAndItsStayPatchSetDustThrustAndMinimum()
	{
		//Asphalt, grass, sand, cracked earth: dust kind, thrust and percent, then the Stay patch's
		var surfaces = new (int dust, float thrust, int percent, float stayThrust, int stayPercent)[]
			{ (3, 5000, 95, 7000, 80), (0, 10000, 45, 12000, 35), (1, 8000, 60, 10000, 45), (2, 7000, 75, 8000, 60) };
		for (int i = 0; i < surfaces.Length; i++)
		{
			// The Stay patch is half a surface long and centred on it, so it spans start+10 to
			// start+30. The car box, 4 long, at start+5 and start+35 touches only the surface.
			float start = RaceScene.SurfacesZ + i * RaceScene.SurfaceLength;
			MoveCar(start + 5);
			Assert.Equal((surfaces[i].dust, surfaces[i].thrust, 5f * surfaces[i].percent), (game.slipDustNumber, car.thrust, car.min_accelerate));
			MoveCar(start + 20);
			Assert.Equal((surfaces[i].stayThrust, 5f * surfaces[i].stayPercent), (car.thrust, car.min_accelerate));
			MoveCar(start + 35);
			// On leaving the Stay patch, the minimum is expected to return to the surface's own
			// value.
			Assert.Equal(5f * surfaces[i].percent, car.min_accelerate);
		}
	}

	//The velocity that one FixedUpdate of the car's scripts adds
	static Vector3 Boost(float accelerate, bool touching, float speed)
	{
		car.accelerate = accelerate;
		car.touching = touching;
		car.rb.velocity = new Vector3(0, 0, speed);
		// SendMessage runs FixedUpdate on every behaviour of the car without a physics step, so
		// the difference is only what the scripts added.
		car.gameObject.SendMessage("FixedUpdate");
		return car.rb.velocity - new Vector3(0, 0, speed);
	}

	[Fact]
	public void BoostPushesOnlyWhenSlowTouchingAndBelowTheMinimum()
	{
		//On grass: thrust 10000, min_accelerate 225
		MoveCar(RaceScene.SurfacesZ + RaceScene.SurfaceLength + 5);
		Vector3 push = Boost(100, true, 0);
		Assert.Equal((0.04f, 0.04f), (push.y, push.z));
		// Grass has a minimum of 5 x 45 = 225, so 300 is above it and gets no push.
		Assert.Equal(0, Boost(300, true, 0).z);
		Assert.Equal(0, Boost(100, false, 0).z);
		Assert.Equal(0, Boost(100, true, 8).z);
	}

	[Fact]
	public void SlippingWheelsSpawnTheSurfaceDustThatGoesAfterThreeSeconds()
	{
		// Grass starts at z 44, so z 46 is just inside it.
		MoveCar(RaceScene.SurfacesZ + RaceScene.SurfaceLength + 2);
		slider.value = 200;
		Run(0.2f);
		// The ground hit's slip is motorTorque x extremumSlip / 1000, which is 200 x 0.4 / 1000 =
		// 0.08 here, and the curve is expected to stay unchanged.
		Assert.Equal(0.4f, car.wheelColliders[2].forwardFriction.extremumSlip);
		Assert.Empty(Object.FindObjectsOfType<SlipDust>());
		slider.value = 500;
		Run(0.2f);
		Assert.Equal(10, car.wheelColliders[2].forwardFriction.extremumSlip);
		SlipDust[] dust = Object.FindObjectsOfType<SlipDust>();
		// Instantiate adds "(Clone)" to the prefab name, so the test checks only the start of the
		// name.
		Assert.All(dust, d => Assert.StartsWith("GrassDust", d.gameObject.name));
		Assert.True(dust[0].rb.velocity.y > 0 && dust[0].rb.velocity.z < 0);
		slider.value = 0;
		Run(3.1f);
		Assert.Empty(Object.FindObjectsOfType<SlipDust>());
	}

	[Fact]
	public void TimerHoldsInTheStartBoxAndRunsAfterIt()
	{
		Run(1);
		// The slider is still 0 here, so the car has not left the start box.
		Assert.Equal("0.00s", Text(ui.uiTime));
		slider.value = 500;
		Run(3);
		Assert.InRange(game.timeCounter, 0.5f, 2);
		Assert.Equal(game.timeCounter.ToString("0.00") + "s", Text(ui.uiTime));
	}

	[Fact]
	public void FinishStopsTheCarAndSavesTheFirstTimeAsBest()
	{
		// Race returns false if the car has not finished within 120 s of level time.
		Assert.True(RaceScene.Race(500));
		string time = game.ThisTime.ToString("0.00") + "s";
		Assert.Equal(game.ThisTime, PlayerPrefs.GetFloat("FastTime"));
		Assert.Equal(("Your Time: " + time, "Best Time: " + time), (Text(ui.yourTimeText), Text(ui.fastestTimeText)));
		Assert.True(ui.gameOverCanvas.enabled);
		Assert.Equal((false, 0f, 100f, 1f), (slider.interactable, slider.value, car.wheelColliders[0].wheelDampingRate, car.engineSound.pitch));
		Run(3);
		Assert.InRange(car.rb.velocity.z, 0, 0.1f);
		Assert.Equal(time, Text(ui.uiTime));
	}

	//Races again after Restart, and gives the time
	static float Rerace(float sliderValue)
	{
		ui.Restart();
		RaceScene.Race(sliderValue);
		return game.ThisTime;
	}

	[Fact]
	public void FasterRaceSavesTheNewBestAndSlowerKeepsIt()
	{
		float first = Rerace(300), faster = Rerace(500);
		Assert.True(faster < first);
		// The difference shows a minus sign when the new time beats the best and a plus sign when
		// it is slower.
		Assert.Equal("Time Difference: -" + (first - faster).ToString("0.00") + "s", Text(ui.timeDifferenceText));
		Assert.Equal(faster, PlayerPrefs.GetFloat("FastTime"));
		float slower = Rerace(300);
		Assert.Equal("Time Difference: +" + (slower - faster).ToString("0.00") + "s", Text(ui.timeDifferenceText));
		Assert.Equal(("Best Time: " + faster.ToString("0.00") + "s", faster), (Text(ui.fastestTimeText), PlayerPrefs.GetFloat("FastTime")));
	}

	[Fact]
	public void ProgressBarRunsFromTheWholeDistanceDownToTheFinish()
	{
		Slider bar = GameObject.Find("Progress bar").GetComponent<Slider>();
		FinishDistance finish = Tagged<FinishDistance>("Finish");
		Assert.Equal((finish.WholeDistance, finish.WholeDistance), (bar.maxValue, bar.value));
		RaceScene.Race(500);
		// The test expects the bar to end within one percent of the whole distance from zero.
		Assert.InRange(bar.value, 0, finish.WholeDistance / 100);
	}

	[Fact]
	public void RestartKeepsTheBestAndExitQuits()
	{
		RaceScene.Race(500);
		float best = game.ThisTime;
		GameObject oldCar = car.gameObject;
		ui.Restart();
		// This frame runs Start on the rebuilt scene.
		Engine.Frame();
		// The old car's object was destroyed when the level reloaded, and a destroyed object
		// compares false.
		Assert.False(oldCar);
		Assert.False(game.gameOver || ui.gameOverCanvas.enabled);
		Assert.Equal("Best: " + best.ToString("0.00") + "s", Text(ui.previousBestTime));
		ui.ExitApplication();
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void CameraKeepsBesideTheCar()
	{
		slider.value = 500;
		Run(2);
		Vector3 camera = GameObject.Find("Main Camera").transform.position, at = car.transform.position;
		Assert.Equal((6f, at.y + 1, at.z), (camera.x, camera.y, camera.z));
	}

	[Fact]
	public void MusicPlaysWheneverNothingIsPlaying()
	{
		AudioController audio = Tagged<AudioController>("AudioController");
		AudioSource music = audio.GetComponent<AudioSource>();
		Assert.Contains(music.clip, audio.BackgroundMusic);
		// 61 s is longer than both clips, which are 60 s and 45 s, so the first clip has ended
		// whichever one was picked.
		Run(61);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void WaterOffsetIsWaveSpeedTimesTimeWrapped()
	{
		Run(10);
		GameObject water = GameObject.Find("Water");
		// Engine.Frame advances time after Update, so this extra Update sees the same Time.time
		// that the expected value uses.
		water.SendMessage("Update");
		Vector4 offset = water.GetComponent<Renderer>().sharedMaterial.GetVector("_WaveOffset");
		float[] speeds = { 19, 9, -16, -7 }, got = { offset.x, offset.y, offset.z, offset.w };
		for (int i = 0; i < 4; i++)
		{
			float whole = speeds[i] * Time.time / 20 * 0.118f;
			// Only the fractional part is compared, to three decimal places.
			Assert.Equal(whole - (float)System.Math.Floor(whole), got[i], 3);
		}
	}
}
