// Stand-in for the Unity engine's player loop, levels, time, preferences and small helpers.
// Written from the game's calls, not Unity's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	//The running scene and its frames
	public static class Engine
	{
		//Objects of the loaded level, in the order they were made
		public static readonly List<GameObject> scene = new List<GameObject>();
		internal static bool loaded;
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> coroutines
			= new List<(MonoBehaviour, IEnumerator, float)>();

		//One frame of 0.02 s: Start where not yet started, FixedUpdate, the physics step, Update, coroutines due
		public static void Frame()
		{
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.Call("Start", null);
				}
			}
			// Exactly once per frame here; Unity runs FixedUpdate as often as fixed steps fall
			// due, which can be zero or several times.
			Send("FixedUpdate");
			Physics.Step();
			Send("Update");
			foreach (var coroutine in coroutines.ToArray())
			{
				if (coroutine.owner.gameObject && Time.time >= coroutine.wake)
				{
					coroutines.Remove(coroutine);
					Resume(coroutine.owner, coroutine.routine);
				}
			}
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
		}

		static void Send(string methodName)
		{
			foreach (MonoBehaviour behaviour in All<MonoBehaviour>())
			{
				if (behaviour.started && behaviour.gameObject)
				{
					behaviour.Call(methodName, null);
				}
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				coroutines.Add((owner, routine, Time.time + (wait == null ? 0 : wait.seconds)));
			}
		}

		internal static List<T> All<T>() where T : Component
		{
			List<T> all = new List<T>();
			foreach (GameObject obj in scene)
			{
				foreach (Component component in obj.components)
				{
					if (component is T found)
					{
						all.Add(found);
					}
				}
			}
			return all;
		}
	}

	public static class Application
	{
		//Scene builders by level index, as the build settings list the scenes
		public static readonly Dictionary<int, System.Action> levels = new Dictionary<int, System.Action>();
		public static bool hasQuit;

		//Clears the scene and builds the level anew
		public static void LoadLevel(int index)
		{
			foreach (GameObject obj in Engine.scene)
			{
				obj.destroyed = true;
			}
			Engine.scene.Clear();
			Engine.coroutines.Clear();
			Physics.overlapping.Clear();
			Engine.loaded = true;
			Time.timeSinceLevelLoad = 0;
			levels[index]();
		}

		public static void Quit()
		{
			hasQuit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }

		public static float deltaTime
		{
			// Fixed at 0.02 whatever timeScale is, unlike Unity, where it is the scaled time of
			// the last frame.
			get { return 0.02f; }
		}
	}

	public class WaitForSeconds
	{
		public readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	//Kept in memory for the run
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> prefs = new Dictionary<string, float>();

		public static float GetFloat(string key)
		{
			prefs.TryGetValue(key, out float value);
			return value;
		}

		public static void SetFloat(string key, float value)
		{
			prefs[key] = value;
		}

		public static bool HasKey(string key)
		{
			return prefs.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			prefs.Clear();
		}
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		//From min up to, not including, max
		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public static class Mathf
	{
		//Wraps t into 0..length
		public static float Repeat(float t, float length)
		{
			return t - (float)System.Math.Floor(t / length) * length;
		}

		//The shortest turn from current to target, in -180..180 degrees
		public static float DeltaAngle(float current, float target)
		{
			float delta = Repeat(target - current, 360);
			return delta > 180 ? delta - 360 : delta;
		}
	}

	//Draws nothing: there is no editor view
	public static class Debug
	{
		public static void DrawRay(Vector3 start, Vector3 dir, Color color)
		{
		}
	}

	public sealed class ExecuteInEditMode : System.Attribute
	{
	}
}
