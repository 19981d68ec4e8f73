using System.Linq;
using UnityEngine;

public static class Load {
	/// <summary>
	/// null when nothing was saved under the key.
	/// </summary>
	public static bool[] LoadBoolArray (string key) {
		if (!PlayerPrefs.HasKey (key)) {
			return null;
		}
		return PlayerPrefs.GetString (key).Select (c => c == '1').ToArray ();
	}

	public static int LoadInt (string key) {
		return PlayerPrefs.GetInt (key);
	}
}
