// Stand-in for the Unity engine (UnityEngine), which can't be had here: a plain stand-in with only the
// members that the scripts, the example host and the tests call, and the host's part of the engine in
// Engine (frames, the engine's clock, coroutines, held keys, levels). Nothing is rendered.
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

		public static void Destroy (Object obj)
		{
			obj.destroyed = true;
			Component c = obj as Component;
			if (c != null) c.gameObject.components.Remove(c);
			GameObject go = obj as GameObject;
			if (go != null) go.transform.parent = null;
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = new GameObject(original.name + "(Clone)");
			go.transform.localPosition = position;
			go.transform.localRotation = rotation;
			return go;
		}

		/// <summary>Every component of type T on the objects of the current scene.</summary>
		public static T[] FindObjectsOfType<T> () where T : Component
		{
			return Engine.Objects().SelectMany(go => go.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		bool active = true;

		public GameObject (string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T> ()
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		/// <summary>Calls the named method on each component that has one, while the object is active in the hierarchy.</summary>
		public void SendMessage (string methodName)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components.ToList()) c.Call(methodName);
		}

		/// <summary>The first object of the current scene with that name, or null.</summary>
		public static GameObject Find (string name) { return Engine.Objects().FirstOrDefault(go => go.name == name); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T>(); }

		/// <summary>Calls a method of any access by name, as the engine calls Start or Update.</summary>
		internal object Call (string methodName)
		{
			for (Type t = GetType(); t != null; t = t.BaseType)
			{
				MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) return m.Invoke(this, null);
			}
			return null;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine (IEnumerator routine) { Engine.Step(new Engine.Routine { owner = this, routine = routine }); }
		public void StartCoroutine (string methodName) { StartCoroutine((IEnumerator)Call(methodName)); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform mParent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				if (mParent != null) mParent.children.Remove(this);
				else Engine.roots.Remove(gameObject);
				mParent = value;
				if (value != null) value.children.Add(this);
				else if (!gameObject.destroyed) Engine.roots.Add(gameObject);
			}
		}

		public Vector3 position { get { return parent == null ? localPosition : parent.position + localPosition; } }
		public Quaternion rotation { get { return parent == null ? localRotation : Quaternion.Euler(parent.rotation.eulerAngles + localRotation.eulerAngles); } }
	}

	public class Camera : Component
	{
		public Color backgroundColor;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	/// <summary>Kept as its Euler angles, which is all that the scripts turn.</summary>
	public struct Quaternion
	{
		Vector3 euler;
		public static Quaternion Euler (float x, float y, float z) { return new Quaternion { euler = new Vector3(x, y, z) }; }
		internal static Quaternion Euler (Vector3 v) { return Euler(v.x, v.y, v.z); }
		public static Quaternion identity { get { return Euler(0, 0, 0); } }
		/// <summary>Each angle within 0 to 360, as the engine reports them.</summary>
		public Vector3 eulerAngles { get { return new Vector3(Angle(euler.x), Angle(euler.y), Angle(euler.z)); } }
		static float Angle (float a) { return ((a % 360) + 360) % 360; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public override string ToString () { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		static string mPersistentDataPath;

		/// <summary>Defaults to ~/.local/share/unity-standin, created when first used.</summary>
		public static string persistentDataPath
		{
			get
			{
				if (mPersistentDataPath == null) mPersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "unity-standin");
				Directory.CreateDirectory(mPersistentDataPath);
				return mPersistentDataPath;
			}
			set { mPersistentDataPath = value; }
		}
		public static string dataPath = Path.Combine(Environment.CurrentDirectory, "Data");
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		/// <summary>Ends the current scene and builds level n where the host registered one.</summary>
		public static void LoadLevel (int level)
		{
			Engine.Clear();
			Engine.loadedLevel = level;
			Action build;
			if (Engine.levels.TryGetValue(level, out build)) build();
			else Debug.Log("Level " + level + " has no scene in this project.");
		}

		public static void Quit ()
		{
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) b.Call("OnApplicationQuit");
			Engine.quit = true;
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }
		public static void Log (object message) { Console.WriteLine(message); }
		public static void LogWarning (object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>min to max - 1.</summary>
		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKey (KeyCode key) { return Engine.keys.Contains(key); }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu (string menuName) { }
	}

	/// <summary>
	/// The host's part of the engine: the scene's root objects, the levels the host registered, the
	/// engine's clock, the keys held, and frames that start, update and resume behaviours.
	/// </summary>
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator routine; public double resumeAt; public int frame; }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static int scene;
		static int frameCount;

		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static int loadedLevel = -1;
		public static double time;
		public static bool quit;

		/// <summary>Ends the current scene.</summary>
		public static void Clear ()
		{
			roots.Clear();
			routines.Clear();
			quit = false;
			scene++;
		}

		internal static List<GameObject> Objects ()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject go in roots.ToList()) all.AddRange(go.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
			return all;
		}

		static bool Live (MonoBehaviour b) { return !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// One frame: Start for each behaviour that has not started, Update for each active one, then
		/// the coroutines that are due. A level loaded during the frame gets its first frame at once.
		/// </summary>
		public static void Frame ()
		{
			int current = scene;
			frameCount++;
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (b.started || !Live(b)) continue;
				b.started = true;
				b.Call("Start");
				if (scene != current) break;
			}
			if (scene == current) foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (Live(b)) b.Call("Update");
				if (scene != current) break;
			}
			if (scene == current) foreach (Routine r in routines.ToList())
			{
				if (r.frame != frameCount && time >= r.resumeAt - 1e-6 && !r.owner.destroyed) Step(r);
				if (scene != current) break;
			}
			if (scene != current) Frame();
		}

		/// <summary>Runs frames 0.1 s of the engine's clock apart until the given time has passed.</summary>
		public static void Run (double seconds)
		{
			double end = time + seconds;
			while (time < end)
			{
				time = Math.Min(time + 0.1, end);
				Frame();
			}
		}

		internal static void Step (Routine r)
		{
			routines.Remove(r);
			int current = scene;
			if (!r.routine.MoveNext() || scene != current) return;
			WaitForSeconds wait = r.routine.Current as WaitForSeconds;
			r.resumeAt = time + (wait != null ? wait.seconds : 0);
			r.frame = frameCount;
			routines.Add(r);
		}
	}
}
