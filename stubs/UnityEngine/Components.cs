// Stand-in for the Unity engine's built-in components and assets. Nothing is rendered, played or
// simulated; each keeps the state the scripts read. CharacterController.Move moves its transform over
// flat ground at y = 0; Animation keeps a state per clip name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class Texture : Object
	{
		/// <summary>
		/// Every texture here is 64 by 64 pixels, while in Unity width and height come from the
		/// image, so sizes drawn from them differ.
		/// </summary>
		public int width = 64, height = 64;
	}
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object { }
	public class Material : Object { }
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
		public bool loop, playOnAwake = true, mute;
		public bool isPlaying { get; private set; }
		void Awake() { if (playOnAwake) Play(); }
		/// <summary>
		/// Play only sets a flag that just Stop clears, so isPlaying stays true past a clip's end;
		/// in Unity a non-looping source stops playing when its clip finishes.
		/// </summary>
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public bool detectCollisions = true;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded { get; private set; }
		public CollisionFlags Move(Vector3 motion)
		{
			var p = transform.position + motion;
			var flags = CollisionFlags.None;
			if (p.y <= 0) { p.y = 0; flags = CollisionFlags.Below; }
			transform.position = p;
			isGrounded = flags == CollisionFlags.Below;
			return flags;
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, detectCollisions = true;
		public float mass = 1;
		/// <summary>
		/// Both force calls do nothing here, so bodies never move, whereas Unity applies the force
		/// to the rigidbody.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material own;
		public Material material { get => own ??= new Material(); set => own = value; }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class Camera : Behaviour { }

	public class GUIText : Behaviour
	{
		public string text = "";
		public Vector2 pixelOffset;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Rect pixelInset;
		// The rect on the screen: the transform's viewport position plus the pixel inset.
		public bool HitTest(Vector3 screenPosition)
		{
			var p = transform.position;
			var r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && r.Contains(screenPosition);
		}
	}

	public class AnimationCurve
	{
		public float start, end, startValue, endValue;
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve { start = timeStart, startValue = valueStart, end = timeEnd, endValue = valueEnd };
	}

	public class AnimationClip : Object
	{
		public WrapMode wrapMode;
		public float length;
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => length = Math.Max(length, curve.end);
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1, weight;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public List<Transform> mixingTransforms = new List<Transform>();
		public void AddMixingTransform(Transform mix) => mixingTransforms.Add(mix);
	}

	// Play and CrossFade make a state the playing one with weight 1; the others on its layer stop.
	public class Animation : Behaviour, IEnumerable
	{
		public WrapMode wrapMode;
		public AnimationClip clip;
		public List<AnimationState> states = new List<AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				var s = states.FirstOrDefault(x => x.name == name);
				// An unknown name adds a new state with an empty clip instead of giving null as
				// Unity does, so IsPlaying, Play and Stop accept any name.
				if (s == null) states.Add(s = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode });
				return s;
			}
		}
		public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
		public bool isPlaying => states.Any(s => s.enabled);
		public bool IsPlaying(string name) => this[name].enabled;

		public void AddClip(AnimationClip clip, string newName)
		{
			var s = this[newName];
			s.clip = clip;
		}

		public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
		{
			var s = this[animation];
			foreach (var other in states.Where(o => o != s && (mode == PlayMode.StopAll || o.layer == s.layer)))
			{
				other.enabled = false;
				other.weight = 0;
			}
			s.enabled = true;
			s.weight = 1;
			return true;
		}
		public bool Play() => clip != null && Play(clip.name);
		/// <summary>
		/// There is no blend here: the state takes full weight at once, while Unity fades the
		/// weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer)
		{
			var s = this[animation];
			if (s.enabled && s.weight >= 1) return;
			Play(animation, mode);
		}
		/// <summary>
		/// The clip starts at once and stops its layer, where Unity queues it to start after the
		/// others end.
		/// </summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers)
		{
			Play(animation);
			return this[animation];
		}
		public void Stop()
		{
			foreach (var s in states) { s.enabled = false; s.weight = 0; }
		}
		public void Stop(string name)
		{
			var s = this[name];
			s.enabled = false;
			s.weight = 0;
		}
	}
}

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
	}
}
