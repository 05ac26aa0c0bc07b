using UnityEngine;

namespace Allfathers.Shared.Ui
{
    /// <summary>
    /// Text drawing for IMGUI panels: styles, the game's text colours, and one-colour textures.
    /// </summary>
    public static class PanelText
    {
        /// <summary>The game's gold for window titles.</summary>
        public static readonly Color WindowName = new Color(1f, 0.79f, 0.38f, 1f);

        /// <summary>A dim grey for hints.</summary>
        public static readonly Color Quiet = new Color(0.6f, 0.6f, 0.6f, 1f);

        /// <summary>A light parchment for body text.</summary>
        public static readonly Color Reading = new Color(0.93f, 0.88f, 0.76f, 1f);

        public static void Label(Rect rect, string text, GUIStyle style)
        {
            GUI.Label(rect, text, style);
        }

        public static GUIStyle Styled(Font font, int size, Color color)
        {
            var style = new GUIStyle { font = font, fontSize = size };
            style.normal.textColor = color;
            return style;
        }

        /// <summary>
        /// The colour as the UI must be handed it: converted when the game renders in linear space.
        /// </summary>
        public static Color Ui(Color color)
        {
            return QualitySettings.activeColorSpace == ColorSpace.Linear ? color.linear : color;
        }

        public static Texture2D Solid(Color color)
        {
            var texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, color);
            texture.Apply();
            return texture;
        }
    }
}
