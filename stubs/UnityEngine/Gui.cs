// A stand-in for the Unity engine: the immediate-mode GUI draws nothing; labels are kept for the frame so a host can read them.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();

		public int fontSize { get; set; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public static class GUI
	{
		private static readonly List<(Rect position, string text)> frameLabels = new List<(Rect position, string text)>();

		private static readonly List<Rect> groups = new List<Rect>();

		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

		/// <summary>
		/// Stand-in only: the labels drawn since the last BeginFrame, in drawing order, each with its
		/// rectangle on the screen (groups and GUI.matrix applied; x right, y down from the top left).
		/// </summary>
		public static IReadOnlyList<(Rect position, string text)> FrameLabels => frameLabels;

		/// <summary>Stand-in only: starts a frame as the engine starts each OnGUI pass: no labels, no groups, identity matrix, white colour.</summary>
		public static void BeginFrame()
		{
			frameLabels.Clear();
			groups.Clear();
			matrix = Matrix4x4.identity;
			color = new Color(1f, 1f, 1f, 1f);
		}

		public static void BeginGroup(Rect position) => groups.Add(position);

		public static void EndGroup()
		{
			if (groups.Count == 0)
			{
				Debug.LogError("GUI Error: You are popping more GUIClips than you are pushing. Make sure they are balanced.");
				return;
			}
			groups.RemoveAt(groups.Count - 1);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Vector2 topLeft = Unclip(new Vector2(position.x, position.y));
			Vector3 a = matrix.MultiplyPoint3x4(topLeft);
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(topLeft.x + position.width, topLeft.y + position.height, 0f));
			frameLabels.Add((new Rect(a.x, a.y, b.x - a.x, b.y - a.y), text));
		}

		/// <summary>A point inside the open groups, as a point on the GUI's untransformed plane.</summary>
		internal static Vector2 Unclip(Vector2 point)
		{
			foreach (Rect group in groups)
			{
				point.x += group.x;
				point.y += group.y;
			}
			return point;
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns the GUI by angle degrees (clockwise on the screen) about a point, as the engine does.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 point = GUI.Unclip(pivotPoint);
			Matrix4x4 turn = Matrix4x4.TRS(point, Quaternion.AboutZ(angle), Vector3.one) * Matrix4x4.TRS(new Vector3(-point.x, -point.y, 0f), Quaternion.identity, Vector3.one);
			GUI.matrix = turn * GUI.matrix;
		}
	}

	/// <summary>Draws nothing.</summary>
	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
		}

		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
		}
	}

	/// <summary>Draws nothing.</summary>
	public static class GL
	{
		public const int LINES = 1;

		public static void PushMatrix()
		{
		}

		public static void PopMatrix()
		{
		}

		public static void Begin(int mode)
		{
		}

		public static void End()
		{
		}

		public static void Color(Color c)
		{
		}

		public static void Vertex(Vector3 v)
		{
		}
	}
}
