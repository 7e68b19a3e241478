using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the example once and drives it with its commands; a load clears the prefs first.
public static class Host
{
	// The level the program starts in, and the one it is in after its first frame.
	public static readonly int started, afterFirstFrame;

	static Host()
	{
		Example.Start();
		started = Application.loadedLevel;
		Engine.Frame();
		afterFirstFrame = Application.loadedLevel;
	}

	public static string Load(string scene, params (string key, string value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		foreach (var p in prefs) PlayerPrefs.SetString(p.key, p.value);
		Input.touch = null;
		return Run("load " + scene);
	}

	public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	// What the commands print.
	public static string Run(params string[] lines)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try { foreach (var line in lines) Example.Do(line); }
		finally { Console.SetOut(console); }
		return output.ToString();
	}
}
