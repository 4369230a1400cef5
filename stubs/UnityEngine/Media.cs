// Stand-in for the Unity engine's sound, materials and canvases: no sound device and no rendering.
// Written from the game's calls, not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	//A blank placeholder: a name and a length, no samples
	public class AudioClip : Object
	{
		public float length;
	}

	//Prints a line naming each clip it plays, and is playing for the clip's length
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public float pitch = 1;
		float playingUntil;

		public bool isPlaying
		{
			get { return Time.time < playingUntil; }
		}

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			System.Console.WriteLine("sound: " + gameObject.name + " plays " + clip.name);
			playingUntil = System.Math.Max(playingUntil, Time.time + clip.length);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
	}

	//Named shader values; a float is kept as a vector's x
	public class Material : Object
	{
		readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();

		public Vector4 GetVector(string name)
		{
			values.TryGetValue(name, out Vector4 value);
			return value;
		}

		public void SetVector(string name, Vector4 value)
		{
			values[name] = value;
		}

		public float GetFloat(string name)
		{
			return GetVector(name).x;
		}

		public void SetFloat(string name, float value)
		{
			SetVector(name, new Vector4(value, 0, 0, 0));
		}
	}

	public class Canvas : Behaviour
	{
	}
}
