// Stand-in for the Unity engine (namespaces UnityEngine and UnityEngine.UI): only the members the
// game's scripts call, plus the host's part (Engine: build settings, loading levels, stepping frames).
// Physics is not simulated: what it would report is set by the host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Removal happens at once, so later code in the same frame no longer finds the object.
		/// Unity delays destruction until after the current Update loop.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is Component c) c.gameObject.components.Remove(c);
			else Engine.objects.Remove((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public bool activeSelf = true;
		internal bool kept;
		public readonly List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => GetComponent<Transform>();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Only the object's own components are searched, since there is no hierarchy here. Unity
		/// also searches children.
		/// </summary>
		public Component GetComponentInChildren(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		/// <summary>
		/// Deactivating sends no OnDisable in this stub, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value && !activeSelf)
			{
				activeSelf = true;
				Engine.Each(components.ToArray(), "Awake");
				Engine.Each(components.ToArray(), "OnEnable");
			}
			activeSelf = value;
		}

		public void SendMessage(string methodName, object value = null)
		{
			if (!components.ToArray().Select(c => Engine.Send(c, methodName, value)).ToArray().Contains(true))
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	public class Component : Object
	{
		internal bool awake, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		public AudioSource audio => gameObject.GetComponent<AudioSource>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }
	public class Camera : Behaviour { }
	public class Canvas : Behaviour { }
	public class Collider : Component { }

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
	}

	public class WheelCollider : Collider
	{
		public float radius = 0.5f;
		public float rpm;
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;

		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z)) * direction;

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float flat = (float)Math.Sqrt(d.x * d.x + d.z * d.z);
			eulerAngles = new Vector3(Mathf.Repeat((float)Math.Atan2(-d.y, flat) * 180 / Mathf.PI, 360), Mathf.Repeat((float)Math.Atan2(d.x, d.z) * 180 / Mathf.PI, 360), 0);
		}
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);

		static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			float s = (float)Math.Sin(degrees * Mathf.PI / 360);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(degrees * Mathf.PI / 360));
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Round(float f) => (float)Math.Round(f);
		public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);

		public static float LerpAngle(float a, float b, float t)
		{
			float delta = Repeat(b - a, 360);
			return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, whereas in Unity it is the measured frame time.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Screen
	{
		public static int width = 1200;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape = 27 }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch? touch;
		public static Vector3 acceleration;
		public static KeyCode key;
		public static int touchCount => touch == null ? 0 : 1;
		/// <summary>
		/// The index is ignored and the single touch is returned. Unity throws for an index not
		/// below touchCount.
		/// </summary>
		public static Touch GetTouch(int index) => touch.Value;
		public static bool GetKeyDown(KeyCode k) => key == k;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel;
		internal static string pending;
		public static bool isLoadingLevel => pending != null;
		public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);

		/// <summary>
		/// An unknown scene throws here, where Unity logs an error instead.
		/// </summary>
		public static void LoadLevel(string name)
		{
			if (!Engine.scenes.Any(s => s.name == name)) throw new ArgumentException("no scene " + name + " in the build settings");
			pending = name;
		}
	}

	public static class PlayerPrefs
	{
		const string file = "playerprefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => l.Substring(l.IndexOf('=') + 1))
			: new Dictionary<string, string>();

		public static string GetString(string key) => Prefs.TryGetValue(key, out var v) ? v : "";
		/// <summary>
		/// All prefs are kept as strings, so GetInt also reads a number stored with SetString.
		/// Unity keeps each type apart and would return 0.
		/// </summary>
		public static int GetInt(string key) => int.TryParse(GetString(key), out var v) ? v : 0;
		public static float GetFloat(string key) => float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
		public static void SetInt(string key, int value) => SetString(key, value.ToString());
		public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			prefs = new Dictionary<string, string>();
			File.Delete(file);
		}
	}

	// The host's part: build settings, level loads, frames and messages.
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<(string name, Action build)> scenes;

		public static void Run(params (string name, Action build)[] buildSettings)
		{
			scenes = buildSettings.ToList();
			objects.Clear();
			Load(scenes[0].name);
		}

		/// <summary>
		/// FixedUpdate runs exactly once per frame, before Update. Unity may run it zero or more
		/// times in a frame.
		/// </summary>
		public static void Frame()
		{
			Each(Live(), "Start");
			Each(Live(), "FixedUpdate");
			Each(Live(), "Update");
			Input.key = KeyCode.None;
			if (Application.pending != null) Load(Application.pending);
		}

		static void Load(string name)
		{
			Console.WriteLine("Loaded scene " + name);
			Application.pending = null;
			objects.RemoveAll(o => !o.kept);
			int first = objects.Count;
			Application.loadedLevel = scenes.FindIndex(s => s.name == name);
			scenes[Application.loadedLevel].build();
			var fresh = objects.Skip(first).Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();
			Each(fresh, "Awake");
			Each(fresh, "OnEnable");
			foreach (var c in Live()) Send(c, "OnLevelWasLoaded", Application.loadedLevel);
			Each(fresh, "Start");
		}

		/// <summary>
		/// Behaviour.enabled is not checked, so a disabled component still gets Start and Update.
		/// Unity skips disabled behaviours.
		/// </summary>
		static Component[] Live() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).ToArray();

		// Awake and Start reach each component once; the others every time.
		internal static void Each(IEnumerable<Component> components, string message)
		{
			foreach (var c in components.Where(c => c.gameObject.components.Contains(c)))
			{
				if (message == "Awake" ? c.awake : message == "Start" && c.started) continue;
				c.awake |= message == "Awake";
				c.started |= message == "Start";
				Send(c, message);
			}
		}

		// A message by name, public or private; a string argument is converted. Exceptions are printed.
		public static bool Send(Component c, string method, object arg = null)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			var ps = m.GetParameters();
			if (arg is string s && ps.Length > 0 && ps[0].ParameterType != typeof(string)) arg = Convert.ChangeType(s, ps[0].ParameterType, CultureInfo.InvariantCulture);
			try { m.Invoke(c, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
