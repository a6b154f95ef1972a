// Stand-in for Unity's engine: the application, input, physics, settings and the small types that
// the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

namespace UnityEngine {
	public static class Application {
		static string dataPath;

		// A folder data under the working directory, unless the host sets another.
		public static string persistentDataPath {
			// Unlike Unity, where this path is fixed by the platform and read-only, the stub has a
			// setter and creates the folder on each read.
			get { return Directory.CreateDirectory( dataPath ?? "data" ).FullName; }
			set { dataPath = value; }
		}

		public static string loadedLevelName { get; internal set; }

		public static NetworkReachability internetReachability {
			get { return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; }
		}

		/// <summary>
		/// Only records the name; Unity goes on to load that scene, replacing the current objects.
		/// </summary>
		public static void LoadLevel( string name ) {
			Console.WriteLine( "LoadLevel " + name );
			loadedLevelName = name;
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	// The genuine-app check stays in force: it is available and always refuses.
	public static class iPhoneUtils {
		public static bool isApplicationGenuineAvailable { get { return true; } }
		public static bool isApplicationGenuine { get { return false; } }
	}

	public class Camera : Component {
		public static Camera main { get { return FindObjectOfType( typeof(Camera) ) as Camera; } }

		public Ray ScreenPointToRay( Vector3 position ) { return new Ray { origin = position }; }
	}

	// A touch hits the collider whose screen area, set by the host, holds the point.
	public class Collider : Component {
		public Vector3 screenMin, screenMax;
	}

	public class TextMesh : Component {
		public string text;
	}

	public static class Input {
		public static bool GetMouseButtonDown( int button ) { return button == 0 && Host.touch.HasValue; }
		public static Vector3 mousePosition { get { return Host.touch.GetValueOrDefault(); } }
	}

	public static class Physics {
		/// <summary>
		/// Gives the first active hit in scene order, where Unity gives the nearest along the ray.
		/// </summary>
		public static bool Raycast( Ray ray, out RaycastHit hitInfo ) {
			hitInfo = new RaycastHit();
			foreach ( GameObject gameObject in GameObject.scene ) {
				Collider collider = gameObject.GetComponent<Collider>();
				Vector3 p = ray.origin;
				if ( collider && gameObject.active && p.x >= collider.screenMin.x && p.x <= collider.screenMax.x
					&& p.y >= collider.screenMin.y && p.y <= collider.screenMax.y ) {
					hitInfo.collider = collider;
					return true;
				}
			}
			return false;
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3( float x, float y, float z ) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Mathf {
		public static float Clamp( float value, float min, float max ) { return value < min ? min : value > max ? max : value; }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int Range( int min, int max ) { return random.Next( min, max ); }
	}

	public static class Debug {
		public static void Log( object message ) { Console.WriteLine( message ); }
	}

	// Kept in memory.
	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt( string key, int defaultValue ) {
			int value;
			return ints.TryGetValue( key, out value ) ? value : defaultValue;
		}

		public static void SetInt( string key, int value ) { ints[key] = value; }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}
}
