// A plain stand-in for the Unity engine (4.x API): no physics, rendering or sound. The host (example,
// tests) builds the objects, runs frames, sets touches and buttons, and sends collisions as messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> kept = new List<Object>();

		public static void DontDestroyOnLoad(Object target)
		{
			kept.Add(target);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			// Only OnEnable runs here, before the caller can set any field; Unity also calls Awake
			// at this point, which this stub never calls.
			if (activeSelf)
			{
				Call(component, "OnEnable", null);
			}
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Deactivating sends no message here, while Unity calls OnDisable on the object's enabled
		/// behaviours.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value && !activeSelf)
			{
				activeSelf = true;
				SendMessage("OnEnable", null);
			}
			activeSelf = value;
		}

		/// <summary>
		/// A missing receiver is skipped silently, whereas Unity's default option logs an error;
		/// the value is passed only to methods that take a parameter.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (var component in components.ToArray())
			{
				Call(component, methodName, value);
			}
		}

		public void SendMessageUpwards(string methodName, SendMessageOptions options)
		{
			for (var t = transform; t != null; t = t.parent)
			{
				t.gameObject.SendMessage(methodName, null);
			}
		}

		public static GameObject Find(string name)
		{
			return scene.FirstOrDefault(g => g.activeSelf && g.name == name);
		}

		internal static void Call(Component component, string methodName, object value)
		{
			var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (method != null)
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Returns nothing, where Unity returns a Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Coroutine.running.Add(coroutine);
			coroutine.Step();
		}
	}

	public class Coroutine
	{
		internal static List<Coroutine> running = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;

		internal void Step()
		{
			if (routine.MoveNext())
			{
				var seconds = routine.Current as WaitForSeconds;
				wait = seconds == null ? 0 : seconds.seconds;
			}
			else
			{
				running.Remove(this);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class AudioSource : Behaviour
	{
		float level = 1f;
		float startTime;
		public bool isPlaying { get; private set; }
		public float volume { get { return level; } set { level = Math.Max(0f, Math.Min(value, 1f)); } }
		public float time { get { return isPlaying ? Time.time - startTime : 0f; } }

		public void Play()
		{
			isPlaying = true;
			startTime = Time.time;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AnimationClip
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip = new AnimationClip();
		float endTime;
		public bool isPlaying { get { return Time.time < endTime; } }

		public void Play()
		{
			endTime = Time.time + clip.length;
		}

		public void Stop()
		{
			endTime = Time.time;
		}
	}

	public class Rigidbody2D : Component
	{
		public bool isKinematic;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class Collision2D
	{
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectOfType<Camera>(); } }

		/// <summary>
		/// Only adds the camera's position to the point, with none of the projection from screen
		/// pixels to world space that Unity's cameras do.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.position + position;
		}
	}

	public static class Screen
	{
		public static bool showCursor = true;
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Mathf
	{
		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static int Max(int a, int b)
		{
			return Math.Max(a, b);
		}

		public static int FloorToInt(float f)
		{
			return (int)Math.Floor(f);
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, 0).magnitude;
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}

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

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public enum TouchPhase
	{
		Moved,
		Ended
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum SendMessageOptions
	{
		DontRequireReceiver
	}

	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches = new Touch[0];
		static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> down = new HashSet<string>();
		internal static HashSet<string> up = new HashSet<string>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static bool GetButton(string buttonName)
		{
			return held.Contains(buttonName);
		}

		public static bool GetButtonDown(string buttonName)
		{
			return down.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return up.Contains(buttonName);
		}

		// Added for the host: presses or releases a button, as the device would, for the next frame.
		public static void SetButton(string buttonName, bool pressed)
		{
			held.Remove(buttonName);
			(pressed ? held : up).Add(buttonName);
			if (pressed)
			{
				down.Add(buttonName);
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		public static bool isPlaying = true;

		// There are no scene files: a load keeps only what was passed to DontDestroyOnLoad.
		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Object.scene.RemoveAll(g => !Object.kept.Contains(g));
			Coroutine.running.RemoveAll(c => !Object.scene.Contains(c.owner.gameObject));
		}

		public static void Quit()
		{
			isPlaying = false;
		}

		// Added for the host: runs one frame of Unity's player loop.
		public static void RunFrame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var waiting = Coroutine.running.ToArray();
			var scripts = Object.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (var script in scripts.Where(s => !s.started && Live(s)))
			{
				script.started = true;
				GameObject.Call(script, "Start", null);
			}
			foreach (var script in scripts.Where(Live))
			{
				GameObject.Call(script, "Update", null);
			}
			foreach (var coroutine in waiting)
			{
				if (Coroutine.running.Contains(coroutine) && (coroutine.wait -= deltaTime) <= 0)
				{
					coroutine.Step();
				}
			}
			Input.down.Clear();
			Input.up.Clear();
		}

		static bool Live(MonoBehaviour script)
		{
			return script.enabled && script.gameObject.activeSelf && Object.scene.Contains(script.gameObject);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}
}
