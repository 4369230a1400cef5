// Stand-in for the Unity engine: objects, components and behaviours of the running scene.
// Written from the game's calls, not Unity's code; nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		//A destroyed object compares false
		public static implicit operator bool(Object obj)
		{
			return obj != null && !obj.destroyed;
		}

		//Copies a game object and its components' fields into the scene
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			// Copies only this object's components, shallowly; Unity's Instantiate clones the
			// children as well.
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Takes effect at once here; Unity destroys at the end of the frame.
			obj.destroyed = true;
			Engine.scene.Remove(obj as GameObject);
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.All<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();

		//Joins the scene once a level has loaded; made before that, it stays out as a prefab asset
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (Engine.loaded)
			{
				Engine.scene.Add(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T found)
				{
					return found;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(obj => obj.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.Find(obj => obj.tag == tag);
		}

		//Calls the method of that name, private ones too, on every behaviour of the object
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour behaviour)
				{
					behaviour.Call(methodName, value);
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		//Looks at this object, then its parents
		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform t = transform; t; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	//Position and rotation; a child keeps its place beside its parent
	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			// Parent rotation is ignored here, unlike Unity.
			get { return parent ? parent.position + localPosition : localPosition; }
			set { localPosition = parent ? value - parent.position : value; }
		}

		//Degrees in 0..360 about x, y and z, in the order that Quaternion.Euler turns
		public Vector3 eulerAngles
		{
			get
			{
				Quaternion q = rotation;
				double x = System.Math.Asin(System.Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
				double y = System.Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
				double z = System.Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
				return new Vector3(Degrees(x), Degrees(y), Degrees(z));
			}
		}

		static float Degrees(double radians)
		{
			return Mathf.Repeat((float)(radians * 180 / System.Math.PI), 360);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		internal void Call(string methodName, object value)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				object[] arguments = method.GetParameters().Length == 0 ? null : new[] { value };
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}

		//Runs the coroutine to its first yield; the frames resume it
		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}
	}
}
