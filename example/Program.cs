// The start: plays the engine's part for the game's scripts. It builds the scene, runs the frames on
// real time and turns each line of standard input into a touch or a call, as a player or a game script would.
//   download                 the download screen (LoadAssetBundles); lines: retry, later
//   voice [KEY=VALUE ...]    the voice manager, with these int settings; lines: a public method and its arguments
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;

public static class Program {
	
	static ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
	static volatile bool inputEnded;
	
	public static void Main( string[] args ) {
		new Thread( ReadInput ) { IsBackground = true }.Start();
		if ( args.Length > 0 && args[0] == "download" ) {
			Download();
		} else if ( args.Length > 0 && args[0] == "voice" ) {
			Voice( BuildVoiceManager( args[1..] ) );
		} else {
			Console.WriteLine( "usage: download | voice [KEY=VALUE ...]" );
		}
	}
	
	static void ReadInput() {
		string line;
		while ( ( line = Console.ReadLine() ) != null ) {
			lines.Enqueue( line.Trim() );
		}
		inputEnded = true;
	}
	
	public static LoadAssetBundles BuildDownloadScreen() {
		new GameObject( "Camera" ).AddComponent<Camera>();
		LoadAssetBundles screen = new GameObject( "LoadAssetBundles" ).AddComponent<LoadAssetBundles>();
		screen.ButtonRetry = BuildButton( "ButtonRetry", 100 );
		screen.ButtonLater = BuildButton( "ButtonLater", 300 );
		screen.TextMessage = new GameObject( "TextMessage" ).AddComponent<TextMesh>();
		screen.TextDownloading = new GameObject( "TextDownloading" ).AddComponent<TextMesh>();
		screen.BackgroundMultiply = new GameObject( "BackgroundMultiply" );
		screen.audioSource = screen.gameObject.AddComponent<AudioSource>();
		screen.soundClick = new AudioClip { name = "click" };
		screen.TextMessage.gameObject.active = false;
		screen.BackgroundMultiply.active = false;
		return screen;
	}
	
	static Collider BuildButton( string name, float left ) {
		Collider button = new GameObject( name ).AddComponent<Collider>();
		button.screenMin = new Vector3( left, 0, 0 );
		button.screenMax = new Vector3( left + 100, 50, 0 );
		button.gameObject.active = false;
		return button;
	}
	
	// A touch in the middle of the button's screen area, in the next frame.
	public static void Tap( Collider button ) {
		Host.Touch( new Vector3( ( button.screenMin.x + button.screenMax.x ) / 2, ( button.screenMin.y + button.screenMax.y ) / 2, 0 ) );
	}
	
	// Stores each KEY=VALUE as an int setting, switches voice on as the game's options do and adds the VoiceManager.
	public static VoiceManager BuildVoiceManager( string[] settings ) {
		foreach ( string setting in settings ) {
			string[] pair = setting.Split( '=' );
			PlayerPrefs.SetInt( pair[0], int.Parse( pair[1] ) );
		}
		VoiceManager.VfxOn = true;
		return new GameObject( "VoiceManager" ).AddComponent<VoiceManager>();
	}
	
	// Runs frames, each advancing the engine clock by the real time since the last, until done says so.
	public static void RunFrames( Func<bool> done ) {
		Stopwatch clock = Stopwatch.StartNew();
		do {
			Thread.Sleep( 20 );
			Host.Frame( (float)clock.Elapsed.TotalSeconds );
			clock.Restart();
		} while ( !done() );
	}
	
	// Prints the screen each time it changes; a line is a touch once the buttons are shown. Ends when a level
	// loads, or when the buttons wait with no touch on its way and the input has ended.
	static void Download() {
		LoadAssetBundles screen = BuildDownloadScreen();
		string printed = null;
		bool tapped = false;
		RunFrames( () => {
			bool buttons = screen.ButtonRetry.gameObject.active;
			string now = "TextMessage: " + screen.TextMessage.text + "\nTextDownloading: " + screen.TextDownloading.text + "\nshown:"
				+ ( screen.BackgroundMultiply.active ? " background" : "" ) + ( buttons ? " Retry" : "" ) + ( screen.ButtonLater.gameObject.active ? " Later" : "" );
			if ( now != printed ) {
				Console.WriteLine( printed = now );
			}
			string line;
			tapped = tapped && buttons;
			if ( buttons && !tapped && lines.TryDequeue( out line ) && ( line == "retry" || line == "later" ) ) {
				tapped = true;
				Tap( line == "retry" ? screen.ButtonRetry : screen.ButtonLater );
			}
			return Application.loadedLevelName != null || buttons && !tapped && inputEnded && lines.IsEmpty;
		} );
	}
	
	// Calls a line a frame, once the first frame has started the VoiceManager. Ends at the end of input.
	static void Voice( VoiceManager voice ) {
		Host.Frame( 0 );
		RunFrames( () => {
			string line;
			if ( lines.TryDequeue( out line ) && line != "" ) {
				Call( voice, line.Split( ' ', StringSplitOptions.RemoveEmptyEntries ) );
			}
			return inputEnded && lines.IsEmpty;
		} );
	}
	
	static void Call( VoiceManager voice, string[] words ) {
		foreach ( MethodInfo method in typeof(VoiceManager).GetMethods( BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly ) ) {
			ParameterInfo[] parameters = method.GetParameters();
			if ( method.Name == words[0] && parameters.Length == words.Length - 1 ) {
				object[] values = new object[parameters.Length];
				for ( int i = 0; i < values.Length; i++ ) {
					Type type = parameters[i].ParameterType;
					values[i] = type.IsEnum ? Enum.Parse( type, words[i + 1] ) : Convert.ChangeType( words[i + 1], type );
				}
				method.Invoke( voice, values );
				return;
			}
		}
		Console.WriteLine( "VoiceManager has no public " + words[0] + " taking " + ( words.Length - 1 ) + " arguments" );
	}
}
