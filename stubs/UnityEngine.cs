// Stand-in for the Unity engine, which can't be had here: only the members that the scripts call,
// and what Unity does for a scene (Engine; SendMessage for physics events). Nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name;

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : GameObject {
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (T)copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// Making an object inactive stops the coroutines of its scripts and of its children's.
		public void SetActive(bool value) {
			activeSelf = value;
			Engine.routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		// Calls the named method on every script of this object, as Unity delivers OnTriggerEnter.
		public void SendMessage(string methodName, object value) {
			foreach (var script in components.OfType<MonoBehaviour>().ToArray())
				script.Call(methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs the coroutine up to its first yield at once; Engine.Frame runs the rest.
		public void StartCoroutine(IEnumerator routine) {
			var r = new Engine.Routine { owner = this, steps = routine };
			if (r.Step()) Engine.routines.Add(r);
		}

		public static void print(object message) => System.Diagnostics.Trace.WriteLine(message);

		internal void Call(string methodName, params object[] args) {
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args.Take(method.GetParameters().Length).ToArray(), null);
		}
	}

	public class Transform : Component {
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		// Setting parent keeps the world position and rotation.
		public Transform parent {
			get => parentTransform;
			set { var p = position; var r = rotation; parentTransform = value; position = p; rotation = r; }
		}
		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		// Moves along the object's own axes.
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => new N.Vector3(x, y, z).Length();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() { return System.FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }
	}

	public struct Quaternion {
		N.Quaternion q;
		Quaternion(N.Quaternion q) => this.q = q;
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		// Turns the z axis toward forward, keeping y up; a zero vector gives identity.
		public static Quaternion LookRotation(Vector3 forward) {
			float length = forward.magnitude;
			if (length == 0) return identity;
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll((float)System.Math.Atan2(forward.x, forward.z), -(float)System.Math.Asin(forward.y / length), 0));
		}
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, System.Math.Clamp(t, 0, 1)));
		public static Quaternion Inverse(Quaternion r) => new Quaternion(N.Quaternion.Inverse(r.q));
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
		public static Vector3 operator *(Quaternion r, Vector3 v) {
			var p = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), r.q);
			return new Vector3(p.X, p.Y, p.Z);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		// Never returns max.
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Application {
		// Scenes are not written: what was asked for is recorded.
		public static int levelRequested = -1;
		public static string openedURL;
		public static void LoadLevel(int index) => levelRequested = index;
		public static void OpenURL(string url) => openedURL = url;
	}

	// Waits in scaled time: at Time.timeScale 0 it never ends.
	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Animation : Behaviour {
		public string playing;
		public bool Play(string animation) { playing = animation; return true; }
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public void Play() => isPlaying = true;
	}

	public class AudioListener : Behaviour { }
	public class Collider : Component { }
	public class Collision { public GameObject gameObject; }

	public class PlayerPrefs {
		static Dictionary<string, int> saved = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => saved.TryGetValue(key, out int value) ? value : defaultValue;
		public static void SetInt(string key, int value) { saved[key] = value; }
	}

	// What Unity does for a scene: a fresh scene, and one frame at a time.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float until;
			public bool Step() {
				if (!steps.MoveNext()) return false;
				var wait = steps.Current as WaitForSeconds;
				until = Time.time + (wait == null ? 0 : wait.seconds);
				return true;
			}
		}

		public static void NewScene() {
			objects.Clear();
			routines.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Application.levelRequested = -1;
		}

		// One frame of realSeconds: Start for scripts not yet started (a disabled one when it is
		// first enabled), then Update, then the coroutines whose wait is over.
		public static void Frame(float realSeconds = 0.02f) {
			Time.deltaTime = realSeconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();
			foreach (var script in scripts.Where(s => !s.started)) {
				script.started = true;
				script.Call("Start");
			}
			foreach (var script in scripts.Where(s => s.enabled && s.gameObject.activeInHierarchy))
				script.Call("Update");
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && Time.time >= r.until && !r.Step()) routines.Remove(r);
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}
