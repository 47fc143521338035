// Stand-in for the Unity engine's static services (UnityEngine.Time, Input, PlayerPrefs, Debug,
// Application, Screen, GUI, GUIStyle, GUIContent, GUIUtility, WaitForSeconds): plain state, and
// what a player would notice printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time => (float)Engine.time;
		public static float deltaTime => Engine.deltaTime;
		public static float realtimeSinceStartup => (float)Engine.realtime;
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Axes, buttons and keys by name, set by the host.</summary>
	public static class Input
	{
		internal static readonly Dictionary<string, float> values = new Dictionary<string, float>();
		internal static readonly Dictionary<string, int> down = new Dictionary<string, int>();

		public static void Hold(string name, float value)
		{
			if (!values.ContainsKey(name)) down[name] = Engine.FrameCount + 1;
			values[name] = value;
		}

		public static void Release(string name) => values.Remove(name);

		public static float GetAxis(string name) => values.TryGetValue(name, out var v) ? v : 0;
		public static float GetAxisRaw(string name) => GetAxis(name);
		public static bool GetButton(string name) => GetAxis(name) != 0;
		public static bool GetKeyDown(string name) => GetButton(name) && down[name] == Engine.FrameCount;
	}

	/// <summary>Kept in a small text file, one `key=value` a line.</summary>
	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		internal static Dictionary<string, string> values;

		static Dictionary<string, string> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1))
			: new Dictionary<string, string>();

		static void Set(string key, string value)
		{
			Values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? (int)float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static float GetFloat(string key) => Values.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print("[log] " + (message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message?.ToString() ?? "Null"));
		/// <summary>
		/// Has an empty body in this stub, so nothing is drawn; Unity draws the line in the Scene
		/// view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			if (Engine.Scenes.ContainsKey(name)) Engine.pendingLoad = name;
			else Engine.Print("[error] Application.LoadLevel: scene '" + name + "' is not in the build");
		}

		public static void Quit()
		{
			Engine.Print("[quit]");
			Engine.Quit = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1600 by 800 in this stub, whereas Unity reports the actual screen or window
		/// size.
		/// </summary>
		public static int width => 1600;
		public static int height => 800;
		public static bool showCursor = true;
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	/// <summary>Text metrics with a fixed character width and line height.</summary>
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public float charWidth = 10, lineHeight = 20;

		public Vector2 CalcSize(GUIContent content)
		{
			var lines = (content.text ?? "").Split('\n');
			return new Vector2(lines.Max(l => l.Length) * charWidth, lines.Length * lineHeight);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			int perLine = Math.Max(1, (int)(width / charWidth));
			return (content.text ?? "").Split('\n').Sum(l => Math.Max(1, (l.Length + perLine - 1) / perLine)) * lineHeight;
		}
	}

	/// <summary>Records what each frame draws: labels and textures with their rect and colour.</summary>
	public static class GUI
	{
		public class Drawn
		{
			public Rect rect;
			public string text;
			public Texture texture;
			public Color color;
			public GUIStyle style;
		}

		public static Color color = Color.white;
		public static Matrix4x4 matrix;
		public static int depth;
		public static readonly List<Drawn> drawn = new List<Drawn>();

		internal static void Clear()
		{
			drawn.Clear();
			color = Color.white;
		}

		public static void Label(Rect rect, string text, GUIStyle style) => drawn.Add(new Drawn { rect = rect, text = text, color = color, style = style });
		public static void DrawTexture(Rect rect, Texture image) => drawn.Add(new Drawn { rect = rect, texture = image, color = color });
		/// <summary>
		/// The scale mode, alpha blending and aspect arguments are ignored here; Unity uses them to
		/// fit the image inside the rect.
		/// </summary>
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode) => DrawTexture(rect, image);
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode, bool alphaBlend) => DrawTexture(rect, image);
		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode, bool alphaBlend, float aspect) => DrawTexture(rect, image);
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Empty in this stub, so GUI.matrix is left unchanged; Unity adds a rotation about the
		/// pivot to GUI.matrix.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}
}
