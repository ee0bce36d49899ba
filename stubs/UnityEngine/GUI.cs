// Stand-in for the Unity engine's immediate-mode GUI: nothing is drawn; a button answers true in the
// frame the host's mouse went down inside its rect (GUI y runs down from the top), and a text area
// takes what the host typed that frame while the mouse is inside it.
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle(), button = new GUIStyle();
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin;

		static Vector2 Pointer => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		static bool Pressed(Rect r) => Input.GetMouseButtonDown(0) && r.Contains(Pointer);

		public static bool Button(Rect position, string text) => Pressed(position);
		public static bool Button(Rect position, string text, GUIStyle style) => Pressed(position);
		public static bool Button(Rect position, Texture image) => Pressed(position);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Pressed(position);
		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static string TextArea(Rect position, string text) => Typed(position, text);
		public static string TextArea(Rect position, string text, GUIStyle style) => Typed(position, text);
		static string Typed(Rect position, string text) => position.Contains(Pointer) ? text + Input.inputString : text;

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			func(id);
			return clientRect;
		}
	}
}
