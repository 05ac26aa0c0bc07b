// Stand-in for Unity's immediate-mode GUI (UnityEngine.IMGUIModule) and its renderer: nothing is
// painted; each draw of a Repaint event is recorded in GUI.Drawn for the host to print and clear.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static readonly List<Drawn> Drawn = new List<Drawn>();

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record(new Drawn { Rect = position, Text = text });
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            Record(new Drawn { Rect = position, Texture = image });
        }

        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
        {
            Record(new Drawn { Rect = position, Texture = image });
        }

        /// <summary>Only a Repaint paints, as in the engine; the other events draw nothing.</summary>
        private static void Record(Drawn drawn)
        {
            if (Event.current != null && Event.current.type == EventType.Repaint) Drawn.Add(drawn);
        }
    }

    /// <summary>One draw seen by the renderer's stand-in: a rect with a text or a texture.</summary>
    public struct Drawn
    {
        public Rect Rect;
        public string Text;
        public Texture Texture;
    }

    public class GUIStyle
    {
        public Font font;
        public int fontSize;
        public bool wordWrap;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    /// <summary>Set by the host for each OnGUI call.</summary>
    public class Event
    {
        public static Event current { get; set; }

        public EventType type;
        public int button;
        public Vector2 mousePosition;

        public void Use()
        {
            type = EventType.Used;
        }
    }

    public enum EventType
    {
        MouseDown,
        Repaint,
        Used
    }

    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter,
        LowerRight
    }

    public enum ScaleMode
    {
        StretchToFill
    }
}
