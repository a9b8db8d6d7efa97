// Stand-in for the Unity engine's components and assets: the state the scripts set and read.
// Physics has no solver: bodies fall and move by their velocity; the host delivers the contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
			velocity += force * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime) / mass;

		public void AddRelativeForce(Vector2 force) => AddForce(transform.rotation * force);

		internal void Step()
		{
			velocity += new Vector2(0, -9.81f) * Time.fixedDeltaTime;
			transform.position += (Vector3)(velocity * Time.fixedDeltaTime);
		}
	}

	public class BoxCollider2D : Behaviour { }

	public class Collision2D
	{
		/// <summary>The other object of the contact.</summary>
		public GameObject gameObject;
	}

	public class Collision { }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Animator : Behaviour
	{
		// Made on first use, so a clone of a prefab gets its own.
		Dictionary<string, bool> bools;

		public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;
		public bool GetBool(string name) => bools != null && bools.TryGetValue(name, out var value) && value;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		/// <summary>A disabled source does not play.</summary>
		public void Play() => isPlaying = enabled;
	}

	public class Sprite : Object
	{
		public Bounds bounds;

		public Sprite() { }

		/// <summary>A blank sprite of a size in units, for the host's scenes.</summary>
		public Sprite(string name, Vector2 size)
		{
			this.name = name;
			bounds.size = size;
		}
	}

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class LineRenderer : Component
	{
		Vector3[] positions = new Vector3[0];

		public int positionCount => positions.Length;
		public void SetVertexCount(int count) => Array.Resize(ref positions, count);
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
	}
}
