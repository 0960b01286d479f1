// Engine stand-in (not the engine): the built-in components that the scripts use. Nothing is drawn or
// heard, and no body is simulated: masses, joints and centres of mass are only stored. Colliders are
// boxes, cameras orthographic along +z with one world unit to a screen pixel, and animations are named
// clips with lengths that play and queue in time.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum WrapMode { Default, Once }
	public enum QueueMode { CompleteOthers }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds { get { return transform.WorldBox(center, size); } }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 centerOfMass;
	}

	public class Joint : Component {
		public Rigidbody connectedBody;
	}

	public class FixedJoint : Joint {
	}

	public class HingeJoint : Joint {
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class GUISkin : Object {
	}

	public class Camera : Behaviour {
		/// <summary>The enabled camera on the object tagged MainCamera.</summary>
		public static Camera main {
			get {
				return Engine.Live().Where(go => go.tag == "MainCamera").Select(go => go.camera)
					.FirstOrDefault(c => c != null && c.enabled);
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 p = transform.position;
			return new Vector3(p.x + position.x - Screen.width / 2, p.y + position.y - Screen.height / 2, p.z + position.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 p = ScreenToWorldPoint(position);
			return new Ray(new Vector3(p.x, p.y, transform.position.z), new Vector3(0, 0, 1));
		}
	}

	public class Light : Behaviour {
		public float range = 10;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class ParticleEmitter : Component {
		public bool emit = true;
	}

	public class AudioClip : Object {
	}

	/// <summary>Makes no sound; isPlaying tells that Play was called.</summary>
	public class AudioSource : Behaviour {
		public bool isPlaying;

		public void Play() { isPlaying = true; }

		public void PlayOneShot(AudioClip clip) { }
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public float length;
	}

	/// <summary>Named clips; playing is the clip that plays now, or the last one that did.</summary>
	public class Animation : Behaviour {
		public AnimationClip clip;
		public WrapMode wrapMode;
		public string playing;
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<string> queue = new List<string>();
		float time;

		public AnimationState this[string name] { get { return states.GetValueOrDefault(name); } }

		public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }

		public void Play() { Play(clip.name); }

		public void Play(string animation) {
			queue.Clear();
			playing = animation;
			time = 0;
		}

		public void CrossFade(string animation) { Play(animation); }

		/// <summary>Starts when the clip before it ends, or now if none plays.</summary>
		public void PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers) {
			if (Ended()) Play(animation);
			else this.queue.Add(animation);
		}

		bool Ended() { return playing == null || time >= (this[playing]?.length ?? 0); }

		internal void Advance(float deltaTime) {
			time += deltaTime;
			if (queue.Count > 0 && Ended()) {
				playing = queue[0];
				queue.RemoveAt(0);
				time = 0;
			}
		}
	}
}
