// Stand-in for Unity's built-in components and assets: physics bodies and colliders (no
// collision detection), Animator (records parameters), AudioSource (keeps its state), renderers,
// particles and the camera. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Material : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>Clips started with PlayOneShot, in order.</summary>
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// In this stub isPlaying stays true until Stop is called, unlike Unity, where it turns
		/// false once a non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip oneShot) { oneShots.Add(oneShot); }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { oneShots.Add(oneShot); }
	}

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float gravityScale = 1f;

		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			// In Force mode this stub adds the force times 0.02 and ignores mass, whereas Unity
			// divides by the body's mass and scales by the fixed time step.
			velocity += mode == ForceMode2D.Impulse ? force : force * 0.02f;
		}
		public void AddRelativeForce(Vector2 force) { AddForce((Vector2)(transform.rotation * (Vector3)force)); }
		public void AddRelativeForce(Vector2 force, ForceMode2D mode) { AddForce((Vector2)(transform.rotation * (Vector3)force), mode); }

		internal void Step(float dt)
		{
			if (dt <= 0) return;
			velocity += new Vector2(0, -9.81f) * gravityScale * dt;
			transform.position += (Vector3)(velocity * dt);
			if (angularVelocity != 0) transform.Rotate(0, 0, angularVelocity * dt);
		}
	}

	public struct Bounds
	{
		public Vector3 center, extents;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }
		public Vector3 size { get { return extents * 2; } }
		public Vector3 min { get { return center - extents; } }
		public Vector3 max { get { return center + extents; } }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		public virtual Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.zero); } }
		/// <summary>No contact solver here: two colliders touch when their bounds overlap.</summary>
		public bool IsTouching(Collider2D other)
		{
			Bounds a = bounds, b = other.bounds;
			return a.min.x <= b.max.x && b.min.x <= a.max.x && a.min.y <= b.max.y && b.min.y <= a.max.y;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public override Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, Vector3.one * radius * 2); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, (Vector3)size); } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public Vector2 size = Vector2.one;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale((Vector3)size, transform.lossyScale)); } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;
		public EmissionModule emission = new EmissionModule();
		public ShapeModule shape = new ShapeModule();
		public int emitted;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Emit(int count) { emitted += count; }

		public class EmissionModule { public bool enabled = true; public MinMaxCurve rate = new MinMaxCurve(); }
		public struct MinMaxCurve { public float constantMin, constantMax; }
		public class ShapeModule { public float radius = 1f; public float angle; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go ? go.GetComponent<Camera>() : null;
			}
		}

		/// <summary>Pixels to world units, linearly through orthographicSize around the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// This stub maps linearly for an orthographic camera only, unlike Unity, which also
			// handles perspective projection.
			float unitsPerPixel = orthographicSize * 2f / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float pixelsPerUnit = Screen.height / (orthographicSize * 2f);
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * pixelsPerUnit + Screen.width / 2f, (p.y - c.y) * pixelsPerUnit + Screen.height / 2f, p.z);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public struct AnimatorStateInfo
	{
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class ScriptableObject : Object { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		/// <summary>Triggers set, in order (the host reads them; nothing plays).</summary>
		public readonly List<string> triggers = new List<string>();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
		static readonly Dictionary<int, string> hashNames = new Dictionary<int, string>();

		public static int StringToHash(string name)
		{
			// This stub uses string.GetHashCode, so the ids differ from those Unity's StringToHash
			// produces.
			int hash = name.GetHashCode();
			hashNames[hash] = name;
			return hash;
		}
		static string NameOf(int id) { return hashNames.TryGetValue(id, out string n) ? n : id.ToString(); }

		public void SetTrigger(string name) { triggers.Add(name); }
		public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		public T GetBehaviour<T>() where T : StateMachineBehaviour { return behaviours.Find(b => b is T) as T; }
	}
}
