// Stand-in for the Unity engine: the members the game calls, behaving plainly as Unity does,
// with PlayerLoop.Run in place of the Unity player. It renders nothing and has no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal bool destroyed;
		internal virtual bool Gone => destroyed;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.Gone) && (b is null || b.Gone);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static GameObject Instantiate(GameObject original) {
			var clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			clone.transform.position = original.transform.position;
			clone.transform.localScale = original.transform.localScale;
			foreach (var c in original.components) {
				var copy = (Component)c.MemberwiseClone();
				copy.gameObject = clone;
				clone.components.Add(copy);
				// Components are copied member by member and children are not cloned, unlike
				// Unity, which copies the whole hierarchy. The clone also starts active whatever
				// the original's state.
				PlayerLoop.Call(copy, "Awake");
			}
			return clone;
		}

		public static void Destroy(Object obj) {
			if (obj == null) return;
			// The object goes at once, unlike Unity, which destroys it at the end of the frame.
			obj.destroyed = true;
			if (obj is Component c) c.gameObject.components.Remove(c);
			if (obj is GameObject g) {
				all.Remove(g);
				foreach (var child in g.transform.children.ToList()) Destroy(child.gameObject);
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Component => all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
		public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			// Awake runs here even on an inactive object, unlike Unity, which waits until the
			// object first becomes active.
			PlayerLoop.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => !activeInHierarchy ? new T[0] :
			components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

		// Calls the named method on each component, private ones too, as the host's messages do.
		public void SendMessage(string methodName, object value = null) {
			foreach (var c in components.ToList()) PlayerLoop.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool Gone => destroyed || gameObject.Gone;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }

		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal bool Live => this != null && enabled && gameObject.activeInHierarchy;

		public void StartCoroutine(IEnumerator routine) { PlayerLoop.Advance(this, routine); }
	}

	public class WaitForSeconds {
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForSecondsRealtime : WaitForSeconds {
		public WaitForSecondsRealtime(float seconds) : base(seconds) { }
	}

	// The frame loop of the Unity player, in fixed steps of 0.02 s.
	public static class PlayerLoop {
		const float step = 0.02f;
		static readonly List<(MonoBehaviour owner, IEnumerator routine, bool realtime, double at)> routines = new();

		public static void Run(float seconds) {
			for (int i = 0; i < Math.Round(seconds / step); i++) {
				Time.scaled += Time.deltaTime;
				Time.unscaled += step;
				var behaviours = Object.all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
				foreach (var b in behaviours.Where(b => !b.started).ToList()) {
					if (b.Live) {
						b.started = true;
						Call(b, "Start");
					}
				}
				if (Time.timeScale > 0) Each(behaviours, "FixedUpdate");
				Each(behaviours, "Update");
				Input.EndStep();
				foreach (var r in routines.ToList()) {
					if (!r.owner.Live) {
						routines.Remove(r);
					} else if ((r.realtime ? Time.unscaled : Time.scaled) >= r.at - 1e-4) {
						routines.Remove(r);
						Advance(r.owner, r.routine);
					}
				}
			}
		}

		static void Each(List<MonoBehaviour> behaviours, string method) {
			foreach (var b in behaviours) if (b.started && b.Live) Call(b, method);
		}

		internal static void Advance(MonoBehaviour owner, IEnumerator routine) {
			if (!routine.MoveNext()) return;
			var wait = routine.Current as WaitForSeconds;
			bool realtime = wait is WaitForSecondsRealtime;
			routines.Add((owner, routine, realtime, (realtime ? Time.unscaled : Time.scaled) + (wait?.seconds ?? 0)));
		}

		internal static void Call(Component c, string method, object value = null) {
			var m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}

	public static class Time {
		internal static double scaled, unscaled;
		public static float timeScale = 1f;
		public static float deltaTime => 0.02f * timeScale;
	}

	public static class Input {
		static bool held, down;
		public static Vector3 mousePosition;

		// The host's mouse: a press counts as GetMouseButtonDown in the next step only.
		public static void SetMouse(Vector3 position, bool pressed) {
			mousePosition = position;
			down = pressed && !held;
			held = pressed;
		}

		public static bool GetMouseButtonDown(int button) => down;
		public static bool GetMouseButton(int button) => held;
		internal static void EndStep() { down = false; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		/// <summary>
		/// Values live in memory for this process only, unlike Unity, which saves them between
		/// runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Resources {
		// The art is missing: an AudioClip is a blank placeholder named after its path; there are no prefabs.
		public static T Load<T>(string path) where T : Object => typeof(T) == typeof(AudioClip) ? (T)(Object)new AudioClip { name = path } : null;
	}

	public static class LayerMask {
		static readonly Lazy<List<string>> layers = new Lazy<List<string>>(() => File.ReadLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"))
			.SkipWhile(l => l.Trim() != "layers:").Skip(1).TakeWhile(l => l.Trim().StartsWith("-"))
			.Select(l => l.Trim().TrimStart('-').Trim()).ToList());

		public static int NameToLayer(string layerName) => layers.Value.IndexOf(layerName);
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { Console.WriteLine($"Gizmos: wire sphere at {center}, radius {radius}, {color}"); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Console.WriteLine($"Gizmos: wire cube at {center}, size {size}, {color}"); }
	}

	public static class Mathf {
		public static int FloorToInt(float f) => (int)Math.Floor(f);
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public record struct Vector2(float x, float y);

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public record struct Color(float r, float g, float b, float a = 1f);

	public record struct Bounds(Vector3 center, Vector3 size);

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public AudioClip playing;
		public bool isPlaying;

		public void Play() { PlayOneShot(clip); }
		public void PlayOneShot(AudioClip audioClip) { playing = audioClip; isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = playing != null; }
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public bool flipY;
	}

	public class Collider2D : Behaviour { }

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		// An impulse on a body of mass 1.
		public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }
	}

	public class Camera : Behaviour {
		public int pixelWidth = 800, pixelHeight = 480;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
		public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public Image image;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() => active;

		// Destroys the loaded scene's objects; the host builds the named scene's on sceneLoaded.
		public static void LoadScene(string sceneName) {
			// Loading finishes inside this call, unlike Unity, where the new scene is ready only
			// in the next frame. Every object is destroyed, with no way to keep one across scenes.
			foreach (var g in Object.all.ToList()) Object.Destroy(g);
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke(active, LoadSceneMode.Single);
		}
	}
}
