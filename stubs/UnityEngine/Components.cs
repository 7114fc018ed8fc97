// Stand-in for the Unity engine (UnityEngine): the built-in components and asset placeholders; they keep state, nothing is simulated or drawn. Not the engine's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true, isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger, enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class BoxCollider : Collider { }

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float height = 2, radius = 0.5f;
	}

	// What the host hands to OnCollisionEnter.
	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class AnimationClip : Object
	{
		public float length;
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public float speed = 1, length;
		internal AnimationClip clip;
	}

	// Clips play on scaled time: one runs length/speed seconds, then the queued one if any.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		List<AnimationState> states = new List<AnimationState>();
		AnimationState cur, next;
		double t0;

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		// The first clip added becomes the default clip.
		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, length = clip.length, clip = clip });
			if (this.clip == null) this.clip = clip;
		}

		public AnimationClip GetClip(string name)
		{
			AnimationState s = this[name];
			return s == null ? null : s.clip;
		}

		public void Play() { Begin(states.Find(s => s.clip == clip)); }
		public void Play(string name) { Begin(this[name]); }
		public void CrossFade(string name) { Begin(this[name]); }

		public void CrossFadeQueued(string name)
		{
			if (isPlaying) next = this[name];
			else Begin(this[name]);
		}

		public void Stop() { cur = next = null; }

		public bool IsPlaying(string name) { return isPlaying && cur.name == name; }

		public bool isPlaying
		{
			get
			{
				while (cur != null && EngineHost.now - t0 >= cur.length / cur.speed - 1e-5)
				{
					t0 += cur.length / cur.speed;
					cur = next;
					next = null;
				}
				return cur != null;
			}
		}

		void Begin(AnimationState s)
		{
			if (s == null) return;
			cur = s;
			next = null;
			t0 = EngineHost.now;
		}
	}

	// Keeps the state it was told to be in; no state machine runs.
	public class Animator : Behaviour
	{
		public float speed = 1;
		public string CurrentState { get; private set; }
		public string LastTrigger { get; private set; }

		public void Play(string stateName) { CurrentState = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { CurrentState = stateName; }
		public void SetTrigger(string name) { LastTrigger = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		// Every Play and PlayOneShot, for the host to read.
		public List<AudioClip> Played = new List<AudioClip>();
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; Played.Add(clip); }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volume) { Played.Add(clip); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	// Art and sound are not rebuilt: named blank placeholders.
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return Activator.CreateInstance<T>(); }
	}
}
