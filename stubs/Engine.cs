// Plain stand-in for the Unity engine's core, not the engine itself: objects and components,
// messages by name in Unity's frame order, scaled time, coroutines, scenes, input and the
// application. There is no renderer and no physics; the host (example/) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side of the stand-in: a frame step, the scene builder hook, the input setters and
	/// what the game asked of the host (quit, a web page, what GUI drew this frame).
	/// </summary>
	public static class Engine
	{
		public const float Step = 0.02f;
		public static string[] Scenes = new string[0];
		public static Action<string> BuildScene;
		public static bool QuitRequested;
		public static string OpenedURL;
		public static readonly List<Rect> Drawn = new List<Rect>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static string pendingScene;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) Input.keys.Add(key); else Input.keys.Remove(key);
		}

		public static void SetMouse(bool held, Vector3 position)
		{
			Input.held = held;
			Input.mousePosition = position;
		}

		public static void SetTouchCount(int count)
		{
			Input.touchCount = count;
		}

		public static void Frame()
		{
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.unscaledTime += Step;
			// Objects made during a frame are not in this list, so their Awake waits for the next
			// frame. Unity calls Awake inside Instantiate.
			List<MonoBehaviour> all = objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
			Send(all, "Awake");
			Send(all, "Start");
			if (Time.timeScale > 0) Send(all, "FixedUpdate");
			Send(all, "Update");
			foreach (Routine r in routines.ToList())
			{
				if (!r.done && !(r.enumerator.Current is YieldInstruction wait && wait.keepWaiting())) Next(r);
			}
			routines.RemoveAll(r => r.done);
			Send(all, "LateUpdate");
			Drawn.Clear();
			// OnGUI runs once a frame here; Unity calls it at least twice, for the layout and
			// repaint events.
			Send(all, "OnGUI");
			Input.wasHeld = Input.held;
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				objects.Clear();
				routines.Clear();
				Application.loadedLevel = Array.IndexOf(Scenes, scene);
				BuildScene(scene);
			}
		}

		static void Send(List<MonoBehaviour> all, string message)
		{
			foreach (MonoBehaviour b in all)
			{
				// A disabled behaviour gets no Awake here; Unity calls Awake on a disabled script
				// whenever its object is active.
				if (!b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (message == "Awake" ? b.awoken : message == "Start" ? !b.awoken || b.started : !b.started) continue;
				b.awoken = true;
				b.started |= message == "Start";
				Call(b, message, null);
			}
		}

		/// <summary>Calls a method by name, private ones included; an exception is logged, as Unity does.</summary>
		internal static object Call(MonoBehaviour b, string name, object argument)
		{
			MethodInfo method = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return null;
			try
			{
				return method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Register(GameObject o)
		{
			objects.Add(o);
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator enumerator)
		{
			Routine r = new Routine { owner = owner, enumerator = enumerator };
			routines.Add(r);
			Next(r);
		}

		internal static void StopRoutines(MonoBehaviour owner)
		{
			foreach (Routine r in routines.Where(r => r.owner == owner)) r.done = true;
		}

		static void Next(Routine r)
		{
			try
			{
				r.done |= !r.enumerator.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				r.done = true;
			}
		}

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator enumerator;
			public bool done;
		}
	}

	public class Object
	{
		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		/// <summary>Clones a GameObject: name + "(Clone)", tag, active state and components.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			GameObject clone = new GameObject(source.name + "(Clone)") { tag = source.tag };
			clone.SetActive(source.activeSelf);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			// Unlike Unity's Instantiate, children are not cloned, and component fields keep
			// pointing where the source's did instead of into the clone.
			foreach (Component c in source.components.Where(c => !(c is Transform)))
			{
				clone.Add(c.CloneFor(clone));
			}
			return clone;
		}
	}

	public class GameObject : Object
	{
		public string name;
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.Register(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Only the flag changes; Unity also sends OnEnable or OnDisable.
			active = value;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		internal Component Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		/// <summary>Reaches every behaviour of this object, as the engine's physics contacts do.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A method no behaviour has is skipped silently here, while Unity's SendMessage
			// without options logs an error.
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
		}

		internal Component CloneFor(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Runs the named method at once up to its first yield, then on with the frames.</summary>
		public void StartCoroutine(string methodName)
		{
			if (Engine.Call(this, methodName, null) is IEnumerator routine) Engine.StartRoutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Engine.StopRoutines(this);
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public Vector3 position
		{
			// Parent rotation and scale are ignored here; Unity's world position applies both.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void Rotate(Vector3 eulers)
		{
			// The Euler angles are simply added; Unity composes the rotation in local space, which
			// differs once several axes turn.
			rotation = Quaternion.Euler(rotation.eulerAngles + eulers);
		}

		/// <summary>Aims yaw and pitch at the target.</summary>
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			float pitch = -MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
			rotation = Quaternion.Euler(new Vector3(pitch, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0));
		}
	}

	public class YieldInstruction
	{
		internal Func<bool> keepWaiting;
	}

	/// <summary>Waits in scaled time, so never ends while timeScale is 0.</summary>
	public class WaitForSeconds : YieldInstruction
	{
		public WaitForSeconds(float seconds)
		{
			float end = Time.time + seconds;
			keepWaiting = () => Time.time < end;
		}
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		public WaitForSecondsRealtime(float seconds)
		{
			float end = Time.unscaledTime + seconds;
			keepWaiting = () => Time.unscaledTime < end;
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
	}

	public enum KeyCode
	{
		E = 101,
		Q = 113,
		W = 119
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool held, wasHeld;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get; internal set; }

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && !held && wasHeld;
		}
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width { get; set; }
		public static int height { get; set; }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
	}

	public enum RuntimePlatform
	{
		IPhonePlayer = 8,
		Android = 11
	}

	public static class Application
	{
		public static RuntimePlatform platform { get; set; }
		public static string persistentDataPath { get; set; }
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame, when the host builds the scene.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingScene = name;
		}

		public static void LoadLevel(int index)
		{
			LoadLevel(Engine.Scenes[index]);
		}

		public static void LoadLevelAsync(string name)
		{
			LoadLevel(name);
		}

		public static void Quit()
		{
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			Engine.OpenedURL = url;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Log(message);
		}

		public static void LogError(object message)
		{
			Log(message);
		}
	}
}
