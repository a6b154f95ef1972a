// Stand-in for Unity's engine: clips, the speaker that plays them, and the asset bundle that holds them.
// The stand-in's bundle format is UTF-8 text, one asset name a line.
using System;
using System.Text;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		// The last clip played, for the host to read.
		public AudioClip lastPlayed;

		public void PlayOneShot( AudioClip clip ) {
			lastPlayed = clip;
			Console.WriteLine( name + " plays " + clip.name );
		}
	}

	public class AssetBundle : Object {
		string[] names;

		internal AssetBundle( byte[] data ) {
			names = Encoding.UTF8.GetString( data ).Split( new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries );
		}

		public bool Contains( string name ) { return Array.IndexOf( names, name ) >= 0; }

		public Object Load( string name, Type type ) { return Contains( name ) ? new AudioClip { name = name } : null; }
	}
}
