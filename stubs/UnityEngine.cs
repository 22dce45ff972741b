// Stand-in for the Unity engine: the members that the game's scripts call, on plain in-memory objects, and the
// player loop (Engine) that the host drives. Nothing is rendered or heard: Gizmos and AudioSource print a line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x}, {y}, {z})";
	}

	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public static Color red => new Color(1f, 0f, 0f);
		public static Color green => new Color(0f, 1f, 0f);
		public static Color blue => new Color(0f, 0f, 1f);
		public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
	}

	public enum KeyCode { Escape = 27 }

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = (original as GameObject ?? ((Component)original).gameObject).Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake();
			return clone;
		}

		/// <summary>
		/// Only a GameObject is removed, at once and together with its children, and a component
		/// passed here is ignored. Unity instead removes a component and destroys objects at the
		/// end of the frame.
		/// </summary>
		public static void Destroy(Object obj) {
			(obj as GameObject)?.transform.Detach();
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(transform);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() => Tree().SelectMany(g => g.components.OfType<T>()).ToArray();

		public void SetActive(bool value) { activeSelf = value; }

		/// <summary>
		/// A message with no receiver is dropped silently here, unlike Unity's default, which logs
		/// an error.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(behaviour, methodName, value);
		}

		public static GameObject Find(string name) => Engine.Scene().FirstOrDefault(g => g.name == name);

		/// <summary>
		/// Any tag matches here, whereas Unity throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Scene().FirstOrDefault(g => g.tag == tag);

		// this object and its descendants, in hierarchy order, leaving out the inactive ones
		internal IEnumerable<GameObject> Tree() => activeSelf ? transform.children.ToArray().SelectMany(c => c.gameObject.Tree()).Prepend(this) : Enumerable.Empty<GameObject>();

		internal GameObject Clone(Transform parent) {
			GameObject clone = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.rotation = transform.rotation;
			foreach (Component component in components.Where(c => c != transform)) clone.components.Add(component.Clone(clone));
			foreach (Transform child in transform.children) child.gameObject.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal Component Clone(GameObject owner) {
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation;

		public Transform parent {
			get => parentTransform;
			set { Detach(); parentTransform = value; (value?.children ?? Engine.roots).Add(this); }
		}

		/// <summary>
		/// Only the parents' offsets add up here, whereas Unity also applies the parents' rotation
		/// and scale.
		/// </summary>
		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>
		/// Only a direct child's name is matched here, whereas Unity's Find also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

		internal void Detach() { (parentTransform?.children ?? Engine.roots).Remove(this); }
	}

	public class MonoBehaviour : Component {
		internal bool awake, started;
		private List<(IEnumerator routine, float resumeAt)> routines;

		/// <summary>
		/// A routine started during Update, or one yielding null, resumes in the same frame's
		/// coroutine pass here, whereas Unity resumes it in the next frame.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (!routine.MoveNext()) return;
			routines ??= new List<(IEnumerator, float)>();
			routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0f)));
		}

		internal void ResumeCoroutines() {
			if (routines == null) return;
			foreach (var waiting in routines.ToArray()) {
				if (Time.time < waiting.resumeAt) continue;
				routines.Remove(waiting);
				StartCoroutine(waiting.routine);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Collider : Component { }

	public class Light : Component {
		public Color color;
		public float shadowStrength;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public float pitch = 1f;
		public void PlayOneShot(AudioClip clip) { Console.WriteLine($"sound: {clip.name}, pitch {pitch}"); }
	}

	public static class Gizmos {
		public static Color color;
		public static void DrawSphere(Vector3 center, float radius) { Console.WriteLine($"gizmo: sphere {color} at {center}, radius {radius}"); }
	}

	public static class RenderSettings {
		public static Color ambientSkyColor, fogColor;
		public static bool fog = true;
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(string name) { Engine.Load(name); }
	}

	public static class Resources {
		// the assets under Resources/, filled by the host
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
	}

	// kept in memory for the run
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Mathf {
		public static int Max(int a, int b) => Math.Max(a, b);
	}

	// The player loop that Unity runs; the host registers the scenes, presses keys and runs the frames.
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		private static bool inFrame;
		private static string pendingScene;

		// the key is down in the next frame
		public static void Press(KeyCode key) { keys.Add(key); }

		// takes an object out of the scene, as an asset that is instantiated from
		public static GameObject Prefab(GameObject asset) { asset.transform.Detach(); return asset; }

		public static void RunFrame(float seconds = 0.02f) {
			inFrame = true;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Wake();
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started)) {
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			// FixedUpdate runs once per frame here, whatever the frame's length, unlike Unity's
			// fixed timestep.
			foreach (string message in new[] { "FixedUpdate", "Update" }) {
				foreach (MonoBehaviour behaviour in Behaviours()) Send(behaviour, message);
			}
			foreach (MonoBehaviour behaviour in Behaviours()) behaviour.ResumeCoroutines();
			keys.Clear();
			inFrame = false;
			if (pendingScene != null) Load(pendingScene);
		}

		internal static void Load(string name) {
			if (inFrame) {
				pendingScene = name;
				return;
			}
			pendingScene = null;
			// The old objects get only OnDisable here, whereas Unity also sends them OnDestroy.
			foreach (MonoBehaviour behaviour in Behaviours()) Send(behaviour, "OnDisable");
			roots.Clear();
			Application.loadedLevelName = name;
			scenes[name]();
			Wake();
		}

		internal static void Wake() {
			foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awake)) {
				behaviour.awake = true;
				Send(behaviour, "Awake");
				Send(behaviour, "OnEnable");
			}
		}

		internal static IEnumerable<GameObject> Scene() => roots.ToArray().SelectMany(t => t.gameObject.Tree());

		private static MonoBehaviour[] Behaviours() => Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

		internal static void Send(MonoBehaviour behaviour, string methodName, object value = null) {
			MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}
