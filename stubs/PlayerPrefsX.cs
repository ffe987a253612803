// Replacement for the PlayerPrefsX library: int arrays kept in PlayerPrefs as comma-joined strings.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}

	/// <summary>The saved array as saved; without one, defaultSize entries of defaultValue.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		string s = PlayerPrefs.GetString(key, "");
		if (s != "")
			return System.Array.ConvertAll(s.Split(','), int.Parse);
		int[] a = new int[defaultSize];
		System.Array.Fill(a, defaultValue);
		return a;
	}
}
