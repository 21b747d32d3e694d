// Stand-in for the Unity engine (namespace UnityEngine): only the members the game's scripts call,
// plus what the host in example/ needs to build a scene. Not the engine; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1f / m) : new Vector3 (); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static float Dot (Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		// Equal when closer than 1e-5, as in the engine.
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
		public override int GetHashCode () { return 0; }

		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / m);
		}

		public override string ToString () {
			return string.Format (CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	// Holds Euler angles in degrees: the scripts only turn things toward others.
	public struct Quaternion {
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion (); } }

		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion { eulerAngles = new Vector3 (Wrap (x), Wrap (y), Wrap (z)) };
		}

		static float Wrap (float a) {
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {
	}

	public class Object {
		// Clones a game object with its children and components, in the scene.
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Clone ((GameObject)original, position, rotation);
		}

		// Takes effect at the end of the frame.
		public static void Destroy (Object obj) {
			Engine.doomed.Add ((GameObject)obj);
		}

		// The scene's components of a type, in the order their objects were made.
		public static T[] FindObjectsOfType<T> () where T : Object {
			return Engine.Live ().SelectMany (o => o.components.OfType<T> ()).ToArray ();
		}
	}

	public class GameObject : Object {
		public string name;
		public string tag = "Untagged";
		internal bool destroyed;
		internal readonly List<Component> components = new List<Component> ();

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		// An active object of the scene by its name, or null.
		public static GameObject Find (string name) {
			return Engine.Live ().FirstOrDefault (o => o.name == name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component Copy () {
			return (Component)MemberwiseClone ();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
		}
	}

	public class Transform : Component {
		Vector3 pos;
		Transform up;
		internal readonly List<Transform> children = new List<Transform> ();
		public Quaternion rotation;

		// Children keep their offset from their parent when it moves.
		public Vector3 position {
			get { return pos; }
			set {
				Vector3 d = value - pos;
				pos = value;
				foreach (Transform c in children) {
					c.position += d;
				}
			}
		}

		public Transform parent {
			get { return up; }
			set {
				up?.children.Remove (this);
				up = value;
				up?.children.Add (this);
			}
		}

		public Transform root { get { return up == null ? this : up.root; } }

		// A child by its name, or null.
		public Transform Find (string name) {
			return children.FirstOrDefault (c => c.gameObject.name == name);
		}

		public Vector3 forward {
			get {
				Vector3 e = rotation.eulerAngles * (float)(Math.PI / 180);
				return new Vector3 ((float)(Math.Cos (e.x) * Math.Sin (e.y)), (float)-Math.Sin (e.x), (float)(Math.Cos (e.x) * Math.Cos (e.y)));
			}
		}

		public void LookAt (Transform target) {
			Vector3 d = target.position - pos;
			double deg = 180 / Math.PI;
			rotation = Quaternion.Euler ((float)(-Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) * deg), (float)(Math.Atan2 (d.x, d.z) * deg), 0f);
		}
	}

	// A sphere around its object's position.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
		internal Vector3? last;
	}

	public class Rigidbody : Component {
		public float mass = 1f;
		public bool useGravity = true;
		public Vector3 velocity;

		public void AddForce (Vector3 force) {
			velocity += force * (Time.deltaTime / mass);
		}
	}

	// Walks straight to its destination.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		internal bool going;
		Vector3 target;

		public Vector3 destination {
			get { return target; }
			set { target = value; going = true; }
		}
	}

	public class ParticleSystem : Component {
		internal bool fired;

		public void Play () {
			fired = true;
		}
	}

	public struct AnimatorStateInfo {
		internal string state;

		public bool IsName (string name) {
			return state == name;
		}
	}

	// Its entry state is "Idle"; a state given a length goes back to it when that time is over.
	public class Animator : Behaviour {
		public Dictionary<string, float> lengths = new Dictionary<string, float> ();
		internal string state = "Idle";
		internal float clock;

		public void Play (string stateName) {
			state = stateName;
			clock = 0f;
		}

		public void CrossFade (string stateName, float transitionDuration) {
			Play (stateName);
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) {
			return new AnimatorStateInfo { state = state };
		}
	}

	// Legacy clips by name and length; clip is the default one.
	public class Animation : Behaviour {
		public Dictionary<string, float> clips = new Dictionary<string, float> ();
		public string clip;
		internal string playing;
		internal float clock;

		public void Play () {
			Play (clip);
		}

		public void Play (string animation) {
			playing = animation;
			clock = 0f;
		}

		public void CrossFade (string animation, float fadeLength) {
			Play (animation);
		}

		// No poses here: sampling the current state changes nothing that can be seen.
		public void Sample () {
		}

		public bool IsPlaying (string name) {
			return playing == name && clock < clips [name];
		}
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return Engine.frame * 0.02f; } }
	}

	public enum KeyCode {
		None,
		Escape,
	}

	// Set by the host: a key for one frame, the fingers on the screen until they change.
	public static class Input {
		public static KeyCode keyDown;
		public static int touchCount;

		// The viewer's phone has no buttons: its trigger is GvrViewer's.
		public static bool GetButtonDown (string buttonName) {
			return false;
		}

		public static bool GetKeyDown (KeyCode key) {
			return keyDown == key;
		}
	}

	public static class Random {
		static System.Random rng = new System.Random ();

		public static void InitState (int seed) {
			rng = new System.Random (seed);
		}

		public static int Range (int min, int max) {
			return rng.Next (min, max);
		}

		public static float Range (float min, float max) {
			return min + (float)rng.NextDouble () * (max - min);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaLocalAreaNetwork,
	}

	public static class Application {
		public static NetworkReachability internetReachability;

		// Ends the scene; the host reads Engine.level.
		public static void LoadLevel (string name) {
			Engine.level = name;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}
}
