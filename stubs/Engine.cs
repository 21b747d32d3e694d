// Stand-in for the Unity engine's player loop: one scene, stepped by the host in frames of 1/50 s,
// with script messages, coroutines, movement, sphere collisions, particles and clip clocks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> doomed = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		internal static int frame;
		// The level asked for by Application.LoadLevel; the scene has ended.
		public static string level;

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator it;
			public float at;
			public int frame;
		}

		// Empties the scene, as at the program's launch.
		public static void Reset () {
			objects.Clear ();
			doomed.Clear ();
			routines.Clear ();
			touching.Clear ();
			frame = 0;
			level = null;
		}

		// Keeps an object and its children out of the scene: a prefab for Instantiate.
		public static void Prefab (GameObject prefab) {
			foreach (GameObject o in Tree (prefab)) {
				objects.Remove (o);
			}
		}

		// The scene starts: Awake for every script of its active objects.
		public static void Begin () {
			foreach (GameObject o in Live ()) {
				SendAll (o, "Awake");
			}
		}

		public static void Step () {
			if (level != null) {
				return;
			}
			MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour> ();
			foreach (MonoBehaviour s in scripts) {
				if (!s.started && Runs (s)) {
					s.started = true;
					Send (s, "Start");
				}
			}
			foreach (MonoBehaviour s in scripts) {
				if (s.started && Runs (s)) {
					Send (s, "Update");
				}
			}
			foreach (Routine r in routines.ToList ()) {
				GameObject o = r.owner.gameObject;
				if (o.destroyed || !o.activeInHierarchy) {
					routines.Remove (r);
				} else if (frame > r.frame && Time.time >= r.at - 0.001f) {
					Advance (r);
				}
			}
			Move ();
			Collide ();
			foreach (GameObject o in Live ()) {
				foreach (Animator a in o.components.OfType<Animator> ().Where (a => a.enabled)) {
					a.clock += Time.deltaTime;
					float length;
					if (a.lengths.TryGetValue (a.state, out length) && a.clock >= length) {
						a.Play ("Idle");
					}
				}
				foreach (Animation a in o.components.OfType<Animation> ().Where (a => a.enabled)) {
					a.clock += Time.deltaTime;
				}
			}
			foreach (GameObject o in doomed.SelectMany (Tree).ToList ()) {
				o.destroyed = true;
				objects.Remove (o);
			}
			doomed.Clear ();
			frame++;
		}

		internal static List<GameObject> Live () {
			return objects.Where (o => !o.destroyed && o.activeInHierarchy).ToList ();
		}

		static IEnumerable<GameObject> Tree (GameObject o) {
			return new[] { o }.Concat (o.transform.children.SelectMany (c => Tree (c.gameObject)));
		}

		static bool Runs (MonoBehaviour s) {
			return s.enabled && !s.gameObject.destroyed && s.gameObject.activeInHierarchy;
		}

		// Calls a script's method by name, private ones included; an exception is printed.
		static void Send (Component c, string message, params object[] args) {
			MethodInfo m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (c, args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
		}

		static void SendAll (GameObject o, string message, params object[] args) {
			foreach (MonoBehaviour s in o.components.OfType<MonoBehaviour> ().ToList ()) {
				Send (s, message, args);
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator it) {
			Advance (new Routine { owner = owner, it = it });
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds its game time.
		static void Advance (Routine r) {
			routines.Remove (r);
			try {
				if (!r.it.MoveNext ()) {
					return;
				}
			} catch (Exception e) {
				Console.WriteLine (e);
				return;
			}
			WaitForSeconds w = r.it.Current as WaitForSeconds;
			r.at = Time.time + (w == null ? 0f : w.seconds);
			r.frame = frame;
			routines.Add (r);
		}

		internal static GameObject Clone (GameObject original, Vector3 position, Quaternion rotation) {
			var map = new Dictionary<Object, Object> ();
			GameObject copy = Copy (original, null, map);
			// References inside the clone point at the clone's own parts.
			foreach (Component c in map.Values.OfType<Component> ().Where (c => !(c is Transform))) {
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						Object v = f.GetValue (c) as Object;
						if (v != null && map.ContainsKey (v)) {
							f.SetValue (c, map [v]);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (GameObject o in Tree (copy).Where (o => o.activeInHierarchy)) {
				SendAll (o, "Awake");
			}
			return copy;
		}

		static GameObject Copy (GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var c = new GameObject (o.name) { tag = o.tag };
			c.SetActive (o.activeSelf);
			c.transform.position = o.transform.position;
			c.transform.rotation = o.transform.rotation;
			c.transform.parent = parent;
			map [o] = c;
			map [o.transform] = c.transform;
			foreach (Component part in o.components.Skip (1)) {
				Component clone = part.Copy ();
				clone.gameObject = c;
				c.components.Add (clone);
				map [part] = clone;
			}
			foreach (Transform t in o.transform.children) {
				Copy (t.gameObject, c.transform, map);
			}
			return c;
		}

		static void Move () {
			foreach (GameObject o in Live ()) {
				NavMeshAgent a = o.GetComponent<NavMeshAgent> ();
				if (a != null && a.enabled && a.going) {
					o.transform.position = Vector3.MoveTowards (o.transform.position, a.destination, a.speed * Time.deltaTime);
				}
				Rigidbody b = o.GetComponent<Rigidbody> ();
				if (b != null) {
					if (b.useGravity) {
						b.velocity += new Vector3 (0f, -9.81f * Time.deltaTime, 0f);
					}
					o.transform.position += b.velocity * Time.deltaTime;
				}
			}
		}

		// Triggers: pairs of spheres that touched somewhere along this frame's moves, so a fast
		// body cannot pass through. Parts of one object (one root) never touch each other.
		static void Collide () {
			Collider[] all = Object.FindObjectsOfType<Collider> ();
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < all.Length; i++) {
				for (int j = i + 1; j < all.Length; j++) {
					Collider a = all [i], b = all [j];
					if ((a.isTrigger || b.isTrigger) && a.transform.root != b.transform.root && Touch (a, b)) {
						now.Add ((a, b));
						if (!touching.Contains ((a, b))) {
							SendAll (a.gameObject, "OnTriggerEnter", b);
							SendAll (b.gameObject, "OnTriggerEnter", a);
						}
					}
				}
			}
			touching = now;
			foreach (Collider c in all) {
				c.last = c.transform.position;
			}
			// Particles go along the system's forward and hit each solid collider on that line.
			foreach (ParticleSystem p in Object.FindObjectsOfType<ParticleSystem> ().Where (p => p.fired)) {
				p.fired = false;
				Vector3 from = p.transform.position, dir = p.transform.forward;
				foreach (Collider c in all.Where (c => !c.isTrigger && c.transform.root != p.transform.root).OrderBy (c => Vector3.Dot (c.transform.position - from, dir))) {
					Vector3 v = c.transform.position - from;
					if ((v - dir * Math.Max (0f, Vector3.Dot (v, dir))).magnitude < c.radius) {
						SendAll (p.gameObject, "OnParticleCollision", c.gameObject);
					}
				}
			}
		}

		static bool Touch (Collider a, Collider b) {
			Vector3 s1 = a.transform.position - b.transform.position;
			Vector3 s0 = (a.last ?? a.transform.position) - (b.last ?? b.transform.position);
			Vector3 d = s1 - s0;
			float len = Vector3.Dot (d, d);
			float t = len > 0f ? Math.Clamp (-Vector3.Dot (s0, d) / len, 0f, 1f) : 0f;
			return (s0 + d * t).magnitude < a.radius + b.radius;
		}
	}
}
