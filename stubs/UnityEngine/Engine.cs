// Stand-in for the Unity engine's runtime (Unity is not on these machines): scenes, frames, coroutines, Invoke, time, input, prefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The part of the engine the host drives: the build settings (scene builders), the current scene's objects and the frame loop.
	/// </summary>
	public static class Engine
	{
		/// <summary>
		/// Every frame advances a fixed 1/60 s, scaled by timeScale, unlike Unity, where the frame
		/// time is measured.
		/// </summary>
		const float step = 1f / 60;
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public static List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static bool building;
		internal static double clock;
		internal static long frame;
		internal static string pending;
		internal static AsyncOperation loading;
		internal static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)> ();

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public string name;
			public long frame;
			public double until;
			public AsyncOperation operation;
			public bool Ready => frame < Engine.frame && (operation != null ? operation.isDone : until <= clock + 1e-6);
		}

		internal static bool Exists (string scene)
		{
			if (scenes.ContainsKey (scene))
				return true;
			Console.WriteLine ("Error: scene '" + scene + "' is not in the build settings");
			return false;
		}

		public static void LoadScene (string scene)
		{
			objects = new List<GameObject> ();
			routines.Clear ();
			invokes.Clear ();
			pending = null;
			loading = null;
			Console.WriteLine ("Loaded scene: " + scene);
			building = true;
			scenes [scene] ();
			building = false;
			foreach (GameObject g in objects.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (g.activeInHierarchy)
						Enable (c);
		}

		/// <summary>A template (prefab): an object outside every scene, for Instantiate to copy.</summary>
		public static GameObject Template (string name)
		{
			GameObject template = new GameObject (name);
			objects.Remove (template);
			return template;
		}

		public static void Run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / step); i++)
				Frame ();
		}

		public static void Frame ()
		{
			frame++;
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send (b, "Start");
				}
			foreach (MonoBehaviour b in live)
				if (b.started && b.gameObject.activeInHierarchy)
					Send (b, "Update");
			foreach (Routine r in routines.ToArray ())
				if (routines.Contains (r) && r.Ready)
					Step (r);
			foreach (var call in invokes.Where (i => i.time <= clock + 1e-6).ToList ()) {
				invokes.Remove (call);
				Send (call.owner, call.method);
			}
			if (loading != null) {
				// An async load advances a fixed 0.25 a frame, so it ends on the fourth frame; as
				// in Unity, it holds at 0.9 while allowSceneActivation is false.
				loading.progress = Math.Min (loading.allowSceneActivation ? 1f : 0.9f, loading.progress + 0.25f);
				if (loading.progress >= 1) {
					loading.isDone = true;
					pending = loading.scene;
				}
			}
			if (pending != null)
				LoadScene (pending);
			Input.axes.Clear ();
			Input.keys.Clear ();
		}

		internal static MethodInfo Method (Component target, string name) => target.GetType ().GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		internal static void Send (Component target, string message, params object[] args)
		{
			MethodInfo method = Method (target, message);
			method?.Invoke (target, method.GetParameters ().Length == 0 ? null : args);
		}

		internal static void Enable (GameObject g)
		{
			foreach (Component c in g.components.ToArray ())
				if (g.activeInHierarchy)
					Enable (c);
			foreach (Transform child in g.transform.children.ToArray ())
				if (child.gameObject.activeInHierarchy)
					Enable (child.gameObject);
		}

		internal static void Enable (Component c)
		{
			if (!(c is MonoBehaviour b))
				return;
			if (!b.awoken) {
				b.awoken = true;
				Send (b, "Awake");
			}
			Send (b, "OnEnable");
		}

		internal static void Start (MonoBehaviour owner, IEnumerator body, string name)
		{
			Routine r = new Routine { owner = owner, body = body, name = name };
			routines.Add (r);
			Step (r);
		}

		static void Step (Routine r)
		{
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			r.frame = frame;
			r.operation = r.body.Current as AsyncOperation;
			r.until = clock + (r.body.Current is WaitForSeconds wait ? wait.seconds : 0);
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay)
		{
			invokes.Add ((owner, method, clock + delay));
		}
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		public bool allowSceneActivation = true;
		internal string scene;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Only prints the address; Unity opens it.
		/// </summary>
		public static void OpenURL (string url)
		{
			Console.WriteLine ("Open URL: " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application quit");
			Engine.quit = true;
		}

		public static void LoadLevel (string name)
		{
			if (Engine.Exists (name))
				Engine.pending = name;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();

		public static float GetAxis (string axisName) => axes.TryGetValue (axisName, out float value) ? value : 0;

		public static bool GetKey (KeyCode key) => keys.Contains (key);
	}

	/// <summary>
	/// Only Escape is defined, so "key" with any other name fails to parse; Unity's KeyCode lists
	/// every key.
	/// </summary>
	public enum KeyCode { Escape = 27 }

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live in memory only and are lost when the process ends, unlike Unity, which saves
		/// them to disk.
		/// </summary>
		public static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) => values.TryGetValue (key, out object value) && value is int number ? number : defaultValue;

		public static void SetInt (string key, int value) => values [key] = value;

		public static void SetString (string key, string value) => values [key] = value;

		public static void DeleteAll () => values.Clear ();
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random ();

		public static int Range (int minInclusive, int maxExclusive) => generator.Next (minInclusive, maxExclusive);

		public static float Range (float minInclusive, float maxInclusive) => minInclusive + (float) generator.NextDouble () * (maxInclusive - minInclusive);
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			if (!Engine.Exists (sceneName))
				return null;
			return Engine.loading = new AsyncOperation { scene = sceneName };
		}
	}
}
