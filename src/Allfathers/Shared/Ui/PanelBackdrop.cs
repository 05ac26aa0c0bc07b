using UnityEngine;

namespace Allfathers.Shared.Ui
{
    /// <summary>
    /// The dark backdrop behind an IMGUI panel.
    /// </summary>
    public static class PanelBackdrop
    {
        private static Texture2D _texture;

        /// <summary>
        /// Runs in Update, so OnGUI never creates textures.
        /// </summary>
        public static void Prepare()
        {
            if (_texture == null) _texture = PanelText.Solid(new Color(0.09f, 0.08f, 0.07f, 0.94f));
        }

        /// <summary>
        /// Rounds the edges to whole pixels, so the backdrop is not blurred.
        /// </summary>
        public static Rect Snap(Rect rect)
        {
            int x = Mathf.RoundToInt(rect.x);
            int y = Mathf.RoundToInt(rect.y);
            return new Rect(x, y, Mathf.RoundToInt(rect.xMax) - x, Mathf.RoundToInt(rect.yMax) - y);
        }

        /// <summary>
        /// Draws nothing until Prepare has made the texture.
        /// </summary>
        public static void Draw(Rect rect)
        {
            if (_texture == null) return;
            GUI.DrawTexture(rect, _texture, ScaleMode.StretchToFill);
        }
    }
}
