// Stand-in for the Unity engine (namespace UnityEngine): the plain types and members the game's scripts
// use, with plain static state as in the engine. It is not the engine: nothing is drawn or played. The
// members marked HOST let a host (the example, a test) drive it as the engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).persistent = true;
		}

		/// <summary>
		/// Every GameObject, or every component of T, in the loaded scene and the persistent objects.
		/// </summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			if (typeof(T) == typeof(GameObject))
			{
				return GameObject.all.Cast<T>().ToArray();
			}
			return GameObject.all.SelectMany(go => go.components).OfType<T>().ToArray();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool persistent;

		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		/// <summary>
		/// Sends Awake at once, as the engine does at run time.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Host.Send(component, "Awake");
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// The object's own components first, then its descendants'.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children)
			{
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		public static GameObject Find(string name)
		{
			return all.FirstOrDefault(go => go.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			if (!Host.Tags().Contains(tag))
			{
				throw new UnityException("Tag: " + tag + " is not defined.");
			}
			return all.Where(go => go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public override string name => gameObject.name;

		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parent;

		public Vector3 position;

		public void SetParent(Transform newParent)
		{
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		internal Transform root => parent == null ? this : parent.root;
	}

	public class SerializeField : Attribute
	{
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime;
	}

	public static class Mathf
	{
		/// <summary>
		/// Loops t so that it stays between 0 and length.
		/// </summary>
		public static float Repeat(float t, float length)
		{
			float value = t - (float)Math.Floor(t / length) * length;
			return value < 0f ? 0f : value > length ? length : value;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("Error: " + message);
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

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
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
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1f, 1f, 1f);
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}

	public class TextAsset : Object
	{
		public string text;
		public byte[] bytes;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Font : Object
	{
	}

	public static class Resources
	{
		/// <summary>
		/// Reads the Resources/ folder shipped with the game; the path has no extension. Null when missing.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt"))
			{
				byte[] bytes = File.ReadAllBytes(file + ".txt");
				return new TextAsset { name = name, text = Encoding.UTF8.GetString(bytes), bytes = bytes };
			}
			if (File.Exists(file + ".png"))
			{
				return new Texture2D { name = name };
			}
			if (File.Exists(file + ".ttf"))
			{
				return new Font { name = name };
			}
			return null;
		}
	}

	public class AssetBundle : Object
	{
		/// <summary>
		/// The stand-in holds no bundles.
		/// </summary>
		public static AssetBundle LoadFromFile(string path)
		{
			return null;
		}

		public string[] GetAllAssetNames()
		{
			return new string[0];
		}

		public T LoadAsset<T>(string name)
		{
			return default(T);
		}
	}

	public struct Resolution
	{
		public int width;
		public int height;

		public override string ToString()
		{
			return width + " x " + height;
		}
	}

	public static class Screen
	{
		// The monitor's resolution; the game's own width is that of its window.
		public static Resolution currentResolution;
		public static int width;
		public static Resolution[] resolutions = new Resolution[0];
		// HOST: whether the last SetResolution asked for full screen.
		public static bool fullScreen;

		/// <summary>
		/// Sizes the game's window; only full screen changes the monitor's resolution.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			if (fullscreen)
			{
				currentResolution = new Resolution { width = width, height = height };
			}
			Screen.width = width;
			fullScreen = fullscreen;
		}
	}

	public enum CursorLockMode
	{
		None,
		Locked,
		Confined
	}

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}

	public static class Application
	{
		public static string persistentDataPath = Path.GetTempPath();
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static int targetFrameRate = -1;
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public enum KeyCode
	{
		Return,
		F1,
		F2,
		F3,
		F4,
		F5
	}

	public static class Input
	{
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> up = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return down.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return up.Contains(key);
		}
	}

	/// <summary>
	/// HOST: what the engine does around the scripts: scene loads, messages, frames, keys and settings.
	/// </summary>
	public static class Host
	{
		private static readonly string[] builtInTags =
		{
			"Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController"
		};
		private static HashSet<string> tags;
		private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();

		/// <summary>
		/// What a scene file would build for that build index.
		/// </summary>
		public static void RegisterScene(int buildIndex, string sceneName, Action build)
		{
			scenes[buildIndex] = new KeyValuePair<string, Action>(sceneName, build);
		}

		public static void SetDisplay(Resolution current, params Resolution[] offered)
		{
			Screen.currentResolution = current;
			Screen.width = current.width;
			Screen.resolutions = offered;
		}

		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		public static void ReleaseKey(KeyCode key)
		{
			released.Add(key);
		}

		/// <summary>
		/// One frame: a pending scene load, then Start to the behaviours that have not had it, then Update to all.
		/// </summary>
		public static void Step(float deltaTime = 1f / 60f)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.down = pressed;
			Input.up = released;
			pressed = new HashSet<KeyCode>();
			released = new HashSet<KeyCode>();
			if (SceneManagement.SceneManager.pending >= 0)
			{
				LoadPendingScene();
			}
			List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				Send(behaviour, "Update");
			}
		}

		/// <summary>
		/// Clears every object, scene, key, setting and the framework's state.
		/// </summary>
		public static void Reset()
		{
			GameObject.all.Clear();
			scenes.Clear();
			pressed.Clear();
			released.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Screen.currentResolution = default(Resolution);
			Screen.width = 0;
			Screen.resolutions = new Resolution[0];
			Screen.fullScreen = false;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
			Application.targetFrameRate = -1;
			QualitySettings.vSyncCount = 1;
			SceneManagement.SceneManager.pending = -1;
			SceneManagement.SceneManager.activeScene = default(SceneManagement.Scene);
			AC.KickStarter.Reset();
		}

		private static void LoadPendingScene()
		{
			int buildIndex = SceneManagement.SceneManager.pending;
			SceneManagement.SceneManager.pending = -1;
			GameObject.all.RemoveAll(go => !go.transform.root.gameObject.persistent);
			KeyValuePair<string, Action> scene = scenes[buildIndex];
			SceneManagement.SceneManager.activeScene = new SceneManagement.Scene { name = scene.Key };
			scene.Value();
		}

		/// <summary>
		/// Calls a message method by name, private ones included, as the engine does.
		/// </summary>
		internal static void Send(Component target, string message)
		{
			MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (method != null)
			{
				((Action)method.CreateDelegate(typeof(Action), target))();
			}
		}

		/// <summary>
		/// The built-in tags and the tags: list of ProjectSettings/TagManager.asset.
		/// </summary>
		internal static HashSet<string> Tags()
		{
			if (tags == null)
			{
				tags = new HashSet<string>(builtInTags);
				string file = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
				bool inTags = false;
				foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
				{
					if (line.Trim() == "tags:")
					{
						inTags = true;
					}
					else if (inTags && line.Trim().StartsWith("- "))
					{
						tags.Add(line.Trim().Substring(2).Trim());
					}
					else
					{
						inTags = false;
					}
				}
			}
			return tags;
		}
	}
}
