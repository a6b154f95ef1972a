using System;
using System.IO;
using UnityEngine;
using Xunit;

// The scripts keep static state (the scene, the prefs, VoiceManager.VfxOn, Utils.assetBundleVfx).
[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test starts on a fresh scene, with its own empty data folder.
public abstract class SceneTest {
	
	protected SceneTest() {
		Host.Reset();
		Application.persistentDataPath = Path.Combine( Path.GetTempPath(), Path.GetRandomFileName() );
		Utils.assetBundleVfx = null;
	}
	
	// The voice bundle that the asset server hosts, downloaded at its full size.
	protected void PlaceVoiceBundle() {
		File.Copy( Path.Combine( AppContext.BaseDirectory, "vfx.assetbundle" ), Path.Combine( Application.persistentDataPath, "vfx.assetbundle" ) );
	}
	
	// Engine time in frames of a quarter second, which add up exactly.
	protected static void Advance( float seconds ) {
		for ( float passed = 0; passed < seconds; passed += 0.25f ) {
			Host.Frame( 0.25f );
		}
	}
}
