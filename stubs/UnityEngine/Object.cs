// Stand-in for Unity's engine: the scene's objects, components and coroutines, with only what the
// game's scripts call, and the host's few controls (Host) that play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static implicit operator bool( Object o ) { return !ReferenceEquals( o, null ); }
		public static bool operator ==( Object a, Object b ) { return ReferenceEquals( a, b ); }
		public static bool operator !=( Object a, Object b ) { return !ReferenceEquals( a, b ); }
		public override bool Equals( object o ) { return ReferenceEquals( this, o ); }
		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Inactive objects are found here too, unlike Unity, whose FindObjectOfType skips them.
		/// </summary>
		public static Object FindObjectOfType( Type type ) {
			foreach ( GameObject gameObject in GameObject.scene ) {
				Component found = gameObject.GetComponent( type );
				if ( found ) return found;
			}
			return null;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public bool active = true;

		public GameObject( string name ) {
			this.name = name;
			scene.Add( this );
		}

		/// <summary>
		/// Sets only this object, as the stub has no child objects; Unity also sets every child.
		/// </summary>
		public void SetActiveRecursively( bool state ) { active = state; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent( typeof(T) ); }

		internal Component AddComponent( Type type ) {
			foreach ( RequireComponent required in type.GetCustomAttributes( typeof(RequireComponent), true ) ) {
				if ( !GetComponent( required.type ) ) AddComponent( required.type );
			}
			Component component = (Component)Activator.CreateInstance( type );
			component.name = name;
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent( typeof(T) ); }

		internal Component GetComponent( Type type ) { return components.Find( type.IsInstanceOfType ); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public class RequireComponent : Attribute {
		internal Type type;
		public RequireComponent( Type type ) { this.type = type; }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine that can be yielded on or stopped.
		/// </summary>
		public void StartCoroutine( IEnumerator routine ) { Routine.Start( this, null, routine ); }

		public void StartCoroutine( string methodName ) { StartCoroutine( methodName, null ); }

		public void StartCoroutine( string methodName, object value ) {
			// A name with no such method throws here, where Unity logs an error and starts
			// nothing.
			MethodInfo method = GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			object[] arguments = method.GetParameters().Length == 0 ? null : new object[] { value };
			Routine.Start( this, methodName, (IEnumerator)method.Invoke( this, arguments ) );
		}

		// As in Unity, a name stops only the coroutines that were started by that name.
		public void StopCoroutine( string methodName ) { Routine.Stop( r => r.owner == this && r.name == methodName ); }

		public void StopAllCoroutines() { Routine.Stop( r => r.owner == this ); }

		public static void print( object message ) { Console.WriteLine( message ); }
	}

	// A running coroutine: it waits on what it yielded last (null: the next frame).
	class Routine {
		internal static List<Routine> running = new List<Routine>();
		internal MonoBehaviour owner;
		internal string name;
		IEnumerator body;
		bool stopped;
		int frame;
		double wakeAt;

		internal static void Start( MonoBehaviour owner, string name, IEnumerator body ) {
			Routine routine = new Routine { owner = owner, name = name, body = body };
			running.Add( routine );
			routine.Step();
		}

		internal static void Stop( Predicate<Routine> which ) {
			foreach ( Routine routine in running.FindAll( which ) ) routine.stopped = true;
			running.RemoveAll( which );
		}

		internal bool Due() {
			WWW www = body.Current as WWW;
			return !stopped && frame < Host.frame && Host.time >= wakeAt && ( www == null || www.isDone );
		}

		internal void Step() {
			frame = Host.frame;
			if ( !body.MoveNext() || stopped ) {
				running.Remove( this );
			} else if ( body.Current is WaitForSeconds ) {
				wakeAt = Host.time + ((WaitForSeconds)body.Current).seconds;
			}
		}
	}

	// The host's controls: what the engine does each frame, a touch, and a fresh scene.
	public static class Host {
		internal static int frame;
		internal static double time;
		internal static Vector3? touch;
		static Vector3? nextTouch;

		// Starts the behaviours not yet started, advances the clock and resumes the coroutines that are due.
		public static void Frame( float seconds ) {
			frame++;
			time += seconds;
			touch = nextTouch;
			nextTouch = null;
			foreach ( GameObject gameObject in GameObject.scene.ToArray() ) {
				foreach ( Component component in gameObject.components.ToArray() ) {
					MonoBehaviour behaviour = component as MonoBehaviour;
					// Starts a behaviour even on an inactive object and calls only Start, with no
					// Awake or Update, unlike Unity.
					if ( behaviour && !behaviour.started ) {
						behaviour.started = true;
						MethodInfo start = behaviour.GetType().GetMethod( "Start", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
						if ( start != null ) start.Invoke( behaviour, null );
					}
				}
			}
			foreach ( Routine routine in Routine.running.ToArray() ) {
				if ( routine.Due() ) routine.Step();
			}
		}

		// A touch at this screen point in the next frame.
		public static void Touch( Vector3 point ) { nextTouch = point; }

		public static void Reset() {
			GameObject.scene.Clear();
			Routine.running.Clear();
			PlayerPrefs.ints.Clear();
			touch = nextTouch = null;
			Application.loadedLevelName = null;
		}
	}
}
