// Stand-in for the Unity engine's player loop, scene loading and messages, with the static services
// that the game reads: Application, Time, Screen, Input, Resources and Debug. The host program
// registers a builder for each scene and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public long frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string levelToLoad;
		static long frames;

		public static void Register(string scene, Action build) { scenes[scene] = build; }

		/// <summary>An object outside the scene: Find does not see it and it gets no messages.</summary>
		public static GameObject Prefab(string name) { return new GameObject(name, false); }

		/// <summary>Any scene object of that name, active or not.</summary>
		public static GameObject Lookup(string name) { return objects.Find(go => go.name == name); }

		/// <summary>One frame: Starts, FixedUpdate, physics, Update, coroutines, animators, OnGUI, then a
		/// pending asynchronous load; time then moves on by one fixed step.</summary>
		public static void Frame()
		{
			RunStarts();
			// FixedUpdate runs exactly once per frame here; Unity runs it zero or more times per
			// frame to keep a fixed timestep.
			Broadcast("FixedUpdate");
			PhysicsWorld.Step();
			Broadcast("Update");
			long frame = frames;
			foreach (Routine r in routines.ToArray())
			{
				if (r.frame == frame || Time.time < r.until || !routines.Contains(r)) continue;
				if (!Step(r)) routines.Remove(r);
			}
			foreach (Animator a in Live<Animator>()) if (Alive(a)) a.Step();
			Broadcast("OnGUI");
			if (levelToLoad != null)
			{
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
			frames++;
			Time.time = (float)(frames * (double)Time.deltaTime);
		}

		internal static void Load(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded: the host has no such scene.");
				return;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept) Destroy(go);
			Debug.Log("Loading scene " + name);
			building = true;
			try { build(); }
			finally { building = false; }
			foreach (GameObject go in objects.ToArray()) Awaken(go);
		}

		internal static void LoadAsync(string name) { levelToLoad = name; }

		internal static void Wake(Component c)
		{
			c.awoken = true;
			Invoke(c, "Awake", null);
		}

		/// <summary>Wakes every component of an object that has become active, and of its children.</summary>
		internal static void Awaken(GameObject go)
		{
			if (building || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (!c.awoken && !c.destroyed) Wake(c);
			foreach (Transform child in go.transform) Awaken(child.gameObject);
		}

		static void RunStarts()
		{
			bool ran = true;
			while (ran)
			{
				ran = false;
				foreach (GameObject go in objects.ToArray())
					foreach (Component c in go.components.ToArray())
						if (!c.started && c.awoken && Alive(c))
						{
							c.started = true;
							Invoke(c, "Start", null);
							ran = true;
						}
			}
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour m in Live<MonoBehaviour>())
				if (Alive(m)) Invoke(m, method, null);
		}

		internal static List<T> Live<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && c.started && Enabled(c)) list.Add((T)c);
			return list;
		}

		static bool Enabled(Component c) { return !(c is Behaviour) || ((Behaviour)c).enabled; }

		static bool Alive(Component c) { return !c.destroyed && c.go.activeInHierarchy && Enabled(c); }

		/// <summary>Calls the named method on every MonoBehaviour of an active scene object.</summary>
		internal static void Message(GameObject go, string method, object value, bool needsReceiver)
		{
			if (!go.inScene || go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) received |= Invoke(c, method, value);
			if (!received && needsReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>Finds the method by name, public or private, taking no parameter or one.</summary>
		static bool Invoke(Component c, string method, object value)
		{
			string key = c.GetType().FullName + "." + method + (value != null);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == method && candidate.GetParameters().Length <= 1
							&& (m == null || candidate.GetParameters().Length == (value != null ? 1 : 0)))
							m = candidate;
				methods[key] = m;
			}
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new object[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			return true;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		static bool Step(Routine r)
		{
			r.frame = frames;
			try
			{
				if (!r.body.MoveNext()) return false;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			// Anything yielded other than WaitForSeconds resumes the routine in the next frame;
			// Unity instead waits for a yielded coroutine to finish before resuming.
			r.until = wait != null ? Time.time + wait.seconds : 0;
			return true;
		}

		/// <summary>Ends the coroutines of objects that are no longer active or were destroyed.</summary>
		internal static void StopRoutines()
		{
			routines.RemoveAll(r => r.owner.destroyed || !r.owner.go.activeInHierarchy);
		}

		/// <summary>
		/// Destruction happens at once here: OnDestroy is called and the object is removed
		/// immediately, whereas Unity delays destruction until after the current Update loop.
		/// </summary>
		internal static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is MonoBehaviour && !c.destroyed) Invoke(c, "OnDestroy", null);
				c.destroyed = true;
				c.go.components.Remove(c);
				StopRoutines();
				return;
			}
			foreach (Transform child in go.transform) Destroy(child.gameObject);
			foreach (Component c in go.components.ToArray()) if (!(c is Transform)) Destroy(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(parent == null ? original.name + "(Clone)" : original.name);
			copy.tag = original.tag;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Component c in original.components)
			{
				if (c is Transform) continue;
				Component d = (Component)memberwise.Invoke(c, null);
				d.awoken = d.started = false;
				copy.Attach(d);
			}
			foreach (Transform child in original.transform) Clone(child.gameObject, copy.transform);
			if (!original.activeSelf) copy.SetActive(false);
			if (parent == null) Awaken(copy);
			return copy;
		}
	}

	/// <summary>
	/// Here persistentDataPath can be set and isEditor is always false; in Unity both are
	/// read-only, and isEditor is true in the editor.
	/// </summary>
	public static class Application
	{
		/// <summary>The folder for saved data, set by the host.</summary>
		public static string persistentDataPath { get; set; } = ".";
		public static bool isEditor { get { return false; } }
		public static void LoadLevel(string name) { Engine.Load(name); }
		public static void LoadLevelAsync(string name) { Engine.LoadAsync(name); }
		/// <summary>
		/// This stub only logs the address; Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		/// <summary>
		/// deltaTime is a fixed 0.02 seconds here, so Program.Frames turns 1.5 seconds into 75
		/// frames; in Unity it is the measured duration of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size can be set here; Unity's Screen.width and height are read-only and
		/// report the actual display.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	/// <summary>
	/// Load returns a blank AudioClip for any path; Unity returns the asset at that path under a
	/// Resources folder, or null when there is none.
	/// </summary>
	public static class Resources
	{
		/// <summary>Every resource is a blank clip of that name.</summary>
		public static Object Load(string path) { return new AudioClip(path); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(Line(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Line(message)); }

		public static void LogException(Exception exception)
		{
			MethodBase at = exception.TargetSite;
			LogError(exception.GetType().Name + ": " + exception.Message + (at != null ? " in " + at.DeclaringType.Name + "." + at.Name : ""));
		}

		static string Line(object message) { return ("" + message).Replace("\n", "\\n"); }
		/// <summary>
		/// DrawLine does nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>The host sets each frame's touches; the first one also drives mouse button 0.</summary>
	public static class Input
	{
		static Touch[] current = new Touch[0];

		public static void SetTouches(params Touch[] touches)
		{
			current = touches;
			if (touches.Length > 0) mousePosition = touches[0].position;
		}

		public static Touch[] touches { get { return (Touch[])current.Clone(); } }
		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetMouseButtonDown(int button) { return Phase(button) == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return Phase(button) >= TouchPhase.Ended; }

		public static bool GetMouseButton(int button)
		{
			TouchPhase? phase = Phase(button);
			return phase != null && phase < TouchPhase.Ended;
		}

		static TouchPhase? Phase(int button)
		{
			if (button != 0 || current.Length == 0) return null;
			return current[0].phase;
		}
	}
}
