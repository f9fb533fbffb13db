// Stand-in for the Unity engine (not Unity's code): animation, navigation, audio, physics and render components.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<int, bool> bools = new Dictionary<int, bool>();
		Dictionary<int, float> floats = new Dictionary<int, float>();
		static readonly Dictionary<int, string> names = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			unchecked
			{
				int h = (int)2166136261;
				foreach (char ch in name) h = (h ^ ch) * 16777619;
				names[h] = name;
				return h;
			}
		}

		public void SetBool(string name, bool value) { bools[StringToHash(name)] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(StringToHash(name), out v) && v; }
		public void SetFloat(string name, float value) { floats[StringToHash(name)] = value; }
		public float GetFloat(string name) { return GetFloat(StringToHash(name)); }
		public float GetFloat(int id) { float v; return floats.TryGetValue(id, out v) ? v : 0f; }

		/// <summary>Eases the value toward the target, reaching it over about dampTime.</summary>
		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(id);
			float k = dampTime <= 0f ? 1f : Math.Min(1f, deltaTime / dampTime);
			floats[id] = current + (value - current) * k;
		}

		/// <summary>A state named N is current while the bool "isN" is true.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(this); }

		internal override void OnCloned()
		{
			bools = new Dictionary<int, bool>(bools);
			floats = new Dictionary<int, float>(floats);
		}
	}

	public struct AnimatorStateInfo
	{
		readonly Animator animator;
		internal AnimatorStateInfo(Animator animator) { this.animator = animator; }
		public bool IsName(string name) { return animator.GetBool("is" + name); }
	}

	public class AnimationState
	{
		public float length = 1f;
	}

	/// <summary>Legacy animation: Play records the clip.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string playing;

		public void Play(string clip) { playing = clip; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}

		internal override void OnCloned() { states = new Dictionary<string, AnimationState>(states); }
	}

	public enum NavMeshPathStatus { PathComplete }

	/// <summary>Moves its transform straight toward the destination at speed, until it is within stoppingDistance.</summary>
	public class NavMeshAgent : Behaviour
	{
		bool hasDestination, stopped;
		Vector3 target;

		public float speed = 3.5f;
		public float stoppingDistance;
		/// <summary>
		/// This stub computes no path, so pathPending is always false and the status always
		/// complete. Unity's agent can report a pending or partial path.
		/// </summary>
		public bool pathPending { get { return false; } }
		public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

		public Vector3 destination { get { return target; } set { SetDestination(value); } }

		public bool SetDestination(Vector3 target)
		{
			this.target = target;
			hasDestination = true;
			return true;
		}

		public float remainingDistance
		{
			get { return hasDestination ? Vector3.Distance(Flat(transform.position), Flat(target)) : Mathf.Infinity; }
		}

		static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0, v.z); }

		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Step(float dt)
		{
			if (!hasDestination || stopped) return;
			Vector3 d = Flat(target) - Flat(transform.position);
			float left = d.magnitude, step = speed * dt;
			if (left <= stoppingDistance) return;
			Vector3 pos = transform.position;
			if (left <= step) { transform.position = new Vector3(target.x, pos.y, target.z); return; }
			Vector3 move = d.normalized * step;
			transform.position = new Vector3(pos.x + move.x, pos.y, pos.z + move.z);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; 0 plays until stopped.</summary>
		public float length;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		double startedAt;

		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public float volume = 1f;
		public bool mute;

		public void Play() { playing = true; startedAt = Engine.realTime; }
		public void Stop() { playing = false; }

		public bool isPlaying
		{
			get
			{
				if (!playing) return false;
				if (clip != null && clip.length > 0 && !loop && Engine.realTime - startedAt >= clip.length) playing = false;
				return playing;
			}
		}
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Renderer : Component
	{
		Material[] list = { new Material() };

		public bool enabled = true;
		public Material material { get { return list[0]; } set { list[0] = value; } }
		/// <summary>A copy of the renderer's materials, as in Unity.</summary>
		public Material[] materials { get { return (Material[])list.Clone(); } set { list = (Material[])value.Clone(); } }

		internal override void OnCloned() { list = list.Select(m => new Material { name = m.name, color = m.color }).ToArray(); }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class Rigidbody : Component
	{
		public bool isKinematic;
		/// <summary>The sum of the forces added.</summary>
		public Vector3 force;
		/// <summary>
		/// Forces are only summed here and move nothing. Unity applies them to the body's velocity.
		/// </summary>
		public void AddForce(Vector3 f) { force = force + f; }
	}

	/// <summary>A sphere of the given radius at the object's position.</summary>
	public class Collider : Component
	{
		/// <summary>
		/// Unity's base Collider class has no radius. In this stub, every derived collider,
		/// CapsuleCollider and CharacterController included, shares this one field.
		/// </summary>
		public float radius = 0.5f;
		public bool isTrigger;
		public bool enabled = true;
	}

	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider
	{
		public void Move(Vector3 motion) { transform.position = transform.position + motion; }
	}

	public class Collision
	{
		internal Collision() { }
	}
}
