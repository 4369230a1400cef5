// Stand-in for the Unity engine's UI controls: values only, nothing drawn.
// Written from the game's calls, not Unity's code.
namespace UnityEngine.UI
{
	//Its value stays within minValue..maxValue
	public class Slider : Behaviour
	{
		public bool interactable = true;
		float min, max = 1, current;

		public float minValue
		{
			get { return min; }
			set { min = value; this.value = current; }
		}

		public float maxValue
		{
			get { return max; }
			set { max = value; this.value = current; }
		}

		public float value
		{
			get { return current; }
			set { current = System.Math.Min(System.Math.Max(value, min), max); }
		}
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Button : Behaviour
	{
	}
}
