// Stand-in for the Unity engine: the members that the scripts in src/ call, and Engine, the host side
// that the example and the tests drive. No rendering, no scenes; a ray only hits Collider boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2 { public float x, y; }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	// A ray from a camera always looks along +z.
	public struct Ray { public Vector3 origin; }

	public struct RaycastHit { public Collider collider; }

	public enum RuntimePlatform { LinuxPlayer, Android }

	public enum TouchPhase { Began, Ended }

	public struct Touch { public TouchPhase phase; public Vector2 position; }

	public class Object
	{
		public static implicit operator bool(Object o) => o != null;
	}

	public class GameObject : Object
	{
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			foreach (Type type in components.Prepend(typeof(Transform)))
			{
				Component component = (Component)Activator.CreateInstance(type);
				component.gameObject = this;
				this.components.Add(component);
			}
			transform = (Transform)this.components[0];
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public void SendMessage(string methodName)
		{
			bool received = false;
			foreach (Component component in components)
				received |= Engine.Call(component, methodName);
			if (!received)
				Engine.Print("error: SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string name => gameObject.name;

		public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Collider : Component { }

	public class AudioSource : Component
	{
		public void Play() => Engine.Print("sound: " + name);
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.Find("Main Camera")?.GetComponent(typeof(Camera)) as Camera;

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Step(routine);
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in Engine.objects)
			{
				Collider collider = o.GetComponent(typeof(Collider)) as Collider;
				Vector3 p = o.transform.position, size = o.transform.localScale;
				float distance = Math.Max(0, p.z - size.z / 2 - ray.origin.z);
				if (collider && Math.Abs(ray.origin.x - p.x) <= size.x / 2 && Math.Abs(ray.origin.y - p.y) <= size.y / 2
					&& p.z + size.z / 2 >= ray.origin.z && distance <= nearest)
				{
					nearest = distance;
					hit.collider = collider;
				}
			}
			return hit.collider;
		}
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool mouseUp;
		internal static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static void OpenURL(string url) => Engine.Print("url: " + url);
		public static void LoadLevel(string name) => Engine.Print("load: " + name);
	}

	public static class Time { public static float timeScale = 1; }

	public static class Mathf { public const float Infinity = float.PositiveInfinity; }

	public static class Debug { public static void Log(object message) => Engine.Print("log: " + message); }

	public static class Engine
	{
		internal static List<GameObject> objects;
		// What the engine did, in order: "log: …", "sound: …", "url: …", "load: …", "error: …".
		public static List<string> Output;
		static List<(double at, IEnumerator routine)> waiting;
		static HashSet<MonoBehaviour> started;
		static double clock, time; // game time, which the time scale slows, and real time
		static bool click;
		static Vector2? tap;

		static Engine() { NewScene(); }

		public static void NewScene()
		{
			objects = new List<GameObject>();
			Output = new List<string>();
			waiting = new List<(double, IEnumerator)>();
			started = new HashSet<MonoBehaviour>();
			clock = time = 0;
			click = false;
			tap = null;
			Input.touches = new Touch[0];
			Time.timeScale = 1;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		// The mouse button is released there in the next frame.
		public static void Click(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0);
			click = true;
		}

		// A touch there begins in the next frame and ends in the one after.
		public static void Tap(float x, float y) { tap = new Vector2 { x = x, y = y }; }

		public static void Frame(float seconds)
		{
			Input.mouseUp = click;
			click = false;
			Input.touches = tap.HasValue ? new[] { new Touch { position = tap.Value } }
				: Input.touches.Where(t => t.phase == TouchPhase.Began).Select(t => new Touch { phase = TouchPhase.Ended, position = t.position }).ToArray();
			// As in Unity by default, a touch also works the mouse: the button is released where the touch ends.
			if (tap.HasValue)
				Click(tap.Value.x, tap.Value.y);
			tap = null;
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts)
				if (started.Add(script))
					Call(script, "Start");
			foreach (MonoBehaviour script in scripts)
				Call(script, "Update");
			time += seconds;
			clock += seconds * Time.timeScale;
			foreach (var wait in waiting.ToList())
				if (wait.at <= clock)
				{
					waiting.Remove(wait);
					Step(wait.routine);
				}
		}

		// Plays frames of 0.05 s.
		public static void Play(float seconds)
		{
			for (int frame = 0; frame < Math.Round(seconds * 20); frame++)
				Frame(0.05f);
		}

		internal static void Print(string line)
		{
			Output.Add(line);
			Console.WriteLine($"{time,6:0.00}s  {line}");
		}

		// Calls the method, and runs it as a coroutine where it returns IEnumerator; false where it is missing.
		internal static bool Call(Component component, string methodName)
		{
			MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
			if (method != null && method.Invoke(component, null) is IEnumerator routine)
				Step(routine);
			return method != null;
		}

		// Runs a coroutine up to its next yield, then lets it wait out its WaitForSeconds in game time.
		internal static void Step(IEnumerator routine)
		{
			if (routine.MoveNext())
				waiting.Add((clock + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
		}
	}
}
