// Stand-in for the Unity engine (the host, not rebuilt): immediate-mode GUI. Each OnGUI records what it
// draws into the frame's screen (GUI.LastFrame) that the host prints; there is no layout engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public static class GUI
	{
		/// <summary>The screen of the last finished frame, back to front (higher GUI.depth first).</summary>
		public static List<string> LastFrame = new List<string>();

		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white;
		public static int depth;

		static GUISkin current, builtin;
		/// <summary>The skin in use; null sets the default one.</summary>
		public static GUISkin skin
		{
			get { return current != null ? current : builtin ?? (builtin = new GUISkin()); }
			set { current = value; }
		}

		class Block { public int depth; public List<string> lines = new List<string>(); }
		static List<Block> blocks = new List<Block>();
		static Block block;

		struct Group { public float x, y; public Rect clip; }
		static List<Group> groups = new List<Group>();

		internal static void BeginFrame()
		{
			blocks.Clear();
			block = null;
		}

		internal static void BeginOnGUI()
		{
			Close();
			block = new Block();
			blocks.Add(block);
			matrix = Matrix4x4.identity;
			color = Color.white;
			current = null;
			depth = 0;
			groups.Clear();
		}

		internal static void EndFrame()
		{
			Close();
			block = null;
			LastFrame = blocks.OrderByDescending(b => b.depth).SelectMany(b => b.lines).ToList();
		}

		// An OnGUI's lines sort by the depth it last set.
		static void Close()
		{
			if (block != null)
				block.depth = depth;
		}

		internal static void Record(string line)
		{
			if (block == null) {
				block = new Block();
				blocks.Add(block);
			}
			block.lines.Add(line);
		}

		/// <summary>A number for the screen: rounded to two decimals, no trailing zeros.</summary>
		internal static string Num(float v)
		{
			return (Math.Round((double)v, 2) + 0.0).ToString("0.##", CultureInfo.InvariantCulture);
		}

		internal static string Name(Object o)
		{
			return o == null ? "none" : o.name;
		}

		internal static string Text(string s)
		{
			return "\"" + (s ?? "").Replace("\n", "\\n") + "\"";
		}

		/// <summary>Puts a rect through the groups (offset and clip) and the matrix; false when nothing is left.</summary>
		static bool Place(Rect r, out Rect screen)
		{
			screen = r;
			if (groups.Count > 0) {
				Group g = groups[groups.Count - 1];
				r.x += g.x;
				r.y += g.y;
				r = Clip(r, g.clip);
				if (r.width <= 0 || r.height <= 0)
					return false;
			}
			Vector3 p = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0));
			float sx = (float)Math.Sqrt(matrix.m00 * matrix.m00 + matrix.m10 * matrix.m10);
			float sy = (float)Math.Sqrt(matrix.m01 * matrix.m01 + matrix.m11 * matrix.m11);
			screen = new Rect(p.x, p.y, r.width * sx, r.height * sy);
			return true;
		}

		static Rect Clip(Rect r, Rect c)
		{
			float x = Math.Max(r.x, c.x), y = Math.Max(r.y, c.y);
			return new Rect(x, y, Math.Min(r.xMax, c.xMax) - x, Math.Min(r.yMax, c.yMax) - y);
		}

		internal static string Col(Color c)
		{
			return "(" + Num(c.r) + ", " + Num(c.g) + ", " + Num(c.b) + ", " + Num(c.a) + ")";
		}

		static string Where(Rect r)
		{
			return Num(r.x) + " " + Num(r.y) + " " + Num(r.width) + " " + Num(r.height);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Rect r;
			if (image != null && Place(position, out r))
				Record("texture " + image.name + " " + Where(r) + " alpha " + Num(color.a));
		}

		public static void Label(Rect position, string text)
		{
			Rect r;
			if (Place(position, out r))
				Record("label " + Text(text) + " " + Where(r));
		}

		/// <summary>True on the frame the left mouse button is released inside the button.</summary>
		public static bool Button(Rect position, Texture image)
		{
			Rect r;
			if (!Place(position, out r))
				return false;
			Record("button " + Name(image) + " " + Where(r));
			if (!Input.GetMouseButtonUp(0))
				return false;
			Vector3 m = Input.mousePosition;
			return r.Contains(new Vector2(m.x, Screen.height - m.y));
		}

		/// <summary>Later rects are relative to the group's corner and clipped to it.</summary>
		public static void BeginGroup(Rect position)
		{
			Group g = new Group { x = position.x, y = position.y };
			if (groups.Count > 0) {
				Group p = groups[groups.Count - 1];
				g.x += p.x;
				g.y += p.y;
				g.clip = Clip(new Rect(g.x, g.y, position.width, position.height), p.clip);
			} else
				g.clip = new Rect(g.x, g.y, position.width, position.height);
			groups.Add(g);
		}

		public static void EndGroup()
		{
			groups.RemoveAt(groups.Count - 1);
		}
	}

	public static class GUIUtility
	{
		/// <summary>Rotates the GUI by angle degrees around a screen point.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one)
				* Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle();
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	/// <summary>A layout option: with no layout engine it has no effect.</summary>
	public sealed class GUILayoutOption
	{
	}

	/// <summary>
	/// Automatic layout without the layout: entries are recorded in order with no rects. The host's
	/// typed, pressed and selected are the text field's text, the pressed button's label and the
	/// selected toolbar label for one frame.
	/// </summary>
	public static class GUILayout
	{
		public static string typed, pressed, selected;

		internal static void EndHostFrame()
		{
			typed = pressed = selected = null;
		}

		static readonly GUILayoutOption option = new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float w) { return option; }
		public static GUILayoutOption MinWidth(float w) { return option; }
		public static GUILayoutOption MaxHeight(float h) { return option; }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		/// <summary>Records the scroll position and keeps it: the caller scrolls.</summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			GUI.Record("scroll " + GUI.Num(scrollPosition.x) + " " + GUI.Num(scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() { }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			GUI.Record("label " + GUI.Text(text));
		}

		public static void Box(string text, params GUILayoutOption[] options)
		{
			GUIStyleState s = GUI.skin.box.normal;
			GUI.Record("box " + GUI.Text(text) + " bg " + GUI.Name(s.background) + " color " + GUI.Col(s.textColor));
		}

		public static string TextField(string text, params GUILayoutOption[] options)
		{
			if (typed != null)
				text = typed;
			GUI.Record("field " + GUI.Text(text));
			return text;
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.Record("button " + GUI.Text(text));
			return pressed != null && pressed == text;
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options)
		{
			int i = Array.IndexOf(texts, GUILayout.selected);
			if (GUILayout.selected != null && i >= 0)
				selected = i;
			GUI.Record("toolbar " + string.Join("|", texts) + " selected " + selected);
			return selected;
		}
	}
}
