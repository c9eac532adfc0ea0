// A stand-in for the Unity engine (UnityEngine.dll), not Unity's code: only what src/ and host/ call, so that the
// game's scripts run outside Unity.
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

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object target)
		{
			// Takes effect at once here, whereas Unity delays the actual destruction until after
			// the current Update loop.
			target.destroyed = true;
			if (target is Component component)
			{
				component.gameObject.components.Remove(component);
			}
			if (target is GameObject gameObject)
			{
				GameObject.Scene.Remove(gameObject);
				gameObject.components.ForEach(c => c.destroyed = true);
			}
		}

		public static void DestroyImmediate(Object target) => Destroy(target);

		/// <summary>
		/// Only a GameObject works here, and a component throws InvalidCastException. Unity also
		/// accepts a component and keeps that component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

		public static GameObject Instantiate(GameObject original)
		{
			var copy = new GameObject(original.name);
			copy.components.Clear();
			copy.components.AddRange(original.components.Select(c => (Component)c.MemberwiseClone()));
			copy.components.ForEach(c => c.gameObject = copy);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public static readonly List<GameObject> Scene = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		public bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Scene.Add(this);
			AddComponent<Transform>();
		}

		public GameObject gameObject => this;
		public Transform transform => GetComponent<Transform>();
		public void SetActive(bool value) => active = value;
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => components.OfType<T>().ToArray();
		public static GameObject Find(string name) => Scene.FirstOrDefault(g => g.name == name && g.active);

		/// <summary>
		/// A message that no script handles is silently dropped here, while Unity by default logs
		/// an error that there is no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var script in GetComponents<MonoBehaviour>())
			{
				script.Call(methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		private bool _awoken, _started;
		private readonly Dictionary<IEnumerator, float> _routines = new Dictionary<IEnumerator, float>();

		public static void print(object message) => Console.WriteLine(message);

		public void StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				_routines[routine] = Time.time - 0.001f + (routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime);
			}
			else
			{
				_routines.Remove(routine);
			}
		}

		internal void Call(string methodName, params object[] arguments)
		{
			var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (!destroyed && method != null)
			{
				method.Invoke(this, method.GetParameters().Length == 0 ? null : arguments);
			}
		}

		// One frame: Awake, then Start, once each, then Update, then the coroutines whose wait is over.
		public static void Frame()
		{
			Time.time += Time.deltaTime;
			var scripts = GameObject.Scene.Where(g => g.active).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
			scripts.Where(s => !s._awoken).ToList().ForEach(s => { s._awoken = true; s.Call("Awake"); });
			scripts.Where(s => !s._started).ToList().ForEach(s => { s._started = true; s.Call("Start"); });
			scripts.ForEach(s => s.Call("Update"));
			foreach (var script in scripts.Where(s => !s.destroyed))
			{
				foreach (var routine in script._routines.Where(r => Time.time >= r.Value).Select(r => r.Key).ToList())
				{
					script.StartCoroutine(routine);
				}
			}
			Input.touches = new Touch[0];
			Input.wasPressed = Input.pressed;
			Input.pressed = false;
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 eulerAngles;
		public Vector3 localPosition { get => position; set => position = value; }
		public void Translate(Vector3 translation) => position = position + translation;
		public void Rotate(Vector3 angles) => eulerAngles = eulerAngles + angles;
	}

	public class Camera : Component
	{
		public static Camera main => GameObject.Scene.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		// Orthographic, a 480 x 800 pixel screen, 100 pixels to a unit, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 point) => transform.position + new Vector3((point.x - 240) / 100, (point.y - 400) / 100, point.z);
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Nothing moves a body by its velocity here, unlike Unity's physics. Positions change only
		/// through code or the host.
		/// </summary>
		public Vector2 velocity;
	}

	public class Collider2D : Component
	{
	}

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public class Animator : Component
	{
		private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) => _bools[name] = value;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
			{
				Console.WriteLine("sound " + clip.name);
			}
		}
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		public static T Load<T>(string path) where T : TextAsset, new() => new T { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.0#}, {y:0.0#})";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public override string ToString() => $"({x:0.0#}, {y:0.0#}, {z:0.0#})";
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static bool pressed;
		internal static bool wasPressed;
		public static float horizontal;
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		/// <summary>
		/// Both methods return the same flag, which is set only for the frame of a press. In Unity,
		/// GetMouseButton stays true for as long as the button is held.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => pressed;
		public static bool GetMouseButton(int button) => pressed;
		public static bool GetMouseButtonUp(int button) => wasPressed && !pressed;
		public static float GetAxis(string axisName) => horizontal;
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime = 1f / 60;
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static int Clamp(int value, int min, int max) => Math.Clamp(value, min, max);
		public static int Max(int a, int b) => Math.Max(a, b);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		private static readonly System.Random _random = new System.Random();
		public static int RandomRange(int min, int max) => _random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> _ints = new Dictionary<string, int>();
		private static readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
		/// <summary>
		/// Prefs live only in memory and are lost when the process ends, unlike Unity, which saves
		/// them to disk.
		/// </summary>
		public static int GetInt(string key) => _ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => _ints[key] = value;
		public static float GetFloat(string key) => _floats.GetValueOrDefault(key);
		public static void SetFloat(string key, float value) => _floats[key] = value;

		public static void DeleteAll()
		{
			_ints.Clear();
			_floats.Clear();
		}
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		Android
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string bundleIdentifier = "com.brickbreaker.game";
		// The host builds the objects of the scene that is named.
		public static Action<string> sceneBuilder;

		/// <summary>
		/// The old objects go and the new scene is built at once, whereas Unity's LoadLevel
		/// finishes loading at the end of the frame.
		/// </summary>
		public static void LoadLevel(string name)
		{
			GameObject.Scene.Where(g => !g.kept).ToList().ForEach(g => Object.Destroy(g));
			Console.WriteLine("scene " + name);
			sceneBuilder(name);
		}

		public static void OpenURL(string url) => Console.WriteLine("url " + url);
	}
}

// Map_Manager's `using` needs the namespace to hold a type.
namespace UnityEngine.SocialPlatforms
{
	internal class Social
	{
	}
}
