// Stand-in for the Unity engine, not the engine: immediate-mode GUI that records what it draws.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public	static	int			depth;
		public	static	Color		color = new Color(1, 1, 1, 1);
		public	static	Matrix4x4	matrix;
		public	static	GUISkin		skin;

		/// <summary>
		/// What this frame's OnGUI calls drew: a text and the names of textures, with the style.
		/// </summary>
		public	static	List<(string what, string style)>	drawn = new List<(string, string)>();

		/// <summary>
		/// The text of the button that the host clicks in the next frame.
		/// </summary>
		public	static	string	clicked;

		public static void Label(Rect position, string text, GUIStyle style) {
			Draw(text, style.normal.background, style);
		}

		public static void Label(Rect position, GUIContent content, GUIStyle style) {
			Draw(content.text, content.image, style);
		}

		public static bool Button(Rect position, string text) {
			Draw(text, null, "button");
			return text == clicked;
		}

		public static void DrawTexture(Rect position, Texture image) {
			Draw(color.a < 1 ? image.name + " alpha " + color.a.ToString("0.00") : image.name, null, "");
		}

		static void Draw(string text, Texture image, GUIStyle style) {
			drawn.Add(((text + " " + (image ? image.name : "")).Trim(), style.name));
		}
	}

	public class GUISkin : Object {}

	public class GUIStyle
	{
		public	string			name;
		public	GUIStyleState	normal = new GUIStyleState();

		/// <summary>
		/// A style named by its text, as a skin holds it.
		/// </summary>
		public static implicit operator GUIStyle(string name) {
			return new GUIStyle { name = name };
		}
	}

	public class GUIStyleState
	{
		public	Texture2D	background;
	}

	public class GUIContent
	{
		public	string	text;
		public	Texture	image;

		public GUIContent(string text, Texture image) {
			this.text = text;
			this.image = image;
		}
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public struct Color
	{
		public	float	r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public	float	x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Screen
	{
		public	static	int	width = 1280;
		public	static	int	height = 720;
	}

	public struct Matrix4x4
	{
		internal	System.Numerics.Matrix4x4	value;

		public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
			return new Matrix4x4 { value = System.Numerics.Matrix4x4.CreateScale(scale.numerics)
										 * System.Numerics.Matrix4x4.CreateFromQuaternion(rotation.value)
										 * System.Numerics.Matrix4x4.CreateTranslation(position.numerics) };
		}
	}
}
