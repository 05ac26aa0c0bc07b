using UnityEngine;

namespace Allfathers.Shared.Ui
{
    /// <summary>
    /// The game's body font, looked up once among the loaded fonts.
    /// </summary>
    public static class PanelFont
    {
        private const string BodyName = "AveriaSerifLibre-Bold";

        private static Font _body;
        private static bool _looked;

        /// <summary>
        /// Null when the game has no such font, so IMGUI's default is used; a miss is kept too, so
        /// the fonts are searched once until Forget.
        /// </summary>
        public static Font Body
        {
            get
            {
                if (_looked) return _body;
                _looked = true;

                foreach (var font in Resources.FindObjectsOfTypeAll<Font>())
                {
                    if (font.name != BodyName) continue;
                    _body = font;
                    break;
                }

                return _body;
            }
        }

        /// <summary>
        /// Drops the font, so the next scene looks again.
        /// </summary>
        public static void Forget()
        {
            _body = null;
            _looked = false;
        }
    }
}
