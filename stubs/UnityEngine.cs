// Stand-in for the Unity engine, which cannot run here: only the members that the scripts, the
// example and the tests call. It keeps one flat scene of objects, wakes and starts their
// behaviours and steps frames; it draws, sounds and simulates nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		/// <summary>
		/// Unlike Unity, where a destroyed object also tests false, this is only a null check.
		/// </summary>
		public static implicit operator bool (Object o) { return (object)o != null; }
	}

	public class GameObject : Object
	{
		public static List<GameObject> scene = new List<GameObject> ();
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name)
		{
			this.name = name;
			AddComponent<Transform> ();
			scene.Add (this);
		}

		/// <summary>
		/// Matches the exact name among active objects only, whereas Unity's Find also accepts a
		/// path through the hierarchy.
		/// </summary>
		public static GameObject Find (string name) { return scene.Find (g => g.activeSelf && g.name == name); }

		public void SetActive (bool value) { activeSelf = value; }

		public T GetComponent<T> () where T : Component { return (T)components.Find (c => c is T); }

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component component in components.ToArray ())
				received |= component.Call (methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new MissingMethodException (name, methodName);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return GetComponent<Transform> (); } }
		public string tag { get { return gameObject.tag; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		// Calls a message method by name, public or not, as the engine does.
		internal bool Call (string methodName, params object[] args)
		{
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return false;
			method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
			return true;
		}
	}

	public class Transform : Component
	{
		public Vector3 localScale = new Vector3 (1, 1, 1);
	}

	public class RectTransform : Transform { }

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		class Repeating { public string method; public float due, rate; }
		List<Repeating> repeating = new List<Repeating> ();

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			repeating.Add (new Repeating { method = methodName, due = Time.time + time, rate = repeatRate });
		}

		public static void print (object message) { Debug.Log (message); }

		internal void Tick ()
		{
			if (enabled)
				Call ("Update");
			foreach (Repeating r in repeating)
				for (; r.due <= Time.time; r.due += r.rate)
					Call (r.method);
		}
	}

	// The host's part: what the engine does to a loaded scene.
	public static class Engine
	{
		static List<MonoBehaviour> Active ()
		{
			return GameObject.scene.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
		}

		public static void Start ()
		{
			List<MonoBehaviour> behaviours = Active ();
			foreach (MonoBehaviour b in behaviours)
				b.Call ("Awake");
			// Start is called here even on a disabled behaviour, whereas Unity calls Start only on
			// enabled ones.
			foreach (MonoBehaviour b in behaviours)
				b.Call ("Start");
		}

		public static void Step (float seconds)
		{
			Time.deltaTime = Time.unscaledDeltaTime = seconds;
			Time.time += seconds;
			foreach (MonoBehaviour b in Active ())
				b.Tick ();
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1, g = 1, b = 1, a = 1 }; } }
	}

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip, float volumeScale) { }
	}

	public class Animator : Behaviour { }

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so adding a component adds nothing else, unlike Unity, which adds
		/// the required component too.
		/// </summary>
		public RequireComponent (Type type) { }
	}

	public static class Resources
	{
		// There are no assets here.
		public static Object Load (string path) { return null; }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) { return ints.GetValueOrDefault (key); }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}

	public static class Application
	{
		public static string loadedLevelName;

		// The old scene's objects go with it.
		public static void LoadLevel (string name)
		{
			loadedLevelName = name;
			// Clears the scene at once and loads no objects, whereas Unity builds the named
			// scene's objects.
			GameObject.scene.Clear ();
		}
	}

	public static class Time
	{
		public static float deltaTime, unscaledDeltaTime, time;
	}

	public static class Mathf
	{
		public static float MoveTowards (float current, float target, float maxDelta)
		{
			if (Math.Abs (target - current) <= maxDelta)
				return target;
			return current + Math.Sign (target - current) * maxDelta;
		}
	}

	public static class Input
	{
		// The buttons that the example (or a test) holds down.
		public static HashSet<string> held = new HashSet<string> ();
		public static bool GetButton (string buttonName) { return held.Contains (buttonName); }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
		public Color color;
	}
}
