// Stand-in for the Unity engine (UnityEngine): only the members that the scripts, the host and the tests
// call. Engine runs frames, scenes, messages, coroutines and timed Destroy as the engine does; nothing is
// rendered or simulated: audio and physics print one line for what a player would hear or see.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>
		/// The cast means only a GameObject can be destroyed here, where Unity also takes a
		/// component. The object leaves at the first frame whose time has reached Time.time plus t.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) {
			Engine.timers.Add((Time.time + t, (GameObject)obj));
		}

		/// <summary>
		/// Copies only the object's own components, each shallowly, and no children, where Unity
		/// clones the whole hierarchy. Add resets started, so each copied behaviour gets its own
		/// Start.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)");
			clone.SetActive(source.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (var c in source.components) clone.Add(c.Copy());
			return clone;
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add(target as GameObject ?? ((Component)target).gameObject);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		// A new object enters the live scene; the host takes prefabs out of Engine.live.
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.live.Add(this);
		}

		/// <summary>
		/// Only the flag changes; no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Add((Component)Activator.CreateInstance(type)); }

		internal Component Add(Component c) {
			c.gameObject = this;
			if (c is MonoBehaviour b) b.started = false;
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) { return Engine.live.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation;
		public Transform parent;
		public Vector3 localEulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
	}

	// Kept as Euler angles: nothing is turned here, rotations are only shown and eased.
	public struct Quaternion {
		public Vector3 eulerAngles;
		public static Quaternion identity { get { return new Quaternion(); } }
		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return Euler(Vector3.Lerp(a.eulerAngles, b.eulerAngles, t)); }
		public override string ToString() { return eulerAngles.ToString(); }
	}

	public static class Mathf {
		public const float Rad2Deg = (float)(180 / Math.PI);
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.02, where Unity measures each frame; the host turns seconds into frames with
		/// it.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}

	// The host sets the pointer for each frame; Down and Up hold for the one frame the button changes.
	public static class Input {
		public static Vector3 mousePosition;
		public static bool held;
		internal static bool wasHeld;
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
	}

	public static class Physics {
		// No physics is simulated, so there are no collisions to ignore.
		public static void IgnoreLayerCollision(int layer1, int layer2) { }
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Takes the first active camera in live, where Unity looks for the enabled camera tagged
		/// MainCamera.
		/// </summary>
		public static Camera main { get { return Engine.live.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }

		// No projection: a pixel is a hundredth of a unit, z units in front of the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position) { return transform.position + new Vector3(position.x / 100, position.y / 100, position.z); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
		public void Stop() { Console.WriteLine("sound stopped: " + gameObject.name); }
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public void AddRelativeForce(Vector3 force, ForceMode mode) {
			Console.WriteLine("ball kicked: rotation " + transform.rotation + ", force " + force + " " + mode + ", wind " + GetComponent<ConstantForce>().force);
		}
	}

	public class ConstantForce : Behaviour {
		public Vector3 force;
	}

	public class GUIStyle { }

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		public static Object Load(string path, Type systemTypeInstance) {
			var file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
			return file == null ? null : new TextAsset { text = File.ReadAllText(file) };
		}
	}

	// Kept in prefs.txt beside the program, so they outlive a run.
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "prefs.txt");
		static readonly Dictionary<string, string> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static int GetInt(string key) { return int.TryParse(GetString(key), out int value) ? value : 0; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out string value) ? value : ""; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
		/// <summary>
		/// Writes the file on every set, where Unity keeps changes in memory until Save or quit.
		/// </summary>
		public static void SetString(string key, string value) { prefs[key] = value; Save(); }
		public static void DeleteAll() { prefs.Clear(); Save(); }
		static void Save() { File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value)); }
	}

	public static class Application {
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index]); }
	}

	public static class QualitySettings {
		static int level = 2;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = index; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The engine's loop, driven by the host: scene loads, frames, messages, coroutines and timed Destroy.
	public static class Engine {
		public static string[] scenes;
		public static Action<string> build;
		public static List<GameObject> live = new List<GameObject>();
		internal static HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static List<(float at, GameObject go)> timers = new List<(float, GameObject)>();
		static List<(float at, MonoBehaviour owner, IEnumerator routine)> routines = new List<(float, MonoBehaviour, IEnumerator)>();
		internal static string pending;

		// A new run: nothing is kept from before, and the first scene gets no OnLevelWasLoaded.
		public static void Boot(string scene) {
			kept.Clear();
			Load(scene, false);
		}

		public static void Frame() {
			Time.time += Time.deltaTime;
			var behaviours = live.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
			foreach (var b in behaviours.Where(b => !b.started)) {
				b.started = true;
				Send(b, "Start");
			}
			foreach (var b in behaviours) if (b.gameObject.activeInHierarchy) Send(b, "Update");
			foreach (var r in routines.Where(r => r.at <= Time.time).ToList()) {
				routines.Remove(r);
				Resume(r.owner, r.routine);
			}
			foreach (var t in timers.Where(t => t.at <= Time.time).ToList()) {
				timers.Remove(t);
				Remove(t.go);
			}
			if (pending != null) Load(pending, true);
			Input.wasHeld = Input.held;
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) routines.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
		}

		static void Remove(GameObject go) {
			if (!live.Remove(go)) return;
			kept.Remove(go);
			routines.RemoveAll(r => r.owner.gameObject == go);
			foreach (var child in live.Where(o => o.transform.parent == go.transform).ToList()) Remove(child);
		}

		static void Load(string scene, bool message) {
			pending = null;
			foreach (var go in live.Except(kept).ToList()) Remove(go);
			Application.loadedLevelName = scene;
			Application.loadedLevel = Array.IndexOf(scenes, scene);
			build(scene);
			if (message) foreach (var go in live.Where(o => o.activeInHierarchy).ToList()) Send(go, "OnLevelWasLoaded", Application.loadedLevel);
		}

		// A message by name to every behaviour of the object, as SendMessage: private methods too,
		// with or without their one argument.
		public static void Send(GameObject go, string message, object arg = null) {
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList()) Send(b, message, arg);
		}

		static void Send(MonoBehaviour b, string message, object arg = null) {
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}
	}
}

namespace UnityEngine.SocialPlatforms { }
