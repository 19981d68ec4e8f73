using System.Linq;
using UnityEngine;

public static class Save {
	/// <summary>
	/// Stored as one '1' or '0' a value, which Load.LoadBoolArray reads back.
	/// </summary>
	public static void SaveBoolArray (string key, bool[] values) {
		PlayerPrefs.SetString (key, string.Concat (values.Select (v => v ? '1' : '0')));
	}

	public static void SaveInt (string key, int value) {
		PlayerPrefs.SetInt (key, value);
	}
}
