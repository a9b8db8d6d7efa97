// Stand-in for the Unity engine: objects, the loaded scene, the frame loop and the engine's services,
// only as far as the scripts in src/ and the host call them. No renderer, no physics solver.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		internal virtual bool Dead => destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.Dead;
		public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// Only the object's own components are copied, each shallowly, and its children are not;
		/// Unity's Instantiate copies the whole hierarchy and accepts any Object, where this stub
		/// casts to GameObject.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var source = (GameObject)original;
			var clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.components.Clear();
			foreach (var component in source.components)
			{
				var copy = (Component)component.MemberwiseClone();
				copy.gameObject = clone;
				if (copy is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
				clone.components.Add(copy);
			}
			clone.transform = clone.GetComponent<Transform>();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			clone.SetActive(source.activeSelf);
			Engine.Wake();
			return clone;
		}

		/// <summary>
		/// The object leaves the scene at once and its children stay; Unity delays destruction to
		/// the end of the frame and destroys the children with it.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			obj.destroyed = true;
			if (obj is GameObject gameObject) Engine.Scene.Remove(gameObject);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; internal set; }
		public GameObject gameObject => this;

		/// <summary>Joins the loaded scene; the host takes a prefab back out of Engine.Scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		public T GetComponentInChildren<T>()
		{
			var found = GetComponent<T>();
			foreach (var child in Engine.Scene.Where(g => g.activeSelf && g.transform.parent == transform))
				if (found == null) found = child.GetComponentInChildren<T>();
			return found;
		}

		/// <summary>Calls the named method, private ones too, on each enabled behaviour of an active object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (var behaviour in GetComponents<MonoBehaviour>()) Engine.Send(behaviour, methodName, value);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.Scene.Where(g => g.activeSelf && g.tag == tag).ToArray();

		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		internal override bool Dead => destroyed || gameObject.Dead;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;

		public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	/// <summary>The engine's part that the host drives: the scene, one call a frame, and messages.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		/// <summary>Builds the named scene; set by the host.</summary>
		public static Action<string> LoadScene;
		internal static readonly HashSet<string> keys = new HashSet<string>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, float time)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		static int frame;

		/// <summary>The key reads as down in the next frame.</summary>
		public static void KeyDown(string key) => keys.Add(key);

		/// <summary>
		/// FixedUpdate runs exactly once a frame and Time.time advances by the fixed step; Unity
		/// may run FixedUpdate zero or several times a frame and advances time by the frame's real
		/// duration.
		/// </summary>
		public static void Frame()
		{
			Time.time = frame * Time.fixedDeltaTime;
			Wake();
			// Objects made by a Start get theirs in the same frame, before any FixedUpdate.
			MonoBehaviour[] waiting;
			while ((waiting = Behaviours().Where(b => !b.started && b.enabled).ToArray()).Length > 0)
				foreach (var behaviour in waiting)
				{
					behaviour.started = true;
					Send(behaviour, "Start");
				}
			Broadcast("FixedUpdate");
			foreach (var body in Scene.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToArray())
				body.Step();
			Broadcast("Update");
			Broadcast("OnGUI");
			foreach (var due in routines.Where(r => r.time <= Time.time + 0.001f).ToArray())
			{
				routines.Remove(due);
				if (due.owner != null) Resume(due.owner, due.routine);
			}
			keys.Clear();
			frame++;
		}

		/// <summary>Sends the message to each behaviour that has had its Start.</summary>
		public static void Broadcast(string message)
		{
			foreach (var behaviour in Behaviours())
				if (behaviour.started) Send(behaviour, message);
		}

		static MonoBehaviour[] Behaviours() =>
			Scene.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray();

		/// <summary>
		/// The new scene is built inside this call, unlike Unity, where a scene load completes in
		/// the next frame.
		/// </summary>
		internal static void Load(string scene)
		{
			foreach (var gameObject in Scene.ToArray()) Object.Destroy(gameObject);
			LoadScene(scene);
			Wake();
		}

		internal static void Wake()
		{
			foreach (var behaviour in Behaviours())
				if (!behaviour.awoken)
				{
					behaviour.awoken = true;
					Send(behaviour, "Awake");
				}
		}

		internal static void Send(MonoBehaviour behaviour, string message, object value = null)
		{
			if (behaviour == null || !behaviour.gameObject.activeSelf || !behaviour.enabled && message != "Awake") return;
			var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, a script's exception is logged and the frame goes on.
				Debug.LogError(e.InnerException.GetType().Name + " in " + behaviour.GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (!routine.MoveNext()) return;
			var wait = routine.Current is WaitForSeconds w ? w.seconds : Time.fixedDeltaTime;
			routines.Add((owner, routine, Time.time + wait));
		}
	}

	public static class Application
	{
		/// <summary>Destroys the loaded scene's objects and has the host build the named scene.</summary>
		public static void LoadLevel(string name) => Engine.Load(name);
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float fixedDeltaTime => 0.02f;
	}

	public static class Input
	{
		public static bool GetKeyDown(string name) => Engine.keys.Contains(name);
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1080;
		public static int height { get; private set; } = 1920;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("Error: " + message);
		/// <summary>
		/// Draws nothing, unlike Unity, which draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default) { }
	}

	/// <summary>Kept in a file beside the program, so a value survives a restart.</summary>
	public static class PlayerPrefs
	{
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Values.TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		/// <summary>
		/// Every SetInt and DeleteAll writes the file at once, unlike Unity, which writes
		/// preferences to disk on quit or on PlayerPrefs.Save.
		/// </summary>
		static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
	}

	public static class Resources
	{
		/// <summary>One T for each file under Resources/path beside the program, sorted, named after the file.</summary>
		public static T[] LoadAll<T>(string path) where T : Object, new() =>
			Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path)).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState(int seed) => random = new System.Random(seed);
		public static int Range(int min, int max) => random.Next(min, max);
		/// <summary>
		/// This float range never yields max, unlike Unity, whose float Random.Range includes max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
