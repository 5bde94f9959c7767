// The host: plays the engine player's part for the game. It sets the screen and the data folder,
// registers the scene builders, loads the first scene, then runs frames from input lines:
// wait S, tap X Y | tap NAME, hold X Y S | hold NAME S, swipe X1 Y1 X2 Y2 S, show NAME; # skips a line.
// A touch is lifted in the first frame of the next command other than show.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Program
{
	/// <summary>A touch that is still down; the next command's first frame lifts it, so that a
	/// show right after a tap or hold sees it held.</summary>
	static Vector2? down;

	static int Main(string[] args)
	{
		string scene = "Paralax", data = Path.Combine(Path.GetTempPath(), "game-data");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else scene = args[i];
		}
		Directory.CreateDirectory(data);
		Screen.width = 1280;
		Screen.height = 720;
		Application.persistentDataPath = data;
		Scenes.Register();
		Application.LoadLevel(scene);
		string line;
		while ((line = Console.ReadLine()) != null) Run(line.Trim());
		return 0;
	}

	static void Run(string line)
	{
		if (line == "" || line.StartsWith("#")) return;
		Console.WriteLine("> " + line);
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string rest = string.Join(" ", w, 1, w.Length - 1);
		if (w[0] != "show" && down != null)
		{
			Frame(TouchPhase.Ended, down.Value, Vector2.zero);
			Input.SetTouches();
			down = null;
		}
		switch (w[0])
		{
			case "wait":
				for (int i = Frames(w[1]); i > 0; i--) Engine.Frame();
				break;
			case "tap":
				Touch(Point(w, 1, w.Length - 1), 0);
				break;
			case "hold":
				Touch(Point(w, 1, w.Length - 2), Frames(w[w.Length - 1]));
				break;
			case "swipe":
				Swipe(Point(w, 1, 2), Point(w, 3, 4), Frames(w[5]));
				break;
			case "show":
				Show(rest);
				break;
			default:
				Console.WriteLine("Unknown command: " + line);
				break;
		}
	}

	static int Frames(string seconds)
	{
		return (int)Math.Round(float.Parse(seconds, CultureInfo.InvariantCulture) / Time.deltaTime);
	}

	/// <summary>Words from..to are a pixel "X Y", or the name of an active object, whose position is
	/// taken through Camera.main (a GUI element's position is already a viewport point).</summary>
	static Vector2? Point(string[] w, int from, int to)
	{
		float x, y;
		if (to == from + 1 && float.TryParse(w[from], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(w[to], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			return new Vector2(x, y);
		string name = string.Join(" ", w, from, to - from + 1);
		GameObject go = GameObject.Find(name);
		if (go == null)
		{
			Console.WriteLine("No active object " + name);
			return null;
		}
		Vector3 p = go.transform.position;
		if (go.GetComponent<GUIText>() != null || go.GetComponent<GUITexture>() != null)
			return new Vector2(p.x * Screen.width, p.y * Screen.height);
		return Camera.main.WorldToScreenPoint(p);
	}

	static void Frame(TouchPhase phase, Vector2 at, Vector2 delta)
	{
		Input.SetTouches(new Touch { phase = phase, position = at, deltaPosition = delta });
		Engine.Frame();
	}

	/// <summary>Down for one frame, kept still for the given frames, lifted in the next.</summary>
	static void Touch(Vector2? at, int frames)
	{
		if (at == null) return;
		Frame(TouchPhase.Began, at.Value, Vector2.zero);
		for (int i = 1; i < frames; i++) Frame(TouchPhase.Stationary, at.Value, Vector2.zero);
		down = at;
	}

	static void Swipe(Vector2? from, Vector2? to, int frames)
	{
		if (from == null || to == null) return;
		frames = Math.Max(frames, 1);
		Vector2 step = (to.Value - from.Value) * (1f / frames), at = from.Value;
		Frame(TouchPhase.Began, at, Vector2.zero);
		for (int i = 0; i < frames; i++)
		{
			at += step;
			Frame(TouchPhase.Moved, at, step);
		}
		down = at;
	}

	/// <summary>The object (an active one first) with its active state and position, and each component's
	/// public fields and properties.</summary>
	static void Show(string name)
	{
		GameObject go = GameObject.Find(name) ?? Engine.Lookup(name);
		if (go == null)
		{
			Console.WriteLine("No object " + name);
			return;
		}
		Console.WriteLine(name + ": active=" + go.activeInHierarchy + " position=" + go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
		{
			string line = "  " + c.GetType().Name + ":";
			for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
				foreach (FieldInfo f in t.GetFields(flags)) line += " " + f.Name + "=" + Format(f.GetValue(c));
				foreach (PropertyInfo p in t.GetProperties(flags))
					if (p.GetIndexParameters().Length == 0 && p.GetMethod.GetBaseDefinition() == p.GetMethod)
						line += " " + p.Name + "=" + Format(p.GetValue(c));
			}
			Console.WriteLine(line);
		}
	}

	static string Format(object value)
	{
		if (value is UnityEngine.Object) return ((UnityEngine.Object)value).name;
		if (value is IEnumerable && !(value is string))
		{
			string items = "";
			foreach (object item in (IEnumerable)value) items += (items == "" ? "" : ", ") + Format(item);
			return "[" + items + "]";
		}
		return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture).Replace("\n", "\\n");
	}
}
