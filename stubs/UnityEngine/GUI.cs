// A plain stand-in for the engine's API, written for these scripts: input given by the host, and an
// immediate-mode GUI whose shown text the host reads (Host.Shown) and clicks, types and slides.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { Escape }

	public static class Input {
		internal static HashSet<string> pressed = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();

		// What was pressed is down for one frame and up the frame after.
		internal static void NextFrame() {
			up = down;
			down = pressed;
			pressed = new HashSet<string>();
		}

		public static bool GetButtonDown(string name) { return down.Contains(name); }
		/// <summary>
		/// Unlike Unity, where GetButton stays true for every frame the button is held, this stub
		/// gives true only in the one frame after the host pressed it, the same as GetButtonDown.
		/// </summary>
		public static bool GetButton(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }

		public static float GetAxis(string name) {
			float value;
			axes.TryGetValue(name, out value);
			return value;
		}

		/// <summary>
		/// Unity smooths GetAxis and leaves GetAxisRaw unsmoothed; here both return the host's set
		/// value unchanged.
		/// </summary>
		public static float GetAxisRaw(string name) { return GetAxis(name); }
	}

	public static class Screen {
		public static int width = 1024;
		public static int height = 768;
		public static bool lockCursor;
		public static bool showCursor = true;
		public static bool fullScreen;
	}

	public enum ScaleMode { StretchToFill }

	public class Font : Object {
	}

	public class GUISkin : ScriptableObject {
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public Font font;
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUITexture : Behaviour {
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUILayoutOption {
	}

	public static class GUI {
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white;
		internal static string click, typed;
		internal static int slide = -1, sliders;
		internal static float slideValue;

		internal static void Show(string text) {
			if (!string.IsNullOrEmpty(text))
				Host.Shown.Add(text);
		}

		// The first control of the frame with the clicked text takes the click.
		static bool Clicked(string text) {
			if (click == null || click != text)
				return false;
			click = null;
			return true;
		}

		public static void Label(Rect position, string text) { Show(text); }

		public static void Label(Rect position, string text, GUIStyle style) { Show(text); }

		public static void Box(Rect position, string text) { Show(text); }

		/// <summary>
		/// Unlike Unity's editable text area, typed text never reaches this one; it always returns
		/// the text it was given.
		/// </summary>
		public static string TextArea(Rect position, string text) {
			Show(text);
			return text;
		}

		public static bool Button(Rect position, string text) {
			Show(text);
			return Clicked(text);
		}

		public static bool Toggle(Rect position, bool value, string text) {
			Show(text);
			return Clicked(text) ? !value : value;
		}

		public static string TextField(Rect position, string text) {
			if (typed != null) {
				text = typed;
				typed = null;
			}
			Show(text);
			return text;
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) {
			foreach (string t in texts)
				Show(t);
			int i = Array.IndexOf(texts, click);
			if (i < 0)
				return selected;
			click = null;
			return i;
		}

		public static float HorizontalSlider(Rect position, float value, float left, float right) {
			if (sliders++ != slide)
				return value;
			return Mathf.Clamp(slideValue, Math.Min(left, right), Math.Max(left, right));
		}

		/// <summary>
		/// The thumb can't be dragged here; unlike Unity, the value always comes back unchanged.
		/// </summary>
		public static float HorizontalScrollbar(Rect position, float value, float size, float left, float right) { return value; }

		public static void DrawTexture(Rect position, Texture image) { }

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	public static class GUILayout {
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Show(text); }

		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { }

		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }

		public static void BeginArea(Rect screenRect) { }

		public static void EndArea() { }

		/// <summary>
		/// Nothing scrolls here: the given position comes back as it was.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }

		public static void EndScrollView() { }
	}
}
