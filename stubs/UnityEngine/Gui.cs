// Stand-in for the Unity engine: immediate-mode GUI. GUI.Label records what is drawn during the
// Repaint event (the host prints it); boxes and textures draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    // One label drawn this frame, in GUI coordinates (GUI.matrix is not applied).
    public struct DrawnLabel
    {
        public string text;
        public Rect rect;
    }

    public static class GUI
    {
        private static readonly List<DrawnLabel> _labels = new List<DrawnLabel>();

        // Host: the labels drawn during the last frame's Repaint, in drawing order.
        public static IReadOnlyList<DrawnLabel> labels
        {
            get { return _labels; }
        }

        public static Matrix4x4 matrix { get; set; } = default(Matrix4x4);

        public static GUISkin skin { get; private set; } = new GUISkin();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (Event.current.type == EventType.Repaint)
                _labels.Add(new DrawnLabel { text = text, rect = position });
        }

        public static void Box(Rect position, GUIContent content)
        {
        }

        internal static void ClearLabels()
        {
            _labels.Clear();
        }

        internal static void Reset()
        {
            _labels.Clear();
            matrix = default(Matrix4x4);
            skin = new GUISkin();
        }
    }

    public static class Graphics
    {
        public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
        {
        }
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUISkin : Object
    {
        public GUIStyle box = new GUIStyle();
    }

    public class GUIContent
    {
        public static GUIContent none { get; } = new GUIContent();
    }

    public class Font : Object
    {
    }
}
