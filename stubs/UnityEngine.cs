// Stand-in for the Unity engine: only what the scripts call and the host needs, doing it plainly.
// Messages go by name to the scripts' methods; the renderer and the camera are stand-ins.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BigGustave;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// Unity delays destruction until the end of the frame, calls OnDestroy and also accepts
		/// components. This stub removes the object from the scene at once, sends only OnDisable,
		/// and casts the argument to GameObject.
		/// </summary>
		public static void Destroy( Object obj ){
			GameObject o = (GameObject)obj;
			if ( o.destroyed ){
				return;
			}
			if ( o.activeInHierarchy ){
				o.Send( "OnDisable", null );
			}
			o.destroyed = true;
			GameObject.scene.Remove( o );
		}

		public static void DontDestroyOnLoad( Object obj ){
			((GameObject)obj).kept = true;
		}
	}

	public sealed class GameObject : Object {
		// The loaded scene, in the order its objects were made.
		public static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept, destroyed;
		bool active = true;

		public GameObject( string name ){
			this.name = name;
			scene.Add( this );
			AddComponent<Transform>();
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); } }
		public Transform transform { get { return GetComponent<Transform>(); } }

		/// <summary>
		/// In Unity, deactivating an object also sends OnDisable to the scripts of its active
		/// children; this stub notifies only the object's own components.
		/// </summary>
		public void SetActive( bool value ){
			if ( value != active ){
				active = value;
				Send( value ? "OnEnable" : "OnDisable", null );
			}
		}

		public T AddComponent<T>() where T : Component, new(){
			T c = new T();
			c.gameObject = this;
			components.Add( c );
			c.Call( "Awake", null );
			if ( active ){
				c.Call( "OnEnable", null );
			}
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find( string name ){
			return scene.FirstOrDefault( o => o.name == name && o.activeInHierarchy );
		}

		public void SendMessage( string methodName, object value = null ){
			if ( !Send( methodName, value ) ){
				Debug.Log( "SendMessage " + methodName + " has no receiver!" );
			}
		}

		internal bool Send( string message, object value ){
			bool received = false;
			foreach ( Component c in components.ToArray() ){
				received |= c.Call( message, value );
			}
			return received;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage( string methodName, object value = null ){
			gameObject.SendMessage( methodName, value );
		}

		// Calls the script's method of that name; what it throws is logged and the frame goes on.
		internal bool Call( string message, object value ){
			MethodInfo m = GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			if ( m == null ){
				return false;
			}
			try {
				m.Invoke( this, m.GetParameters().Length == 0 ? null : new object[]{ value } );
			} catch ( TargetInvocationException e ){
				Debug.Log( e.InnerException.GetType().Name + ": " + e.InnerException.Message );
			}
			return true;
		}
	}

	public class Behaviour : Component {}

	public class MonoBehaviour : Behaviour {
		// Runs the coroutine to its end at once: WaitForSeconds waits nothing.
		public void StartCoroutine( IEnumerator routine ){
			if ( gameObject.destroyed ){
				throw new InvalidOperationException( "The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it." );
			}
			while ( routine.MoveNext() ){}
		}
	}

	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3( 1f, 1f, 1f );
		public Vector3 localEulerAngles;

		/// <summary>
		/// Unity's position is in world space, through the parents; here it is the same as
		/// localPosition.
		/// </summary>
		public Vector3 position { get { return localPosition; } set { localPosition = value; } }

		public void Rotate( Vector3 eulers ){
			localEulerAngles = new Vector3( localEulerAngles.x + eulers.x, localEulerAngles.y + eulers.y, localEulerAngles.z + eulers.z );
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2( float x, float y ){ this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3( 0f, 0f, 0f );
		public Vector3( float x, float y, float z ){ this.x = x; this.y = y; this.z = z; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color( float r, float g, float b ){ this.r = r; this.g = g; this.b = b; a = 1f; }
		public override string ToString(){ return string.Format( "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a ); }
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public void PlayOneShot( AudioClip clip ){ Debug.Log( "PlayOneShot " + clip.name ); }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Unity returns the first enabled camera tagged MainCamera; this stub returns the first
		/// Camera in the scene, with no tag check.
		/// </summary>
		public static Camera main { get { return GameObject.scene.Select( o => o.GetComponent<Camera>() ).FirstOrDefault( c => c != null ); } }
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D( int width, int height ){ this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2( 1f, 1f );
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public struct WebCamDevice {
		public string name;
		public bool isFrontFacing;
	}

	// The phone's camera: the host lists its devices; each gives a 640x480 frame a frame after
	// it first plays, and until then, as a phone's camera does, a 16x16 size.
	public class WebCamTexture : Texture {
		public static WebCamDevice[] devices = new WebCamDevice[0];
		public string deviceName;
		public float requestedFPS;
		public bool isPlaying;
		int playedAt = int.MaxValue;

		public WebCamTexture( string deviceName ){ this.deviceName = deviceName; }

		bool delivering { get { return Time.frameCount > playedAt; } }

		public override int width { get { return delivering ? 640 : 16; } }
		public override int height { get { return delivering ? 480 : 16; } }
		public bool didUpdateThisFrame { get { return isPlaying && delivering; } }

		public void Play(){ isPlaying = true; playedAt = Math.Min( playedAt, Time.frameCount ); Debug.Log( "Camera " + deviceName + " playing" ); }
		public void Stop(){ isPlaying = false; Debug.Log( "Camera " + deviceName + " stopped" ); }
	}

	public class WWW {
		string url;
		public WWW( string url ){ this.url = url; }

		public void LoadImageIntoTexture( Texture2D tex ){
			using ( FileStream f = File.OpenRead( new Uri( url ).LocalPath ) ){
				Png png = Png.Open( f );
				tex.width = png.Width;
				tex.height = png.Height;
			}
		}
	}

	public class WaitForSeconds {
		public WaitForSeconds( float seconds ){}
	}

	public static class Screen {
		/// <summary>
		/// Unity reports the device's real screen size; this stub always gives 480x800.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public static class Time {
		public static int frameCount;
	}

	public static class Input {
		// Set by the host in the frame in which it released the touch.
		public static bool released;
		public static bool GetMouseButtonUp( int button ){ return button == 0 && released; }
	}

	public static class Debug {
		public static void Log( object message ){ Console.WriteLine( message ); }
	}

	public static class Application {
		// The level that LoadLevel asked for; the host loads it.
		public static string levelToLoad;
		static string dataPath;

		public static string persistentDataPath {
			get {
				if ( dataPath == null ){
					dataPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), "Nails" );
				}
				Directory.CreateDirectory( dataPath );
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static void LoadLevel( string name ){
			levelToLoad = name;
			Debug.Log( "LoadLevel " + name );
		}

		public static void OpenURL( string url ){
			Debug.Log( "OpenURL " + url );
		}

		// The renderer is a stand-in: the screenshot is a blank picture of the screen's size.
		public static void CaptureScreenshot( string filename, int superSize ){
			using ( FileStream f = File.Create( Path.Combine( persistentDataPath, filename ) ) ){
				PngBuilder.Create( Screen.width * superSize, Screen.height * superSize, false ).Save( f );
			}
			Debug.Log( "CaptureScreenshot " + filename );
		}

		// One frame: Start once to each new component of an active object, then FixedUpdate, then Update.
		public static void Frame(){
			Time.frameCount++;
			foreach ( Component c in Active().Where( c => !c.started ) ){
				c.started = true;
				c.Call( "Start", null );
			}
			foreach ( string message in new[]{ "FixedUpdate", "Update" } ){
				foreach ( Component c in Active() ){
					c.Call( message, null );
				}
			}
			Input.released = false;
		}

		static IEnumerable<Component> Active(){
			return GameObject.scene.ToArray().SelectMany( o => o.components.ToArray() ).Where( c => !c.gameObject.destroyed && c.gameObject.activeInHierarchy );
		}

		// Destroys every object of the scene that DontDestroyOnLoad did not keep.
		public static void Unload(){
			foreach ( GameObject o in GameObject.scene.ToArray() ){
				if ( !o.kept ){
					Object.Destroy( o );
				}
			}
		}
	}
}
