// Engine stand-in (not the engine): the frame loop that the host drives, the messages it sends to
// scripts, coroutines and invokes, the physics stand-in (box overlaps, raycasts, mouse-over, particle
// hits), input set by the host, scene loading, resources and logging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double wake; public int frame; }
		internal class Repeat { public MonoBehaviour owner; public string method; public double next; public float rate; }

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Repeat> repeats = new List<Repeat>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<(Type, string), MethodInfo[]> messages = new Dictionary<(Type, string), MethodInfo[]>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Collider hovered;
		internal static double now;
		static int frame;

		internal static IEnumerable<GameObject> Live() { return scene.Where(go => !go.destroyed); }

		static bool Alive(Component c) { return !c.destroyed && !c.gameObject.destroyed; }

		/// <summary>Takes the object out of the scene: it is a prefab, kept for Instantiate.</summary>
		public static void Prefab(GameObject go) {
			scene.Remove(go);
			foreach (Transform child in go.transform) Prefab(child.gameObject);
		}

		/// <summary>A fresh start on scene index: nothing is kept from before.</summary>
		public static void Start(int index) {
			kept.Clear();
			Application.pending = -1;
			Input.Clear();
			Load(index);
		}

		static void Load(int index) {
			if (index < 0 || index >= Application.levels.Length) {
				Debug.Log("Level " + index + " is not in the build: nothing loads");
				return;
			}
			foreach (GameObject go in scene.ToArray()) {
				Transform root = go.transform;
				while (root.parent != null) root = root.parent;
				if (!kept.Contains(root.gameObject)) Object.Destroy(go);
			}
			Sweep();
			touching.Clear();
			hovered = null;
			Application.levels[index]();
		}

		/// <summary>One frame, in the engine's order.</summary>
		public static void Frame() {
			frame++;
			if (Application.pending >= 0) {
				int index = Application.pending;
				Application.pending = -1;
				Load(index);
			}
			foreach (MonoBehaviour b in Scripts()) {
				if (!b.started && Alive(b)) { b.started = true; Send(b, "Start", null); }
			}
			StepPhysics();
			Call("Update");
			foreach (Repeat r in repeats.ToArray()) {
				if (repeats.Contains(r) && Alive(r.owner) && now + 1e-6 >= r.next) {
					r.next += r.rate;
					Send(r.owner, r.method, null);
				}
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.frame < frame && now + 1e-6 >= r.wake) Resume(r);
			}
			Call("LateUpdate");
			Call("OnGUI");
			foreach (GameObject go in Live().ToArray()) go.GetComponent<Animation>()?.Advance(Time.deltaTime);
			Sweep();
			Input.Clear();
			now += Time.deltaTime;
		}

		static IEnumerable<MonoBehaviour> Scripts() {
			return Live().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Call(string message) {
			foreach (MonoBehaviour b in Scripts()) {
				if (b.started && Alive(b)) Send(b, message, null);
			}
		}

		static void Sweep() {
			foreach (Object o in doomed) {
				if (o is GameObject go) {
					scene.Remove(go);
					if (go.transform.parent != null) go.transform.parent = null;
				} else if (o is Component c) {
					c.gameObject.components.Remove(c);
				}
			}
			doomed.Clear();
			routines.RemoveAll(r => !Alive(r.owner));
			repeats.RemoveAll(r => !Alive(r.owner));
		}

		/// <summary>Calls a script's method by name, found from the most derived class down to its bases, the
		/// first declaration winning. A one-parameter method gets the value (converted, so int reaches float);
		/// a parameterless one is called without it. A method that returns IEnumerator runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour b, string name, object value) {
			if (!messages.TryGetValue((b.GetType(), name), out MethodInfo[] found)) {
				found = new MethodInfo[0];
				for (Type t = b.GetType(); t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType) {
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name).ToArray();
				}
				messages[(b.GetType(), name)] = found;
			}
			MethodInfo method = found.FirstOrDefault(m => value != null && m.GetParameters().Length == 1)
				?? found.FirstOrDefault(m => m.GetParameters().Length == 0);
			if (method == null) return;
			object[] args = null;
			if (method.GetParameters().Length == 1) {
				Type type = method.GetParameters()[0].ParameterType;
				args = new[] { type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) };
			}
			try {
				if (method.Invoke(b, args) is IEnumerator routine) Run(b, routine);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		/// <summary>Runs the coroutine to its first yield now; the frame loop resumes it later.</summary>
		internal static void Run(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Resume(r);
		}

		static void Resume(Routine r) {
			try {
				if (Alive(r.owner) && r.body.MoveNext()) {
					r.frame = frame;
					r.wake = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
					return;
				}
			} catch (Exception e) {
				Console.Error.WriteLine(e);
			}
			routines.Remove(r);
		}

		internal static Collider[] Colliders() {
			return Live().Select(go => go.collider).Where(c => c != null && c.enabled).ToArray();
		}

		/// <summary>Triggers, particle hits and mouse-over, from the colliders' boxes this frame.</summary>
		internal static void StepPhysics() {
			Collider[] colliders = Colliders();
			Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
			HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					// Either box being a trigger is enough, with no Rigidbody needed, unlike
					// Unity, which also needs a Rigidbody on one of the two; non-trigger pairs get
					// no collision messages here.
					if ((colliders[i].isTrigger || colliders[j].isTrigger) && Overlap(boxes[i], boxes[j])) overlaps.Add((colliders[i], colliders[j]));
				}
			}
			foreach ((Collider a, Collider b) in overlaps.Where(p => !touching.Contains(p))) {
				a.gameObject.SendMessage("OnTriggerEnter", b);
				b.gameObject.SendMessage("OnTriggerEnter", a);
			}
			foreach ((Collider a, Collider b) in touching.Where(p => !overlaps.Contains(p) && Alive(p.Item1) && Alive(p.Item2))) {
				a.gameObject.SendMessage("OnTriggerExit", b);
				b.gameObject.SendMessage("OnTriggerExit", a);
			}
			touching = overlaps;

			foreach (ParticleEmitter e in Live().Select(go => go.particleEmitter).Where(e => e != null && e.emit).ToArray()) {
				Vector3 p = e.transform.position;
				for (int i = 0; i < colliders.Length; i++) {
					// No particles move: every collider whose box spans the emitter's x and
					// reaches below it gets OnParticleCollision each frame, unlike Unity, which
					// reports simulated particles that strike.
					if (boxes[i].min.x <= p.x && p.x <= boxes[i].max.x && boxes[i].min.y < p.y) colliders[i].gameObject.SendMessage("OnParticleCollision", e.gameObject);
				}
			}

			Camera cam = Camera.main;
			Collider over = null;
			if (cam != null) {
				RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(Input.mousePosition), float.MaxValue);
				if (hits.Length > 0) over = hits[0].collider;
			}
			if (over != hovered) {
				if (hovered != null && Alive(hovered)) hovered.gameObject.SendMessage("OnMouseExit");
				hovered = over;
				if (over != null) over.gameObject.SendMessage("OnMouseEnter");
			}
		}

		static bool Overlap(Bounds a, Bounds b) {
			for (int i = 0; i < 3; i++) {
				if (a.max[i] < b.min[i] || b.max[i] < a.min[i]) return false;
			}
			return true;
		}
	}

	public static class Physics {
		/// <summary>Every enabled collider whose box the ray crosses within distance, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float distance) {
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Engine.Colliders()) {
				Bounds b = c.bounds;
				float near = 0, far = distance;
				for (int i = 0; i < 3 && near <= far; i++) {
					float o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (o < b.min[i] || o > b.max[i]) far = -1;
						continue;
					}
					float t1 = (b.min[i] - o) / d, t2 = (b.max[i] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) hits.Add(new RaycastHit { collider = c, distance = near });
			}
			// Sorted nearest first, while Unity promises no order for RaycastAll.
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// Each frame advances exactly 0.02 s, unlike Unity, where deltaTime is the measured last
	/// frame; Host's wait 1 thus runs 50 frames.
	/// </summary>
	public static class Time {
		/// <summary>The fixed step of every frame.</summary>
		public const float deltaTime = 0.02f;
	}

	public enum KeyCode { Space, G, LeftControl }

	/// <summary>Set by the host; a pressed key or button counts for one frame.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly bool[] down = new bool[3], held = new bool[3], up = new bool[3];

		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void PressMouse(int button) { down[button] = held[button] = true; }
		public static void ReleaseMouse(int button) { held[button] = false; up[button] = true; }

		internal static void Clear() {
			keys.Clear();
			Array.Clear(down);
			Array.Clear(up);
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed, unlike Unity, where these give the actual window size.
		/// </summary>
		public const int width = 1024, height = 768;
		public static bool showCursor;
	}

	public static class Application {
		/// <summary>The host's scene builders, by build index.</summary>
		public static Action[] levels = new Action[0];
		internal static int pending = -1;

		public static void LoadLevel(int index) { pending = index; }

		/// <summary>
		/// Loads at the next frame like LoadLevel here and returns nothing, unlike Unity, which
		/// returns an AsyncOperation.
		/// </summary>
		public static void LoadLevelAsync(int index) { pending = index; }
	}

	public static class Resources {
		/// <summary>The PNG of that name under Resources beside the program, as a texture of its size.</summary>
		public static Object Load(string path) {
			// Reads a PNG from disk and keeps only the header's width and height, no pixels,
			// unlike Unity, which loads assets built into the player.
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file)) return null;
			byte[] png = File.ReadAllBytes(file);
			int Int(int at) { return png[at] << 24 | png[at + 1] << 16 | png[at + 2] << 8 | png[at + 3]; }
			return new Texture2D(Int(16), Int(20)) { name = Path.GetFileName(path) };
		}
	}

	public static class GUI {
		public static GUISkin skin;

		/// <summary>
		/// Draws nothing, unlike Unity, which draws the image in the rectangle.
		/// </summary>
		public static void Label(Rect position, Texture image) { }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
