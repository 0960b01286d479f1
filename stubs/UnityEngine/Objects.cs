// Engine stand-in (not the engine): the scene graph. GameObjects with their components, transforms through
// the parent chain, lookup by name, path and tag, Instantiate, Destroy and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		/// <summary>Copies a GameObject with its children and components into the scene; given a component,
		/// copies its GameObject and returns the matching component of the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Copy(source, null);
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is Component ? copy.components[source.components.IndexOf((Component)original)] : copy;
		}

		static GameObject Copy(GameObject source, Transform parent) {
			GameObject copy = new GameObject(source.name) { tag = source.tag };
			copy.transform.parent = parent;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip(1)) {
				// A shallow field copy: references a script holds to other objects keep pointing
				// at the originals, whereas Unity's Instantiate remaps references inside the
				// copied hierarchy to the copies.
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform);
			return copy;
		}

		/// <summary>Marks the object at once; the engine drops it at the end of the frame.</summary>
		public static void Destroy(Object obj) {
			if (obj == null) return;
			Engine.doomed.Add(obj);
			obj.destroyed = true;
			if (obj is GameObject go) foreach (Transform child in go.transform) Destroy(child.gameObject);
		}

		public static void DontDestroyOnLoad(Object target) {
			Engine.kept.Add(target as GameObject ?? ((Component)target).gameObject);
		}
	}

	public sealed class GameObject : Object {
		/// <summary>
		/// Any string is accepted here, unlike Unity, whose tag setter throws for a tag that is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public HingeJoint hingeJoint { get { return GetComponent<HingeJoint>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return GetComponents<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() where T : Component {
			// Components marked by Destroy drop out at once here; Unity keeps returning them until
			// the end of the frame.
			return components.OfType<T>().Where(c => !c.destroyed).ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component {
			T own = GetComponent<T>();
			if (own != null) return own;
			foreach (Transform child in transform) {
				T found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>Calls the named method on every script of this object; a value goes to a method that takes one.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			// The options argument is never used here, whereas Unity with RequireReceiver reports
			// an error when no script has the method.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) {
				if (!b.destroyed) Engine.Send(b, methodName, value);
			}
		}

		/// <summary>A name, or a path of names from an object down through its children ("Levels/Level1/Root").</summary>
		public static GameObject Find(string name) {
			string[] path = name.Split('/');
			foreach (GameObject go in Engine.Live()) {
				if (go.name != path[0]) continue;
				Transform t = go.transform;
				for (int i = 1; i < path.Length && t != null; i++) t = t.FindChild(path[i]);
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return Engine.Live().FirstOrDefault(go => go.tag == tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Live().Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }
		public HingeJoint hingeJoint { get { return gameObject.hingeJoint; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	/// <summary>A script. The engine calls its messages by name (see Engine.Send).</summary>
	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }

		public void StartCoroutine(string methodName) { Engine.Send(this, methodName, null); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.repeats.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.now + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName) {
			Engine.repeats.RemoveAll(r => r.owner == this && r.method == methodName);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>Position, rotation and scale, local to the parent; world values go through the parent chain.</summary>
	public class Transform : Component, IEnumerable {
		Transform parentField;
		readonly List<Transform> children = new List<Transform>();
		Quaternion localRotationField = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		internal Quaternion localRotation {
			get { return localRotationField; }
			set { localRotationField = value.Normalized(); }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentField; }
			// Only position and rotation are carried over; Unity's parent setter also adjusts the
			// local scale so that the world scale stays the same.
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentField != null) parentField.children.Remove(this);
				parentField = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value.Normalized(); }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		Vector3 TransformPoint(Vector3 p) {
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent == null ? q : parent.TransformPoint(q);
		}

		Vector3 InverseTransformPoint(Vector3 p) {
			Vector3 q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
			for (int i = 0; i < 3; i++) q[i] = localScale[i] == 0 ? 0 : q[i] / localScale[i];
			return q;
		}

		/// <summary>A box in this transform's space, as the world-space box around its eight corners.</summary>
		internal Bounds WorldBox(Vector3 center, Vector3 size) {
			Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = min * -1;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = TransformPoint(center + Vector3.Scale(size / 2f, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
				for (int a = 0; a < 3; a++) { min[a] = Math.Min(min[a], corner[a]); max[a] = Math.Max(max[a], corner[a]); }
			}
			return new Bounds((min + max) / 2f, max - min);
		}

		public Transform FindChild(string name) {
			return children.FirstOrDefault(c => c.name == name && !c.destroyed && !c.gameObject.destroyed);
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
