// Stand-in for the Unity player loop, which is not rebuilt: the scene's objects, the frame step in Unity's order,
// coroutines, delayed Destroy, LoadLevel and contacts; with Time, Screen, Application, PlayerPrefs, Input and WWW.
// The host in example/ builds the scenes, sets the input and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		// One frame of game time at timeScale 1, so that runs repeat exactly.
		public const float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject>();
		// The host builds the named scene when a level loads.
		public static Action<string> buildScene;
		static double clock;
		static List<Routine> routines = new List<Routine>();
		static List<Routine> doomed = new List<Routine>();

		// A coroutine that resumes at a game time, or an object that is destroyed then.
		class Routine
		{
			public MonoBehaviour owner;
			public Object target;
			public IEnumerator body;
			public double until;
		}

		public static void Step()
		{
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			Time.time = (float)clock;
			foreach (MonoBehaviour behaviour in Live(false))
			{
				behaviour.started = true;
				Send(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in Live(true))
				Send(behaviour, "Update");
			foreach (Routine routine in routines.ToList())
				if (Due(routine) && routines.Contains(routine))
					Advance(routine);
			foreach (MonoBehaviour behaviour in Live(true))
				Send(behaviour, "LateUpdate");
			GUI.Begin();
			foreach (MonoBehaviour behaviour in Live(true))
				Send(behaviour, "OnGUI");
			GUI.click = GUI.typed = null;
			Input.EndFrame();
			foreach (Routine destroy in doomed.Where(Due).ToList())
				Remove(destroy);
			if (Application.pending != null)
			{
				string level = Application.pending;
				Application.pending = null;
				objects.Clear();
				routines.Clear();
				doomed.Clear();
				Application.loadedLevelName = level;
				buildScene(level);
			}
		}

		static List<MonoBehaviour> Live(bool started)
		{
			return objects.Where(o => o.active).SelectMany(o => o.components).OfType<MonoBehaviour>()
				.Where(b => b.enabled && b.started == started).ToList();
		}

		static bool Due(Routine routine)
		{
			return clock >= routine.until - 1e-6;
		}

		// Messages are found by reflection, private ones included; a script's error is printed and the frame goes on.
		internal static void Send(Component component, string message, params object[] args)
		{
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			try
			{
				method.Invoke(component, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("error: " + e.InnerException.Message);
			}
		}

		// A contact that a physics engine would report, sent to each component of both objects.
		public static void Contact(GameObject a, GameObject b, string message, Func<GameObject, object> other)
		{
			foreach (Component component in a.components.ToList())
				Send(component, message, other(b));
			foreach (Component component in b.components.ToList())
				Send(component, message, other(a));
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Advance(new Routine { owner = owner, body = body });
		}

		// Runs to the next yield: WaitForSeconds waits that much game time, anything else (a finished WWW) a frame.
		static void Advance(Routine routine)
		{
			routines.Remove(routine);
			try
			{
				if (!routine.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				return;
			}
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.until = clock + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}

		internal static void Destroy(Object target, float t)
		{
			doomed.Add(new Routine { target = target, until = clock + t });
		}

		static void Remove(Routine destroy)
		{
			doomed.Remove(destroy);
			GameObject gone = destroy.target as GameObject;
			if (gone == null)
			{
				Component component = (Component)destroy.target;
				component.gameObject.components.Remove(component);
				routines.RemoveAll(r => r.owner == component);
				return;
			}
			objects.Remove(gone);
			routines.RemoveAll(r => r.owner.gameObject == gone);
		}
	}

	public static class Time
	{
		public static float deltaTime, time;
		public static float timeScale = 1;
	}

	public static class Screen
	{
		public static int width, height, sleepTimeout;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName = string.Empty;
		// The build order, set by the host.
		public static string[] levels;
		public static bool quit;
		internal static string pending;

		public static void LoadLevel(string name)
		{
			pending = name;
		}

		public static void LoadLevel(int index)
		{
			pending = levels[index];
		}

		public static void Quit()
		{
			quit = true;
			Console.WriteLine("quit");
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		public static SortedDictionary<string, object> values = new SortedDictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, string.Empty); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }

		static T Get<T>(string key, T fallback)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : fallback;
		}
	}

	// Set by the host: keys and the pointer's press and release for one frame, the held pointer until released.
	public static class Input
	{
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		public static bool pointerDown, pointerHeld, pointerUp;
		public static Vector3 mousePosition;

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return pointerDown; }
		public static bool GetMouseButton(int button) { return pointerHeld; }
		public static bool GetMouseButtonUp(int button) { return pointerUp; }

		internal static void EndFrame()
		{
			keysDown.Clear();
			keysUp.Clear();
			pointerDown = pointerUp = false;
		}
	}

	// A real HTTP GET through HttpClient (which honours the http_proxy setting), done before the coroutine yields on it.
	public class WWW
	{
		public string text = string.Empty;
		public string error;

		public WWW(string url)
		{
			try
			{
				using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					text = client.GetStringAsync(url).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
