// Stand-in for the Unity engine, not the engine: only the members the scripts call, and a plain
// host side (Engine.Frame runs one frame; Input.Press and Release; GameObject and AddComponent
// build a scene when SceneManager.sceneLoaded is raised). No rendering, no rigid bodies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { Space, Escape, Mouse0 }

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero => new Vector2 ();

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);

		public static Vector3 ClampMagnitude (Vector3 v, float maxLength) {
			float length = MathF.Sqrt (v.x * v.x + v.y * v.y + v.z * v.z);
			return length > maxLength ? v * (maxLength / length) : v;
		}
	}

	public class GameObject {
		internal static readonly List<GameObject> all = new List<GameObject> ();
		internal readonly List<Component> components = new List<Component> ();
		public string name, tag;
		public Transform transform;

		public GameObject (string name, string tag = "Untagged") {
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform> ();
			all.Add (this);
		}

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () =>
			components.OfType<T> ().Concat (transform.children.SelectMany (c => c.gameObject.GetComponentsInChildren<T> ())).ToArray ();

		public static GameObject Find (string name) => all.Find (o => o.name == name);
		/// <summary>
		/// Never throws in this stub, unlike Unity, which throws for a tag not defined in the
		/// project.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => all.Find (o => o.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => all.FindAll (o => o.tag == tag).ToArray ();
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T[] GetComponents<T> () => gameObject.components.OfType<T> ().ToArray ();
		public T GetComponentInChildren<T> () => gameObject.GetComponentsInChildren<T> ().FirstOrDefault ();
	}

	public class Transform : Component {
		public Vector3 position;
		internal readonly List<Transform> children = new List<Transform> ();

		public void SetParent (Transform parent) {
			// Only records the child; unlike Unity, the child does not move with the parent and is
			// not removed from an earlier parent.
			parent.children.Add (this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class SpriteRenderer : Behaviour {}
	public class Canvas : Behaviour {}

	public class Animator : Behaviour {
		public readonly Dictionary<string, bool> set = new Dictionary<string, bool> ();
		public void SetTrigger (string name) => set[name] = true;
		public void SetBool (string name, bool value) => set[name] = value;
	}

	public class Collider2D : Behaviour {
		public Vector2 size = new Vector2 (1, 1);

		internal bool Overlaps (Vector2 center, Vector2 otherSize) =>
			MathF.Abs (center.x - transform.position.x) * 2 < size.x + otherSize.x &&
			MathF.Abs (center.y - transform.position.y) * 2 < size.y + otherSize.y;
	}

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
		public Transform transform => collider.transform;
		public static implicit operator bool (RaycastHit2D hit) => hit.collider != null;
	}

	public static class Physics2D {
		/// <summary>
		/// Ignores the direction and returns the first enabled collider containing the origin
		/// point, unlike Unity, which casts along the direction.
		/// </summary>
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) =>
			new RaycastHit2D { collider = Engine.Colliders ().FirstOrDefault (c => c.Overlaps (origin, Vector2.zero)) };
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> ();
		/// <summary>
		/// Only adds the camera's position, with no projection from pixels as in Unity.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 position) => transform.position + position;
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine (IEnumerator routine) => Engine.Resume (routine);

		internal void Send (string message, params object[] args) =>
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}

	public static class Input {
		public static Vector3 mousePosition;
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode> (), down = new HashSet<KeyCode> ();
		internal static void EndFrame () => down.Clear ();

		public static void Press (KeyCode key) {
			held.Add (key);
			down.Add (key);
		}

		public static void Release (KeyCode key) => held.Remove (key);
		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetMouseButton (int button) => held.Contains (KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown (int button) => down.Contains (KeyCode.Mouse0 + button);
	}

	/// <summary>
	/// Values live in memory only and are lost when the process ends; Unity saves them between
	/// runs.
	/// </summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static void DeleteAll () => ints.Clear ();
	}

	public static class Time {
		public static float deltaTime;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
	}

	public static class Application {
		public static int targetFrameRate;
		public static bool quitRequested;
		public static void Quit () => quitRequested = true;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.Error.WriteLine (message);
	}

	public static class Engine {
		static readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)> ();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)> ();
		static float time;

		internal static IEnumerable<Collider2D> Colliders () =>
			GameObject.all.SelectMany (o => o.transform.GetComponents<Collider2D> ()).Where (c => c.enabled);

		internal static void Resume (IEnumerator routine) {
			if (routine.MoveNext ()) {
				routines.Add ((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
			}
		}

		public static void Frame (float step) {
			Time.deltaTime = step;
			time += step;
			List<MonoBehaviour> scripts = GameObject.all.SelectMany (o => o.transform.GetComponents<MonoBehaviour> ()).ToList ();
			List<MonoBehaviour> fresh = scripts.FindAll (s => !s.started);
			// Awake is sent on the first frame after AddComponent, whereas Unity calls it during
			// AddComponent.
			fresh.ForEach (s => s.Send ("Awake"));
			fresh.ForEach (s => {
				s.started = true;
				s.Send ("Start");
			});
			foreach (string message in new[] { "Update", "FixedUpdate" }) {
				// FixedUpdate runs once per frame right after Update, not on Unity's fixed
				// timestep.
				scripts.FindAll (s => s.enabled).ForEach (s => s.Send (message));
			}

			var due = routines.FindAll (r => r.at <= time);
			routines.RemoveAll (due.Contains);
			due.ForEach (r => Resume (r.routine));

			var touching = new HashSet<(Collider2D, Collider2D)> ();
			List<Collider2D> colliders = Colliders ().ToList ();
			foreach (Collider2D a in colliders) {
				foreach (Collider2D b in colliders) {
					// Any overlap of two enabled boxes counts as a collision, without the
					// Rigidbody2D that Unity requires, and no OnCollisionExit2D is ever sent.
					if (a.gameObject != b.gameObject && a.Overlaps (b.transform.position, b.size)) {
						string message = contacts.Contains ((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
						touching.Add ((a, b));
						foreach (MonoBehaviour s in a.GetComponents<MonoBehaviour> ()) {
							s.Send (message, new Collision2D { collider = b });
						}
					}
				}
			}
			contacts = touching;

			Input.EndFrame ();
			if (SceneManagement.SceneManager.Load ()) {
				routines.Clear ();
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	public enum LoadSceneMode { Single }

	public struct Scene {
		public string name;
	}

	public static class SceneManager {
		static Scene active;
		static string next;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene () => active;

		public static void LoadScene (string sceneName, LoadSceneMode mode = LoadSceneMode.Single) {
			next = sceneName;
		}

		internal static bool Load () {
			if (next == null) {
				return false;
			}
			GameObject.all.Clear ();
			active.name = next;
			next = null;
			sceneLoaded?.Invoke (active, LoadSceneMode.Single);
			return true;
		}
	}
}
