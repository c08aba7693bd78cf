// A plain stand-in for the Unity engine, which cannot run here: only the members that the game's scripts call,
// plus the engine's part that runs them (Engine: the scene, the frames and the lifecycle calls by name).
// It draws nothing, plays no sound (AudioSource prints the clip's name) and loads no other scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static List<(MonoBehaviour b, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

		public static void NewScene()
		{
			objects.Clear();
			invokes.Clear();
			Time.time = 0;
			Application.loadedLevel = -1;
		}

		// A template (prefab): an object outside the scene, seen only through its clones.
		public static GameObject Prefab(string name)
		{
			GameObject g = new GameObject(name);
			objects.Remove(g);
			return g;
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Each("Awake", b => !b.awoken && (b.awoken = true));
			Each("Start", b => !b.started && (b.started = true));
			Each("Update", b => b.started);
			foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
			{
				invokes.Remove(i);
				Call(i.b, i.method);
			}
			Each("LateUpdate", b => b.started);
			Each("OnGUI", b => b.started);
		}

		static bool Live(GameObject g) => g.activeSelf && objects.Contains(g);

		static void Each(string method, Func<MonoBehaviour, bool> take)
		{
			foreach (var b in Found.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (Live(b.gameObject) && take(b))
					Call(b, method);
		}

		internal static void Call(MonoBehaviour b, string method) => b.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(b, null);

		internal static IEnumerable<GameObject> Found => objects.Where(g => g.activeSelf);
	}

	public class Object
	{
		public string name;

		/// <summary>
		/// A clone's Awake runs only at the next Engine.Frame here, unlike Unity, which calls it
		/// during Instantiate.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Removes the object at once, unlike Unity, which destroys it at the end of the frame.
		/// </summary>
		public static void Destroy(Object obj) => Engine.objects.Remove(obj as GameObject);
	}

	public class GameObject : Object
	{
		public string tag;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			this.AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)this.GetComponent(typeof(Transform));
		public void SetActive(bool value) => this.activeSelf = value;
		public Component GetComponent(Type type) => this.components.FirstOrDefault(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			this.components.Add(c);
			return c;
		}

		/// <summary>
		/// A method that no component has is skipped silently, unlike Unity, which logs an error
		/// for a message without a receiver.
		/// </summary>
		public void SendMessage(string method)
		{
			foreach (MonoBehaviour b in this.components.OfType<MonoBehaviour>().ToList())
				Engine.Call(b, method);
		}

		public static GameObject Find(string name) => Engine.Found.FirstOrDefault(g => g.name == name);
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Found.Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => this.gameObject.transform;
		public Component GetComponent(Type type) => this.gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public static void print(object message) => Console.Error.WriteLine(message);
		public void Invoke(string method, float time) => Engine.invokes.Add((this, method, Time.time + time));
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 eulerAngles;
		public Transform parent;

		public Vector3 localEulerAngles { get => this.eulerAngles; set => this.eulerAngles = value; }
		public Quaternion rotation { get => new Quaternion { euler = this.eulerAngles }; set => this.eulerAngles = value.euler; }
		public void Rotate(float x, float y, float z) => this.eulerAngles = new Vector3(this.eulerAngles.x + x, this.eulerAngles.y + y, this.eulerAngles.z + z);

		// Moves along its own axes: roll (z), then pitch (x), then yaw (y), as Unity turns them.
		public void Translate(float x, float y, float z)
		{
			float r = this.eulerAngles.z * Quaternion.Rad, p = this.eulerAngles.x * Quaternion.Rad, w = this.eulerAngles.y * Quaternion.Rad;
			float x1 = x * MathF.Cos(r) - y * MathF.Sin(r), y1 = x * MathF.Sin(r) + y * MathF.Cos(r);
			float y2 = y1 * MathF.Cos(p) - z * MathF.Sin(p), z2 = y1 * MathF.Sin(p) + z * MathF.Cos(p);
			this.position = new Vector3(this.position.x + x1 * MathF.Cos(w) + z2 * MathF.Sin(w), this.position.y + y2, this.position.z - x1 * MathF.Sin(w) + z2 * MathF.Cos(w));
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Distance(Vector3 a, Vector3 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	// Kept as Euler angles in degrees: x pitch (down is positive), y yaw, z roll.
	public struct Quaternion
	{
		internal const float Rad = MathF.PI / 180;
		internal Vector3 euler;

		public static Quaternion identity => default(Quaternion);

		public static Quaternion LookRotation(Vector3 d) => new Quaternion { euler = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) / Rad, MathF.Atan2(d.x, d.z) / Rad, 0) };

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0, 1);
			float Turn(float from, float to) => from + (((to - from) % 360 + 540) % 360 - 180) * t;
			return new Quaternion { euler = new Vector3(Turn(a.euler.x, b.euler.x), Turn(a.euler.y, b.euler.y), Turn(a.euler.z, b.euler.z)) };
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values last only while the process runs, unlike Unity, which stores them between runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
	}

	public static class Application
	{
		public static int loadedLevel = -1;
		public static void LoadLevel(int level) => loadedLevel = level;
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		// The style of the button that the host has clicked, until a Button of that style has seen it.
		public static string clicked;

		public static bool Button(Rect position, string text, string style)
		{
			if (style != clicked)
				return false;
			clicked = null;
			return true;
		}
	}

	public class GUISkin : Object
	{
	}

	public struct Matrix4x4
	{
		/// <summary>
		/// Ignores the vector, unlike Unity, which builds a scaling matrix from it.
		/// </summary>
		public static Matrix4x4 Scale(Vector3 v) => default(Matrix4x4);
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed numbers here; Unity reports the actual screen size.
		/// </summary>
		public static int width = 800, height = 550;
	}

	public struct Rect
	{
		/// <summary>
		/// Keeps none of its arguments, unlike Unity's Rect.
		/// </summary>
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip) => Console.WriteLine("[sound] " + clip.name);
	}

	public class HideInInspector : Attribute
	{
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
	}
}
