// Stand-in for the Unity engine's immediate-mode GUI. Nothing is laid out or drawn: each control
// of a pass is recorded (its window, kind and text) for the host to print and tests to read, and
// the host's clicks, typing and slider values are answered on the next pass.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public sealed class Control
	{
		public string Window, Kind, Text, Value; // Window: the title of the window it lies in, or null
		public override string ToString() => Kind + ": " + Text + (Value == null ? "" : " = " + Value);
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		public static GUISkin skin;
		static List<Control> drawing = new List<Control>();
		static string window;
		static (Control target, int index, string value)? pending;

		/// <summary>What the last pass drew, in order.</summary>
		public static IReadOnlyList<Control> Drawn { get; private set; } = new List<Control>();

		/// <summary>Host: clicks the button or toggle with that text (tags ignored); the topmost wins: windows lie over the
		/// rest of the screen, and the later drawn over the earlier.</summary>
		public static bool Click(string text) => Aim(c => (c.Kind == "button" || c.Kind == "toggle") && c.Text == text, text);
		/// <summary>Host: types into the text field on screen.</summary>
		public static bool Type(string text) => Aim(c => c.Kind == "textfield", text);
		/// <summary>Host: sets the n-th slider on screen, counting from 1.</summary>
		public static bool Slide(int n, float value)
		{
			var slider = Drawn.Where(c => c.Kind == "slider").Skip(n - 1).FirstOrDefault();
			return slider != null && Aim(c => c == slider, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		static bool Aim(System.Func<Control, bool> match, string value)
		{
			var target = Drawn.LastOrDefault(c => match(c) && c.Window != null) ?? Drawn.LastOrDefault(match);
			if (target == null) return false;
			pending = (target, Drawn.ToList().IndexOf(target), value);
			return true;
		}

		internal static void BeginPass() { drawing = new List<Control>(); window = null; }
		internal static void EndPass() { Drawn = drawing; pending = null; }

		internal static string Draw(string kind, string text, string value = null)
		{
			var control = new Control { Window = window, Kind = kind, Text = Regex.Replace(text, "</?[a-z]+(=[^>]*)?>", ""), Value = value };
			drawing.Add(control);
			return pending is var (target, index, answer) && index == drawing.Count - 1 && target.Kind == kind && target.Text == control.Text ? answer : null;
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			string outer = window;
			Draw("window", text);
			window = text;
			func(id);
			window = outer;
			return clientRect;
		}
		public static bool Button(Rect position, string text) => Draw("button", text) != null;
		public static void Label(Rect position, string text) => Draw("label", text);
		public static void Box(Rect position, string text) => Draw("box", text);
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static bool Button(string text) => GUI.Draw("button", text) != null;
		public static void Label(string text) => GUI.Draw("label", text);
		public static void Label(Texture2D image) => GUI.Draw("image", image ? image.name : "");
		public static bool Toggle(bool value, string text) => GUI.Draw("toggle", text, value ? "on" : "off") != null ? !value : value;
		public static string TextField(string text) => GUI.Draw("textfield", "", text) ?? text;
		public static float HorizontalSlider(float value, float leftValue, float rightValue)
		{
			string set = GUI.Draw("slider", "", value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
			return set == null ? value : Mathf.Clamp(float.Parse(set, System.Globalization.CultureInfo.InvariantCulture), leftValue, rightValue);
		}
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static GUILayoutOption Height(float height) => new GUILayoutOption();
	}
}
