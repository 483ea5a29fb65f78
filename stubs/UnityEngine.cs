// Stand-in for the game engine: a plain host that runs the scripts frame by frame, with no rendering, sound or physics
// beyond what the scripts call. The class Engine is the host's side: its scene list and its frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine
{
	/// <summary>
	/// The host: the scenes in build order, the live objects, and one frame at a time.
	/// </summary>
	public static class Engine
	{
		public static List<(string Name, Action Build)> Scenes = new List<(string Name, Action Build)>();
		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<Object> destroyed = new List<Object>();
		internal static HashSet<Object> kept = new HashSet<Object>();
		internal static int pendingLevel = -1;
		private static List<Routine> routines = new List<Routine>();
		private static double clock;

		/// <summary>
		/// A running coroutine, resumed once the clock reaches its due time.
		/// </summary>
		private class Routine
		{
			public MonoBehaviour Owner;
			public IEnumerator Steps;
			public double Due;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			foreach (MonoBehaviour behaviour in Behaviours(Objects).Where(b => !b.started))
			{
				behaviour.started = true;
				Call(behaviour, "Start", null);
			}
			foreach (MonoBehaviour behaviour in Behaviours(Objects.Where(o => o.activeSelf)))
				Call(behaviour, "Update", null);
			foreach (Routine routine in routines.Where(r => r.Due <= clock).ToList())
				Step(routine);
			foreach (Object gone in destroyed)
				Objects.Remove(gone as GameObject);
			destroyed.Clear();
			if (pendingLevel >= 0)
			{
				Application.loadedLevel = pendingLevel;
				Application.loadedLevelName = Scenes[pendingLevel].Name;
				pendingLevel = -1;
				Objects.RemoveAll(o => !kept.Contains(o));
				List<GameObject> before = Objects.ToList();
				Scenes[Application.loadedLevel].Build();
				foreach (MonoBehaviour behaviour in Behaviours(Objects.Except(before)))
					Call(behaviour, "Awake", null);
			}
			routines.RemoveAll(r => !Objects.Contains(r.Owner.gameObject));
			Input.Clear();
		}

		internal static void Call(MonoBehaviour behaviour, string method, object argument)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method);
			if (info != null)
				info.Invoke(behaviour, info.GetParameters().Length == 0 ? null : new[] { argument });
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { Owner = owner, Steps = steps };
			routines.Add(routine);
			Step(routine);
		}

		private static void Step(Routine routine)
		{
			if (routine.Steps.MoveNext())
				routine.Due = clock + ((routine.Steps.Current as WaitForSeconds)?.seconds ?? 0);
			else
				routines.Remove(routine);
		}

		private static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> objects)
		{
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
	}

	/// <summary>
	/// The base of everything the engine holds.
	/// </summary>
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			Engine.destroyed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			Engine.kept.Add(target);
		}
	}

	/// <summary>
	/// An object of the scene, made of components.
	/// </summary>
	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		private bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Objects.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.Objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
		}

		/// <summary>
		/// Calls the public method of that name on each of the object's behaviours that has one.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				Engine.Call(behaviour, methodName, value);
		}
	}

	/// <summary>
	/// A part of a game object.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public string tag
		{
			get { return gameObject.tag; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	/// <summary>
	/// A script; the engine calls its Awake, Start and Update by name.
	/// </summary>
	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}

	/// <summary>
	/// Where an object stands and how it is turned.
	/// </summary>
	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.Euler(0, 0, 0);

		public Vector3 up
		{
			get
			{
				Numerics.Vector3 up = Numerics.Vector3.Transform(Numerics.Vector3.UnitY, rotation.value);
				return new Vector3(up.X, up.Y, up.Z);
			}
		}
	}

	/// <summary>
	/// A body that only keeps its velocity: the host moves objects and delivers contacts.
	/// </summary>
	public class Rigidbody2D : Component
	{
		private const float fixedStep = 0.02f;
		private const float mass = 1f;
		public Vector2 velocity;

		public void AddForce(Vector2 force)
		{
			velocity.x += force.x * fixedStep / mass;
			velocity.y += force.y * fixedStep / mass;
		}
	}

	/// <summary>
	/// A sound that only records that it was played.
	/// </summary>
	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}
	}

	/// <summary>
	/// The camera; it draws nothing here.
	/// </summary>
	public class Camera : Component
	{
	}

	/// <summary>
	/// A contact area; the host delivers its contacts.
	/// </summary>
	public class Collider2D : Component
	{
	}

	/// <summary>
	/// A picture; blank here.
	/// </summary>
	public class Sprite : Object
	{
	}

	/// <summary>
	/// A point or direction in the plane.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	/// <summary>
	/// A point or direction in space.
	/// </summary>
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator *(Vector3 vector, float factor)
		{
			return new Vector3(vector.x * factor, vector.y * factor, vector.z * factor);
		}

		public static implicit operator Vector2(Vector3 vector)
		{
			return new Vector2(vector.x, vector.y);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return Numerics.Vector3.Distance(new Numerics.Vector3(a.x, a.y, a.z), new Numerics.Vector3(b.x, b.y, b.z));
		}
	}

	/// <summary>
	/// A rotation.
	/// </summary>
	public struct Quaternion
	{
		internal Numerics.Quaternion value;

		/// <summary>
		/// Turns by z, then x, then y degrees.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };
		}

		/// <summary>
		/// Turns from toward to by at most maxDegreesDelta degrees.
		/// </summary>
		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = 2 * MathF.Acos(Math.Min(Math.Abs(Numerics.Quaternion.Dot(from.value, to.value)), 1)) * 180 / MathF.PI;
			if (angle <= maxDegreesDelta)
				return to;
			return new Quaternion { value = Numerics.Quaternion.Slerp(from.value, to.value, maxDegreesDelta / angle) };
		}
	}

	/// <summary>
	/// Math helpers.
	/// </summary>
	public static class Mathf
	{
		/// <summary>
		/// Eases current toward target over about smoothTime seconds as a critically damped spring, one frame's step.
		/// </summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			float omega = 2 / smoothTime;
			float x = omega * Time.deltaTime;
			float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float pull = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * pull) * decay;
			return target + (change + pull) * decay;
		}
	}

	/// <summary>
	/// The frame's time.
	/// </summary>
	public static class Time
	{
		public static float deltaTime;
	}

	/// <summary>
	/// The keys that the scripts read.
	/// </summary>
	public enum KeyCode
	{
		LeftArrow,
		RightArrow
	}

	/// <summary>
	/// The keyboard: a key reads down or up in the one frame after the host presses or releases it.
	/// </summary>
	public static class Input
	{
		private static HashSet<KeyCode> down = new HashSet<KeyCode>();
		private static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}

		public static void Press(KeyCode key)
		{
			down.Add(key);
		}

		public static void Release(KeyCode key)
		{
			up.Add(key);
		}

		internal static void Clear()
		{
			down.Clear();
			up.Clear();
		}
	}

	/// <summary>
	/// Saved settings, kept in memory; a missing key reads 0 or "".
	/// </summary>
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key)
		{
			return values.TryGetValue(key, out object value) && value is int number ? number : 0;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static string GetString(string key)
		{
			return values.TryGetValue(key, out object value) && value is string text ? text : "";
		}

		public static void SetString(string key, string value)
		{
			values[key] = value;
		}

		public static void DeleteAll()
		{
			values.Clear();
		}
	}

	/// <summary>
	/// The running game: which scene is loaded, and loads by index or name from the host's scene list.
	/// </summary>
	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void LoadLevel(string name)
		{
			LoadLevel(Engine.Scenes.FindIndex(scene => scene.Name == name));
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}
	}

	/// <summary>
	/// What a coroutine yields to wait that many seconds of frame time.
	/// </summary>
	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
