// Stand-in for Unity's UnityEngine (the engine is not here and is not rebuilt): the frame loop,
// scene loading, time, input, screen, saved settings, resources and the log. The host lists the
// scenes, feeds the input and drives the frames through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>The host's side: what Unity's player would do around the scripts.</summary>
	public static class Engine
	{
		public const float step = 1f / 30;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> coroutines = new List<Routine>();
		internal static (string name, Action build)[] scenes;
		internal static int pending = -1;
		static int frame;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float resumeAt;
			public int frame;
		}

		/// <summary>Clears everything, takes the scenes in build order and loads one of them.</summary>
		public static void Start(int level, params (string name, Action build)[] buildOrder)
		{
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			coroutines.Clear();
			Input.Reset();
			scenes = buildOrder;
			pending = -1;
			Time.timeScale = 1;
			Screen.width = 800;
			Screen.height = 480;
			Application.platform = RuntimePlatform.WindowsEditor;
			Load(level);
		}

		/// <summary>Runs frames: contacts, Start, Update, coroutines, LateUpdate, then a pending load.</summary>
		public static void Frame(int count = 1)
		{
			for (int n = 0; n < count; n++)
			{
				frame++;
				Time.time += Time.deltaTime;
				Physics.Contacts();
				foreach (MonoBehaviour m in Scripts()) if (!m.started && m.enabled && m.Live) { m.started = true; m.Send("Start"); }
				SendToRunning("Update");
				foreach (Routine r in coroutines.ToArray())
					if (!r.owner.Live) coroutines.Remove(r);
					else if (coroutines.Contains(r) && frame > r.frame && Time.time >= r.resumeAt) Step(r);
				SendToRunning("LateUpdate");
				Input.EndFrame();
				if (pending >= 0) { int level = pending; pending = -1; Load(level); }
			}
		}

		public static void Seconds(float seconds) { Frame((int)Math.Ceiling(seconds / step)); }

		static MonoBehaviour[] Scripts() { return objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray(); }

		/// <summary>Sends the message to each started, enabled script on an active object.</summary>
		static void SendToRunning(string message)
		{
			foreach (MonoBehaviour m in Scripts()) if (m.started && m.enabled && m.Live) m.Send(message);
		}

		internal static void Run(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			coroutines.Add(r);
			Step(r);
		}

		static void Step(Routine r)
		{
			if (!r.body.MoveNext()) { coroutines.Remove(r); return; }
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
		}

		static void Load(int level)
		{
			foreach (GameObject g in objects.ToArray()) if (!g.transform.root.gameObject.keep) Object.Destroy(g);
			Application.loadedLevel = level;
			Time.levelStart = Time.time;
			scenes[level].build();
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
		internal static float levelStart;
		public static float time { get; internal set; }
		public static float deltaTime { get { return Engine.step * timeScale; } }
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public enum RuntimePlatform { OSXEditor, WindowsEditor, IPhonePlayer, Android }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) { Engine.pending = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.FindIndex(Engine.scenes, s => s.name == name)); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public enum KeyCode { Return, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>The host feeds the fields; a button's down and up each hold for their own frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static List<KeyCode> keysDown = new List<KeyCode>();
		static bool wasHeld;

		public static bool GetMouseButton(int button) { return mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return mouseHeld && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !mouseHeld && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyDown(string name) { return GetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame()
		{
			wasHeld = mouseHeld;
			keysDown.Clear();
		}

		internal static void Reset()
		{
			mousePosition = acceleration = Vector3.zero;
			mouseHeld = wasHeld = false;
			touches = new Touch[0];
			keysDown.Clear();
		}
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static string GetString(string key)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	/// <summary>A blank asset of the type asked, named after its file in the game's Resources folder.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, null); }

		public static Object Load(string path, Type type)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			Object asset = (Object)Activator.CreateInstance(type ?? (file.EndsWith(".prefab") ? typeof(GameObject) : typeof(Object)));
			asset.name = Path.GetFileName(path);
			Engine.objects.Remove(asset as GameObject);
			return asset;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
