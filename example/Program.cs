// The start: does the engine's part for the game's scripts. It holds the scenes in build-settings
// order, loads level1 and reads one command a line from standard input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Soomla.Store.Example;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	/// <summary>
	/// Start loads level1 before any input is read. After that, frames advance only when a "frames"
	/// or "load" command asks for them.
	/// </summary>
	public static void Main()
	{
		Start();
		// ReadLine gives null at the end of input, which ends the program.
		for (string line; (line = Console.ReadLine()) != null;) Do(line);
	}

	public static void Start()
	{
		// Range(1, 12) yields level1 to level12 at build indices 0 to 11. Each lambda keeps its
		// own n, so only level1's builder gets true. main_menu then lands at index 12 and store at
		// 13.
		var levels = Enumerable.Range(1, 12).Select(n => ("level" + n, (Action)(() => Level(n == 1))));
		// Engine.Run keeps this order as the build settings and loads the first entry, level1.
		Engine.Run(levels.Append(("main_menu", MainMenu)).Append(("store", () => Add<window_soomlacall>("store"))).ToArray());
	}

	/// <summary>
	/// The GameObject constructor registers the object in Engine.objects, so every object made here
	/// belongs to the current scene and can be found by name.
	/// </summary>
	static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

	static soomla_for_face Social()
	{
		var social = Add<soomla_for_face>("social");
		// The ad caller sits on the social object itself, so both go away together at the next
		// load.
		social.add_caller = social.gameObject.AddComponent<chartboost_forcargame>();
		return social;
	}

	static WheelCollider Wheel(string name)
	{
		var wheel = Add<WheelCollider>(name);
		// Overrides WheelCollider's default radius of 0.5.
		wheel.radius = 0.4f;
		return wheel;
	}

	static void Level(bool first)
	{
		// Builds one race scene: the car, every object its CarControlerScript fields point at, and
		// a social object. The names given here are what commands and tests look up.
		var car = Add<CarControlerScript>("car");
		car.carObject = car.gameObject.AddComponent<Rigidbody>();
		car.gameObject.AddComponent<AudioSource>();
		car.wheelFL = Wheel("wheelFL");
		car.wheelFR = Wheel("wheelFR");
		car.wheelRL = Wheel("wheelRL");
		car.wheelRR = Wheel("wheelRR");
		car.gearRatio = new[] { 20, 50, 90, 130, 170 };
		car.center_mass = -0.3f;
		car.fps_view = Add<Camera>("fps_view");
		car.tpv = Add<Camera>("tpv");
		car.tpv.enabled = false;
		car.tpv.gameObject.AddComponent<CameraScript>().car = car.transform;
		car.time = Add<Text>("time");
		car.speed = Add<Text>("speed");
		car.reverse_canvas = new GameObject("reverse_canvas");
		// Collider has no tag of its own, so the tag goes on its GameObject. "enter half_lap"
		// hands this Collider to the car.
		Add<Collider>("half_lap").gameObject.tag = "half_lap";
		car.start_trigger = Add<Collider>("start_trigger").gameObject;
		car.start_trigger.tag = "start_trigger";
		car.return_back_notification = new GameObject("return_back_notification");
		car.highscore_manager = Add<highscore_manager>("highscore_manager");
		// The returned object is not stored, so commands and tests find it by the name "social".
		Social();
		// Only level1 gets the loading canvas with its targetframerate, and the canvas starts
		// disabled.
		if (first)
		{
			var loading = Add<Canvas>("LOADING CANVAS");
			loading.enabled = false;
			loading.gameObject.AddComponent<targetframerate>();
		}
	}

	static void MainMenu()
	{
		// Unlike in a race level, the main menu's social object gets the gear-count Text.
		Social().no_of_gears_text = Add<Text>("gears");
		var list = Add<highscore_list_on_levels>("highscores");
		// Creates Texts one_way1 to one_way12 and full_lap1 to full_lap12, one per level in level
		// order.
		list.one_way_highscore_scored_list = Enumerable.Range(1, 12).Select(n => Add<Text>("one_way" + n)).ToArray();
		list.two_way_highscore_scored_list = Enumerable.Range(1, 12).Select(n => Add<Text>("full_lap" + n)).ToArray();
		// Load runs Awake and OnEnable only for active objects, so the list's scripts first wake
		// when "tap highscores SetActive true" activates it.
		list.gameObject.SetActive(false);
	}

	/// <summary>
	/// The first word picks the command and the rest are its arguments. Any failure, including one
	/// thrown inside a reflected call, prints "error: " and its message instead of ending the
	/// program.
	/// </summary>
	public static void Do(string line)
	{
		// RemoveEmptyEntries collapses repeated spaces and turns a blank line into an empty array,
		// whose FirstOrDefault is null and does nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", w.Skip(1));
		try
		{
			switch (w.FirstOrDefault())
			{
				case null: break;
				// A count of 0 or less runs no frame, and a missing count fails on w[1] and prints
				// an error.
				case "frames": for (int i = int.Parse(w[1]); i > 0; i--) Engine.Frame(); break;
				// "touch" alone lifts the finger, so touchCount becomes 0. "touch 1000 Stationary"
				// holds one touch at x 1000, y 0. The phase name must match the enum's case.
				case "touch": Input.touch = w.Length == 1 ? null : new Touch { position = new Vector2(F(w[1]), 0), phase = Enum.Parse<TouchPhase>(w[2]) }; break;
				case "tilt": Input.acceleration = new Vector3(F(w[1]), 0, 0); break;
				// Engine.Frame resets the key to None after each frame, so a key counts for one
				// frame only.
				case "key": Input.key = Enum.Parse<KeyCode>(w[1]); break;
				// LoadLevel only records the scene. This frame first runs Start, FixedUpdate and
				// Update on the old scene and loads the new one at its end.
				case "load": Application.LoadLevel(rest); Engine.Frame(); break;
				case "tap": Tap(Find(w[1]), w[2], w.ElementAtOrDefault(3)); break;
				case "set": Set(Find(w[1]), w[2], w.Skip(3).ToArray()); break;
				// GetComponent<Collider> also matches a WheelCollider, so "enter wheelFL" passes
				// that wheel. An object with no collider passes null.
				case "enter": Find("car").SendMessage("OnTriggerEnter", Find(rest).GetComponent<Collider>()); break;
				case "show": Show(Find(rest)); break;
				default: throw new ArgumentException("unknown command " + w[0]);
			}
		}
		catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
	}

	/// <summary>
	/// Invariant culture keeps "0.5" meaning a half whatever the machine's locale.
	/// </summary>
	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Unlike GameObject.Find, this also finds inactive objects. With duplicate names, the first
	/// one registered wins.
	/// </summary>
	static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object " + name);

	// A UI button: the object's own method (such as SetActive), else a message to its scripts.
	static void Tap(GameObject o, string method, string arg)
	{
		// Public methods of GameObject such as SetActive match here, and the text argument is
		// converted to the parameter's type. Any other name becomes a message to the object's
		// components.
		MethodInfo m = typeof(GameObject).GetMethod(method);
		if (m == null) o.SendMessage(method, arg);
		else m.Invoke(o, m.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
	}

	// What physics would report: a public field of one of the object's components.
	static void Set(GameObject o, string field, string[] v)
	{
		// The first component declaring a public field of that name wins. Transform is added first
		// by the GameObject constructor, so "set car position 0 1 0" sets the Transform, while
		// "velocity" falls through to the Rigidbody.
		var c = o.components.FirstOrDefault(c => c.GetType().GetField(field) != null) ?? throw new ArgumentException(o.name + " has no field " + field);
		FieldInfo f = c.GetType().GetField(field);
		// A Vector3 field takes three numbers and any other field takes one, so "set wheelRL rpm
		// 500" stores 500f.
		f.SetValue(c, f.FieldType == typeof(Vector3) ? new Vector3(F(v[0]), F(v[1]), F(v[2])) : Convert.ChangeType(v[0], f.FieldType, CultureInfo.InvariantCulture));
	}

	static void Show(GameObject o)
	{
		Console.WriteLine(o.name + (o.activeSelf ? "" : " (inactive)"));
		foreach (var c in o.components)
			Console.WriteLine("  " + c.GetType().Name + ": " + string.Join(", ", c.GetType().GetFields().Select(f => f.Name + "=" + Format(f.GetValue(c)))));
	}

	/// <summary>
	/// Text comes before Component because a Text is a Component, and it should show its quoted
	/// text rather than its object's name.
	/// </summary>
	static string Format(object v) => v switch
	{
		null => "none",
		Text t => "\"" + t.text + "\"",
		Component c => c.gameObject.name,
		GameObject g => g.name,
		Array a => "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]",
		_ => Convert.ToString(v, CultureInfo.InvariantCulture),
	};
}
