// A plain stand-in for the Unity engine, not Unity itself: the host's part (frames, coroutines,
// scene loading), time, input, screen, saved preferences and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Runs what Unity's player loop would: Start where due, Update, then coroutines.
	/// </summary>
	public static class Host
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<string> scenes = new List<string> ();
		internal static string scene = string.Empty;
		static List<Coroutine> coroutines = new List<Coroutine> ();
		static int frame;
		static double clock;

		public static void Frame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			frame++;
			clock += deltaTime;
			foreach (Behaviour b in Behaviours ())
				if (Running (b) && !b.started) {
					b.started = true;
					Call (b, "Start");
				}
			foreach (Behaviour b in Behaviours ())
				if (Running (b) && b.started)
					Call (b, "Update");
			foreach (Coroutine c in coroutines.ToArray ()) {
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
					coroutines.Remove (c);
				else if (frame >= c.frame && clock + 1e-5 >= c.time)
					Step (c);
			}
		}

		public static void Reset ()
		{
			foreach (GameObject o in objects.ToArray ())
				if (!o.destroyed)
					o.Remove ();
			coroutines.Clear ();
			scenes.Clear ();
			scene = string.Empty;
			PlayerPrefs.prefs = null;
			Time.deltaTime = 0;
		}

		static Behaviour[] Behaviours ()
		{
			return objects.SelectMany (o => o.components).OfType<Behaviour> ().ToArray ();
		}

		static bool Running (Behaviour b)
		{
			return !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Call (Behaviour b, string method)
		{
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null)
				m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		// Runs a coroutine to its next yield: null and WaitForEndOfFrame wait for the next frame,
		// WaitForSeconds for that much frame time.
		static void Step (Coroutine c)
		{
			if (!c.routine.MoveNext ()) {
				coroutines.Remove (c);
				return;
			}
			c.frame = frame + 1;
			c.time = clock + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
		}

		internal static void Load (string name)
		{
			if (!scenes.Contains (name))
				scenes.Add (name);
			scene = name;
			foreach (GameObject o in objects.ToArray ())
				if (!o.destroyed && !o.kept && o.transform.parent == null)
					o.Remove ();
			Console.WriteLine ("Scene: " + name);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal double time;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame
	{
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		// The device's tilt, which the host's part sets.
		public static Vector3 acceleration;
	}

	public static class Screen
	{
		public static int width { get; private set; }

		public static int height { get; private set; }

		public static void SetResolution (int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Application
	{
		[Obsolete ("Use SceneManager.LoadScene")]
		public static void LoadLevel (string name)
		{
			Host.Load (name);
		}

		/// <summary>
		/// Unity takes a build settings index; here the index counts scenes in the order in which
		/// they were first loaded.
		/// </summary>
		[Obsolete ("Use SceneManager.LoadScene")]
		public static void LoadLevel (int index)
		{
			Host.Load (Host.scenes [index]);
		}

		// The index of the loaded scene, in the order in which scenes were first loaded.
		[Obsolete ("Use SceneManager.GetActiveScene")]
		public static int loadedLevel {
			get { return Host.scenes.IndexOf (Host.scene); }
		}

		[Obsolete ("Use SceneManager.GetActiveScene")]
		public static string loadedLevelName {
			get { return Host.scene; }
		}

		/// <summary>
		/// Unity picks this folder for each platform; this stub reads it from an environment
		/// variable or uses the working folder.
		/// </summary>
		public static string persistentDataPath {
			get { return Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH") ?? Path.Combine (Environment.CurrentDirectory, "persistent"); }
		}
	}

	/// <summary>
	/// Held in memory; Save writes them as lines of key and value to a text file under
	/// persistentDataPath, which is read back on first use.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, string> prefs;

		static string file {
			get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.txt"); }
		}

		static Dictionary<string, string> Prefs {
			get {
				if (prefs == null)
					prefs = File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('\t')).ToDictionary (p => p [0], p => p [1]) : new Dictionary<string, string> ();
				return prefs;
			}
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Prefs.TryGetValue (key, out string v) ? int.Parse (v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Prefs [key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static float GetFloat (string key, float defaultValue = 0f)
		{
			return Prefs.TryGetValue (key, out string v) ? float.Parse (v, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static void SetFloat (string key, float value)
		{
			Prefs [key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static void Save ()
		{
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllLines (file, Prefs.Select (p => p.Key + "\t" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// Unlike Unity, which loads the scene at the next frame, this changes the scene and
		/// removes its objects at once.
		/// </summary>
		public static void LoadScene (string sceneName)
		{
			Host.Load (sceneName);
		}

		/// <summary>
		/// Loads at once and returns nothing, where Unity loads in the background and returns an
		/// AsyncOperation.
		/// </summary>
		public static void LoadSceneAsync (string sceneName)
		{
			Host.Load (sceneName);
		}
	}
}
