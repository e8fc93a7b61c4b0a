// Stand-in for the Unity 4 engine, which can't be had here. It is not the engine: it holds only the
// members that the game's scripts and the example's host call, on a plain frame loop with a fixed
// step, and prints what a player would see or hear when it changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		/// <summary>Keeps the object, or the object of a component, across level loads.</summary>
		public static void DontDestroyOnLoad(Object target) {
			Component component = target as Component;
			(component != null ? component.gameObject : (GameObject) target).kept = true;
		}

		/// <summary>
		/// Takes effect at once, sending OnDisable and OnDestroy to a behaviour and removing
		/// children and components first; Unity instead destroys the object after the current
		/// frame's updates.
		/// </summary>
		public static void Destroy(Object target) {
			Component component = target as Component;
			if (component != null) {
				if (component is MonoBehaviour) {
					Engine.Call((MonoBehaviour) component, "OnDisable");
					Engine.Call((MonoBehaviour) component, "OnDestroy");
				}
				component.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject) target;
			foreach (Transform child in gameObject.transform.children.ToList()) Destroy(child.gameObject);
			foreach (Component part in gameObject.components.ToList()) Destroy(part);
			gameObject.destroyed = true;
			Engine.objects.Remove(gameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal bool kept;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		/// <summary>
		/// Awake and OnEnable run at once here even on an inactive object, whereas Unity holds them
		/// back until that object becomes active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.name = name;
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null) {
				Engine.Call(behaviour, "Awake");
				Engine.Call(behaviour, "OnEnable");
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// No OnEnable or OnDisable reaches the object's behaviours here, unlike Unity, which sends
		/// them when the active state changes.
		/// </summary>
		public void SetActive(bool value) {
			if (value != activeSelf) Engine.Say(this, value ? "shown" : "hidden");
			activeSelf = value;
		}

		public void SendMessage(string methodName) {
			SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options) {
			SendMessage(methodName, null, options);
		}

		/// <summary>Calls the method of that name, of any visibility, on each behaviour of the object.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) received |= Engine.Call(behaviour, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Engine.Log("error: SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) {
			Engine.Log(message.ToString());
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.StartCoroutine(this, routine);
		}
	}

	public class Transform : Component {
		public Vector3 position, eulerAngles, localScale = new Vector3(1, 1, 1);
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			// Setting null throws here, while Unity unparents; the child also stays in its old
			// parent's children, and its position does not follow its parent's moves as it would
			// in Unity.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(child => child.name == name);
		}
	}

	public class Camera : Component {
		/// <summary>Perspective from the camera's position looking along +z, with a 60 degree field of view.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 point) {
			float halfHeight = point.z * (float) Math.Tan(Math.PI / 6), halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + new Vector3((point.x / Screen.width * 2 - 1) * halfWidth, (point.y / Screen.height * 2 - 1) * halfHeight, point.z);
		}
	}

	public class Renderer : Component {
		public Material material;

		public Renderer() {
			material = new Material(this);
		}
	}

	public class Material {
		Renderer renderer;
		Color shown = new Color(1, 1, 1, 1);

		internal Material(Renderer renderer) {
			this.renderer = renderer;
		}

		public Color color {
			get { return shown; }
			set {
				if (!value.Equals(shown)) Engine.Say(renderer.gameObject, "colour " + value);
				shown = value;
			}
		}
	}

	/// <summary>A box of the given size around the object's position.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Rigidbody : Component {
	}

	public class Collision {
	}

	public class AudioSource : Component {
		bool playing;

		/// <summary>Plays the sound from its start, also when it was playing.</summary>
		public void Play() {
			Engine.Say(gameObject, "plays");
			playing = true;
		}

		public void Stop() {
			if (playing) Engine.Say(gameObject, "stops");
			playing = false;
		}
	}

	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() {
			return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})");
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		/// <summary>
		/// Unity prints a colour as RGBA with three decimals; this prints the bare numbers, e.g.
		/// (1, 0, 0, 1), the form the tests match.
		/// </summary>
		public override string ToString() {
			return FormattableString.Invariant($"({r}, {g}, {b}, {a})");
		}
	}

	public static class Mathf {
		public static float Sqrt(float f) { return (float) Math.Sqrt(f); }
		public static float Pow(float f, float p) { return (float) Math.Pow(f, p); }
		public static int FloorToInt(float f) { return (int) Math.Floor(f); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum KeyCode { Escape }

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int width = 800, height = 480;
		public static float dpi = 240;
		internal static int sleep = -2;

		public static int sleepTimeout {
			get { return sleep; }
			set {
				if (value != sleep) Engine.Log("screen: " + (value == SleepTimeout.NeverSleep ? "never sleeps" : "sleeps after " + value + " s"));
				sleep = value;
			}
		}
	}

	public static class Input {
		internal static KeyCode? released, releasedNow;

		/// <summary>True in the one frame after the key was released.</summary>
		public static bool GetKeyUp(KeyCode key) {
			return releasedNow == key;
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02 s, unlike Unity's measured frame time, so a wait of S seconds is S / 0.02
		/// frames and Time.time is frameCount times 0.02.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
		public static float time { get { return frameCount * deltaTime; } }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Application {
		/// <summary>The level is loaded at the end of the frame.</summary>
		public static void LoadLevel(string name) {
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url) {
			Engine.Log("url opened: " + url);
		}

		/// <summary>
		/// Only sets Engine.quit and prints once; Unity's Quit ends the player, while here the
		/// host's loop must check the flag.
		/// </summary>
		public static void Quit() {
			if (!Engine.quit) Engine.Log("application quits");
			Engine.quit = true;
		}
	}

	/// <summary>Kept as key=value lines in a text file, so the values survive a restart.</summary>
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() {
			if (!File.Exists(path)) return new Dictionary<string, string>();
			return File.ReadAllLines(path).Select(line => line.Split(new[] { '=' }, 2)).ToDictionary(pair => pair[0], pair => pair[1]);
		}

		static void Write(string key, string value) {
			Dictionary<string, string> values = Read();
			values[key] = value;
			File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
		}

		public static int GetInt(string key) {
			string value;
			return Read().TryGetValue(key, out value) ? int.Parse(value) : 0;
		}

		public static void SetInt(string key, int value) {
			Write(key, value.ToString());
		}

		public static void SetString(string key, string value) {
			Write(key, value);
		}
	}

	/// <summary>
	/// The host's side of the stand-in: scenes, the frame loop, coroutines, plain box physics and the
	/// lines printed for the player.
	/// </summary>
	public static class Engine {
		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pendingLevel;
		public static bool quit { get; internal set; }
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Ends every object and starts the engine afresh, as a new run of the app.</summary>
		public static void Reset() {
			foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToList()) Object.Destroy(gameObject);
			scenes.Clear();
			routines.Clear();
			touching.Clear();
			Time.frameCount = 0;
			quit = false;
			pendingLevel = null;
			Input.released = null;
			Screen.sleep = -2;
		}

		public static void AddScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>Every object not kept goes, then the scene's objects are made.</summary>
		public static void Load(string level) {
			foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.Destroy(gameObject);
			string kept = string.Join(", ", objects.Where(o => o.kept).Select(o => o.name));
			Log("level loaded: " + level + (kept.Length > 0 ? " (kept: " + kept + ")" : ""));
			scenes[level]();
		}

		public static GameObject Find(string name) {
			return objects.FirstOrDefault(o => o.name == name);
		}

		/// <summary>The key is pressed and released; GetKeyUp sees it in the next frame.</summary>
		public static void ReleaseKey(KeyCode key) {
			Input.released = key;
		}

		/// <summary>One frame of Time.deltaTime, on active objects only.</summary>
		public static void Step() {
			Time.frameCount++;
			Input.releasedNow = Input.released;
			Input.released = null;
			foreach (MonoBehaviour behaviour in Live()) {
				if (!behaviour.started && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy) {
					behaviour.started = true;
					Call(behaviour, "Start");
				}
			}
			Each("FixedUpdate");
			Physics();
			Each("Update");
			foreach (Routine routine in routines.ToList()) {
				if (routine.owner.destroyed) routines.Remove(routine);
				else if (routine.owner.gameObject.activeInHierarchy && routine.frame < Time.frameCount && Time.time >= routine.until - 0.001f) {
					routines.Remove(routine);
					Resume(routine);
				}
			}
			Each("LateUpdate");
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static List<MonoBehaviour> Live() {
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		static void Each(string method) {
			foreach (MonoBehaviour behaviour in Live()) {
				if (!behaviour.destroyed && behaviour.gameObject.activeInHierarchy) Call(behaviour, method);
			}
		}

		/// <summary>A pair counts only where one of the two has a Rigidbody; each start of an overlap is told.</summary>
		static void Physics() {
			List<Collider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					Vector3 distance = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
					if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
					if (Math.Abs(distance.x) >= reach.x || Math.Abs(distance.y) >= reach.y || Math.Abs(distance.z) >= reach.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					if (a.isTrigger) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
					if (b.isTrigger) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					if (a.isTrigger || b.isTrigger) continue;
					a.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
					b.gameObject.SendMessage("OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
				}
			}
			touching = now;
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Resume(new Routine { owner = owner, body = body });
		}

		static void Resume(Routine routine) {
			if (!routine.body.MoveNext()) return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = Time.time + (wait != null ? wait.seconds : 0);
			routine.frame = Time.frameCount;
			routines.Add(routine);
		}

		/// <summary>Calls a method of any visibility with no or one argument; a coroutine is started.</summary>
		internal static bool Call(MonoBehaviour behaviour, string name, object value = null) {
			string key = behaviour.GetType().FullName + "." + name;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				methods[key] = method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if (method == null) return false;
			object[] arguments = method.GetParameters().Length == 1 ? new[] { value } : null;
			IEnumerator routine = method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, arguments, null) as IEnumerator;
			if (routine != null) StartCoroutine(behaviour, routine);
			return true;
		}

		internal static void Say(GameObject gameObject, string what) {
			Log(gameObject.name + ": " + what);
		}

		internal static void Log(string line) {
			Console.WriteLine(line);
		}
	}
}
