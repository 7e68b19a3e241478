// Replacement for the array-prefs helper script: GetFloatArray only. An array is kept in PlayerPrefs as
// one string of numbers separated by commas, e.g. highscore_list_half_lap=31.5,200,44.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static float[] GetFloatArray(string key)
	{
		string value = PlayerPrefs.GetString(key);
		return value == "" ? new float[0] : value.Split(',').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray();
	}
}
