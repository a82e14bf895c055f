// Stand-in for the Unity engine: application, assets (Resources), log, input, physics and screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum LogType { Error, Assert, Warning, Log, Exception }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>The running application; the platform is Android.</summary>
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		internal static LogCallback log_;

		/// <summary>Every log line of the main thread is also handed to the handler.</summary>
		public static void RegisterLogCallback(LogCallback handler) => log_ = handler;

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>Loads the level at the start of the next frame.</summary>
		public static void LoadLevel(string name) => Player.RequestLevel(name, null);

		/// <summary>Loads the level on the next frame; the operation is done from then on.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Player.RequestLevel(levelName, op);
			return op;
		}

		/// <summary>The folder of the setting GAME_PERSISTENT_DATA (default: a folder under the temp dir); made if missing.</summary>
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA");
				if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-persistent-data");
				Directory.CreateDirectory(path);
				return path;
			}
		}
	}

	/// <summary>
	/// Assets by path. No assets exist: a text file under Resources/ beside the program (path + .json or .txt) loads as a
	/// TextAsset; a prefab is a blank placeholder template named after the last part of the path (copy it with Instantiate);
	/// other assets are blank. The same path gives the same asset.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache_ = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type t = systemTypeInstance ?? typeof(Object);
			string file = TextFile(path);
			bool text = t == typeof(TextAsset) || (t == typeof(Object) && file != null);
			bool prefab = !text && (t == typeof(Object) || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t));
			string key = path + "|" + (text ? "text" : prefab ? "prefab" : t.FullName);
			if (!cache_.TryGetValue(key, out Object o) || !o)
			{
				string last = path.Substring(path.LastIndexOf('/') + 1);
				if (text) o = file == null ? null : new TextAsset(File.ReadAllText(file)) { name = last };
				else if (prefab)
				{
					o = new GameObject(last, false) { placeholder_ = true };
					if (Player.Prefabs.TryGetValue(path, out Type[] scripts)) foreach (Type s in scripts) ((GameObject)o).AddComponent(s);
				}
				else o = Blank(t, last);
				cache_[key] = o;
			}
			return o is GameObject g && t != typeof(Object) && t != typeof(GameObject) ? g.GetComponent(t) : o;
		}

		static string TextFile(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
			foreach (string ext in new[] { ".json", ".txt" })
				if (File.Exists(Path.Combine(dir, path + ext))) return Path.Combine(dir, path + ext);
			return null;
		}

		internal static Object Blank(Type t, string name)
		{
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name;
			return o;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { isDone = true };
	}

	/// <summary>Log lines go to standard output ("Debug.Log: ...").</summary>
	public static class Debug
	{
		static bool inCallback_;

		public static void Log(object message) => Write("Debug.Log", message?.ToString(), "", LogType.Log);
		public static void LogWarning(object message) => Write("Debug.LogWarning", message?.ToString(), "", LogType.Warning);
		public static void LogError(object message) => Write("Debug.LogError", message?.ToString(), "", LogType.Error);
		internal static void LogException(Exception e) => Write("Exception", e.GetType().Name + ": " + e.Message, e.StackTrace, LogType.Exception);

		static void Write(string kind, string message, string stackTrace, LogType type)
		{
			Console.WriteLine(kind + ": " + message + (type == LogType.Exception ? "\n" + stackTrace : ""));
			if (Application.log_ == null || inCallback_ || Environment.CurrentManagedThreadId != Player.mainThread_) return;
			inCallback_ = true;
			try { Application.log_(message, stackTrace, type); }
			catch (Exception e) { Console.WriteLine("Exception: " + e); }
			finally { inCallback_ = false; }
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, A, D, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, PageUp, PageDown, Escape }

	/// <summary>A finger on the screen.</summary>
	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Device input: no touches, keys or buttons here (the start delivers taps as messages).</summary>
	public static class Input
	{
		public static Vector3 mousePosition => Vector3.zero;
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => new Touch();
		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetKeyDown(string name) => false;
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static float GetAxis(string axisName) => 0;
	}

	/// <summary>Rays hit nothing; box colliders touch (trigger contacts).</summary>
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = -1)
		{
			hitInfo = new RaycastHit();
			return false;
		}

		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = -1) => new RaycastHit[0];

		static HashSet<(Collider, Collider)> touching_ = new HashSet<(Collider, Collider)>();

		/// <summary>
		/// Trigger contacts, as for trigger colliders with a rigidbody: when the boxes of two enabled colliders of live objects
		/// (size and center scaled by the transform, axis-aligned) start to overlap, the scripts of each get OnTriggerEnter
		/// with the other, once until they part.
		/// </summary>
		internal static void Contacts()
		{
			BoxCollider[] all = Player.objects_.Where(g => g.Live).SelectMany(g => g.components_.OfType<BoxCollider>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			foreach (BoxCollider a in all.Where(c => c.gameObject.components_.Any(m => m is MonoBehaviour && Player.Methods(m.GetType(), "OnTriggerEnter").Length > 0)))
				foreach (BoxCollider b in all)
					if (a.gameObject != b.gameObject && Overlap(a, b)) now.Add((a, b));
			foreach (var (a, b) in now)
				if (!touching_.Contains((a, b)) && a && b) Player.Send(new[] { a.gameObject }, "OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
			touching_ = now;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 d = a.transform.TransformPoint(a.center) - b.transform.TransformPoint(b.center);
			Vector3 s = Vector3.Scale(a.size, a.transform.lossyScale), t = Vector3.Scale(b.size, b.transform.lossyScale);
			return Mathf.Abs(d.x) * 2 < Mathf.Abs(s.x) + Mathf.Abs(t.x) && Mathf.Abs(d.y) * 2 < Mathf.Abs(s.y) + Mathf.Abs(t.y)
				&& Mathf.Abs(d.z) * 2 < Mathf.Abs(s.z) + Mathf.Abs(t.z);
		}
	}

	/// <summary>Layer names and numbers (new names get the next free number from 8).</summary>
	public struct LayerMask
	{
		static readonly List<string> names_ = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public static int NameToLayer(string layerName)
		{
			if (!names_.Contains(layerName)) names_.Add(layerName);
			return names_.IndexOf(layerName);
		}
	}

	/// <summary>A 960x640 screen.</summary>
	public static class Screen
	{
		public static int width => 960;
		public static int height => 640;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
