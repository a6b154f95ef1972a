using UnityEngine;

// The game's stored int settings.
public static class EPP {
	
	public static int GetInt( string key, int defaultValue ) {
		return PlayerPrefs.GetInt( key, defaultValue );
	}
}
