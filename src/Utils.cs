using UnityEngine;
using System.IO;

// Helpers shared by the game's scripts: the downloadable asset bundles, the network and sounds.
public static class Utils {
	
	// The voice bundle, loaded by VoiceManager.
	public static AssetBundle assetBundleVfx;
	
	// The bundles on the asset server and their sizes in bytes.
	public static string[] assetBundleNames = { "vfx" };
	public static long[] assetBundleSizes = { 1853 };
	
	public static bool IsNetworkGame {
		get { return EPP.GetInt( Cnst.NETWORK_COOP, Cnst.FALSE ) == Cnst.TRUE; }
	}
	
	public static bool NetConnectionAvailable() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
	
	public static bool BundleAlreadyDownloaded( string name, long size ) {
		FileInfo file = new FileInfo( Application.persistentDataPath + "/" + name + ".assetbundle" );
		return file.Exists && file.Length == size;
	}
	
	public static int CheckNumberOfBundlesToDownload() {
		int count = 0;
		for ( int i = 0; i < assetBundleNames.Length; i++ ) {
			if ( !BundleAlreadyDownloaded( assetBundleNames[i], assetBundleSizes[i] ) ) {
				count++;
			}
		}
		return count;
	}
	
	public static void PlaySoundClip( AudioSource source, AudioClip clip ) {
		if ( clip != null ) {
			source.PlayOneShot( clip );
		}
	}
}
