// Stands in for part of Unity: Input (pointer, mouse button, keys) and the IMGUI calls GUI, GUIStyle and GUIContent.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		None, Escape
	}

	public static class Input {
		/// <summary>Pixels, origin bottom-left.</summary>
		public static Vector3 mousePosition {
			get { return Engine.pointer; }
		}

		/// <summary>
		/// Only button 0 is reported, and other buttons always give false, unlike Unity, which also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) {
			return button == 0 && Engine.buttonHeld;
		}

		public static bool GetMouseButtonDown(int button) {
			return button == 0 && Engine.buttonDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && Engine.buttonUp;
		}

		public static bool GetKey(KeyCode key) {
			return Engine.keys.Contains(key);
		}
	}

	public enum TextAnchor {
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class RectOffset {
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent {
		public string text;
		public Texture image;

		public GUIContent(string text) : this(text, null) {
		}

		public GUIContent(string text, Texture image) {
			this.text = text;
			this.image = image;
		}
	}

	public static class GUI {
		/// <summary>One element that OnGUI drew: a label, a button or a texture, with its rect (origin top-left).</summary>
		public class Drawn {
			public string kind;
			public Rect rect;
			public string text;
			public string texture;
			public int fontSize;
		}

		internal static readonly List<Drawn> frame = new List<Drawn>();

		public static int depth;

		static void record(string kind, Rect rect, string text, Texture texture, GUIStyle style) {
			frame.Add(new Drawn { kind = kind, rect = rect, text = text, texture = texture == null ? null : texture.name, fontSize = style == null ? 0 : style.fontSize });
		}

		static Vector2 guiPoint(Vector3 screenPoint) {
			return new Vector2(screenPoint.x, Screen.height - screenPoint.y);
		}

		/// <summary>The button that took the press: the first drawn under the pointer on the frame it went down.</summary>
		static string hot;

		static bool button(Rect rect, string text, Texture texture, GUIStyle style) {
			record("button", rect, text, texture, style);
			string key = text + "|" + (texture == null ? null : texture.name);
			if (Engine.buttonDown && hot == null && rect.Contains(guiPoint(Engine.pressPoint))) {
				hot = key;
			}
			return Engine.buttonUp && hot == key && rect.Contains(guiPoint(Engine.pointer));
		}

		internal static void beginFrame() {
			frame.Clear();
			if (Engine.buttonDown) {
				hot = null;
			}
		}

		public static void Label(Rect position, string text) {
			record("label", position, text, null, null);
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			record("label", position, text, null, style);
		}

		public static void DrawTexture(Rect position, Texture image) {
			record("texture", position, null, image, null);
		}

		public static bool Button(Rect position, string text) {
			return button(position, text, null, null);
		}

		public static bool Button(Rect position, string text, GUIStyle style) {
			return button(position, text, null, style);
		}

		public static bool Button(Rect position, Texture image, GUIStyle style) {
			return button(position, null, image, style);
		}

		public static bool Button(Rect position, GUIContent content, GUIStyle style) {
			return button(position, content.text, content.image, style);
		}
	}
}
