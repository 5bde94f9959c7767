// Stand-in for the Unity engine's cameras, renderers, GUI elements and animator. Nothing is drawn:
// these keep the values that the game sets and answer its questions about them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along z, sized by the screen's aspect.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5;
		public float nearClipPlane { get; set; } = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float height { get { return orthographicSize * 2; } }
		float width { get { return height * Screen.width / Screen.height; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * width, p.y + (v.y - 0.5f) * height, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / width + 0.5f, (w.y - p.y) / height + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 v = WorldToViewportPoint(w);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}

	public class Material
	{
		public Vector2 mainTextureOffset { get; set; }
		public override string ToString() { return "offset " + mainTextureOffset; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	/// <summary>Art that is not here: a blank sprite of the size the host gives.</summary>
	public class Sprite : Object
	{
		public Bounds bounds { get; private set; }
		public Sprite(float width, float height)
		{
			name = "blank";
			bounds = new Bounds(Vector3.zero, new Vector3(width, height, 0));
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;

		public override Bounds bounds
		{
			get
			{
				Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
				return new Bounds(transform.position, Vector3.Scale(size, transform.lossyScale));
			}
		}
	}

	/// <summary>Text placed at a viewport point.</summary>
	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
		public int fontSize { get; set; } = 16;

		/// <summary>A pixel rectangle around the text: half a font size wide per letter.</summary>
		public Rect GetScreenRect()
		{
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (string l in lines) longest = Math.Max(longest, l.Length);
			float w = longest * fontSize * 0.5f, h = lines.Length * fontSize;
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width - w / 2, p.y * Screen.height - h / 2, w, h);
		}
	}

	/// <summary>A picture placed at a viewport point, its pixel rectangle given by pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Rect pixelInset { get; set; }

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static void Label(Rect position, string text) { }
		public static bool Button(Rect position, string text) { return false; }
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		internal AnimatorStateInfo(string state) { this.state = state; }
		public bool IsName(string name) { return state == name; }
	}

	/// <summary>Plays the clips that the host attaches in place of the animation assets: each frame the
	/// first clip whose bool condition holds advances and sends its events as their times pass.</summary>
	public class Animator : Behaviour
	{
		class Clip
		{
			public string state, condition;
			public bool when;
			public float length;
			public (float time, string method)[] events;
		}

		readonly List<Clip> clips = new List<Clip>();
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Clip current;
		float clipTime;

		public float speed { get; set; } = 1;
		public string state { get { return current == null ? null : current.state; } }
		public Dictionary<string, bool> parameters { get { return bools; } }

		public void AddClip(string state, string condition, bool when, float length, params (float time, string method)[] events)
		{
			clips.Add(new Clip { state = state, condition = condition, when = when, length = length, events = events });
		}

		public void SetBool(string name, bool value) { bools[name] = value; }

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state); }

		internal void Step()
		{
			Clip playing = clips.Find(c => GetBool(c.condition) == c.when);
			if (playing != current)
			{
				current = playing;
				clipTime = 0;
			}
			if (playing == null) return;
			float from = clipTime;
			clipTime = Math.Min(playing.length, clipTime + Time.deltaTime * speed);
			foreach (var e in playing.events)
				if (e.time > from && e.time <= clipTime) SendMessage(e.method);
		}
	}
}
