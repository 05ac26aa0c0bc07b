/*
 * Draws an immediate-mode panel below the mod's button that shows each blocked name as an icon
 * tile. Toggle and Close set IsOpen, and Tick closes the panel once the inventory is hidden or a
 * container opens. Draw sizes the panel from the player panel's width and rebuilds styles when the
 * font size changes. It then places the panel and draws the title, rule, tiles, hint and an
 * undo-or-clear action. Finally it overlays the dragged item and hands that frame's hover results
 * to Handle. Icons are cached by name until Forget.
 */
using System.Collections.Generic;
using Allfathers.Shared.Ui;
using AllfathersGrasp.Grasp;
using UnityEngine;
using Rect = UnityEngine.Rect;

namespace AllfathersGrasp.Ui
{
    public static class GraspPanel
    {
        private const float Margin = 18f;
        private const float Tile = 56f;
        private const float Gap = 6f;
        private const float MinWidth = 320f;

        private static GUIStyle _title;
        private static GUIStyle _hint;
        private static GUIStyle _action;

        private static Texture2D _rule;
        private static Texture2D _tileBed;
        private static Texture2D _tileHot;

        /// <summary>
        /// Misses are cached too, as an empty Icon, so each name is looked up only once until
        /// Forget.
        /// </summary>
        private static readonly Dictionary<string, Icon> Icons = new Dictionary<string, Icon>();
        /// <summary>
        /// Font size the styles were built for; -1 forces a rebuild.
        /// </summary>
        private static int _styledFor = -1;
        /// <summary>
        /// Set by EnsureStyles and read by TileHeight, so the row count used for the height matches
        /// the width being drawn.
        /// </summary>
        private static float _lastWidth = MinWidth;

        public static bool IsOpen { get; private set; }

        public static void Toggle() { IsOpen = !IsOpen; }
        public static void Close()  { IsOpen = false; }

        public static void Tick()
        {
            if (!IsOpen) return;

            var gui = InventoryGui.instance;
            // Closing here, rather than only skipping the draw, keeps the panel shut after the
            // container or inventory closes.
            if (!InventoryGui.IsVisible() || gui == null || gui.IsContainerOpen()) { Close(); return; }

            PanelBackdrop.Prepare();
        }

        /// <summary>
        /// Closes the panel and drops cached icons and the style size, so both are rebuilt on the
        /// next draw.
        /// </summary>
        public static void Forget()
        {
            Close();
            Icons.Clear();
            _styledFor = -1;
            PanelFont.Forget();
        }

        public static void Draw()
        {
            if (!IsOpen) return;

            var gui = InventoryGui.instance;
            var list = Enforcer.List;
            if (gui == null || list == null || !InventoryGui.IsVisible()) return;
            if (gui.IsContainerOpen()) return;

            float width = WidthFor(gui);
            // Must run before Place, whose height uses the style font sizes and _lastWidth.
            EnsureStyles(width);

            bool hasRestore = list.CanRestore;
            // The action row appears only when there is a snapshot to restore or a list to clear;
            // restore takes precedence.
            bool hasAction = hasRestore || list.Count > 0;

            Rect panel = Place(gui, list.Count, width, hasAction);

            PanelBackdrop.Draw(PanelBackdrop.Snap(panel));

            float x = panel.x + Margin;
            float w = panel.width - Margin * 2f;
            float y = panel.y + Margin;

            PanelText.Label(new Rect(x, y, w, _title.fontSize * 1.6f), Texts.Get("panel.title"), _title);
            y += _title.fontSize * 1.7f;

            GUI.DrawTexture(new Rect(x, y, w, 2f), _rule, ScaleMode.StretchToFill);
            y += 10f;

            // Returns the name under the pointer, which Handle later uses to remove that entry.
            string hover = DrawTiles(new Rect(x, y, w, TileHeight(list.Count)), list);
            y += TileHeight(list.Count) + 10f;

            PanelText.Label(new Rect(x, y, w, _hint.fontSize * 3f),
                list.Count == 0 ? Texts.Get("panel.empty") : Texts.Get("panel.hint"), _hint);
            y += _hint.fontSize * 2.6f;

            bool onAction = false;
            if (hasAction)
                onAction = DrawAction(new Rect(x, y, w, _action.fontSize * 2f), Texts.Get(hasRestore ? "panel.undo" : "panel.clear"));

            // Drawn after the panel contents so the dragged icon stays visible on top of them.
            DrawDragged(panel);

            Handle(panel, list, hover, onAction, hasRestore);
        }

        private static void DrawDragged(Rect panel)
        {
            // Draws only during Repaint, the event in which IMGUI renders.
            if (Event.current == null || Event.current.type != EventType.Repaint) return;

            var gui = InventoryGui.instance;
            var drag = gui != null ? gui.m_dragItem : null;
            if (drag == null || gui.m_dragGo == null) return;

            var icon = gui.m_dragGo.transform.Find("icon");
            Rect rect = ScreenRectOf(icon as RectTransform);
            // If the drag object's icon has no usable size, a Tile-sized square centred on the
            // pointer is used instead.
            if (rect.width < 1f || rect.height < 1f)
            {
                Vector2 pointer = Event.current.mousePosition;
                rect = new Rect(pointer.x - Tile / 2f, pointer.y - Tile / 2f, Tile, Tile);
            }

            if (!panel.Overlaps(rect)) return;

            Sprite sprite = drag.GetIcon();
            if (sprite == null || sprite.texture == null) return;

            GUI.DrawTextureWithTexCoords(rect, sprite.texture, CoordsOf(sprite));

            if (gui.m_dragAmount <= 1) return;

            // _hint is shared with the hint text and the tile labels, so its alignment and colour
            // are restored after the count is drawn.
            var anchor = _hint.alignment;
            var color = _hint.normal.textColor;
            _hint.alignment = TextAnchor.LowerRight;
            _hint.normal.textColor = PanelText.Ui(Color.white);
            PanelText.Label(new Rect(rect.x, rect.y, rect.width - 2f, rect.height), gui.m_dragAmount.ToString(), _hint);
            _hint.alignment = anchor;
            _hint.normal.textColor = color;
        }

        private static Rect Place(InventoryGui gui, int count, float width, bool hasAction)
        {
            Rect player = ScreenRectOf(gui.m_player);

            // The sum follows Draw's advances. Example at width 320: font size 13 gives a title
            // font of 18 (30.6 high), a hint font of 11 (28.6) and an action font of 13 (26). With
            // no tiles and an action, the height is 36+30.6+12+0+10+28.6+26 = 143.2.
            float height = Margin * 2f + TitleHeight() + 12f + TileHeight(count) + 10f + HintHeight()
                           + (hasAction ? ActionHeight() : 0f);

            Rect anchor = ScreenRectOf(GraspButton.Rect);
            // Without a sized button rect, the panel's top falls back to 40 below the player
            // panel.
            float top = anchor.height > 1f ? anchor.yMax : player.yMax + 40f;

            float x = player.x;
            float y = top + 8f;

            // Keeps the panel 8 pixels inside the screen; when the panel is larger than the
            // screen, Max pins it at 8.
            x = Mathf.Clamp(x, 8f, Mathf.Max(8f, Screen.width - width - 8f));
            y = Mathf.Clamp(y, 8f, Mathf.Max(8f, Screen.height - height - 8f));

            return new Rect(x, y, width, height);
        }

        private static Rect ScreenRectOf(RectTransform rect)
        {
            if (rect == null) return new Rect(0f, 0f, 0f, 0f);

            var corners = new Vector3[4];
            rect.GetWorldCorners(corners);

            // World corners 0 and 2 are the bottom-left and top-right corners, treated here as
            // screen pixels. The y flip turns upward coordinates into GUI's downward ones: corners
            // at y 100 and 300 on a 1080-high screen give y 780 and height 200.
            return new Rect(corners[0].x, Screen.height - corners[2].y,
                corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        }

        private static Rect CoordsOf(Sprite sprite)
        {
            // Converts the sprite's pixel rect into fractions of its texture: a 64×64 sprite at
            // (128, 0) in a 512×512 atlas gives (0.25, 0, 0.125, 0.125).
            Rect r = sprite.textureRect;
            return new Rect(r.x / sprite.texture.width, r.y / sprite.texture.height,
                r.width / sprite.texture.width, r.height / sprite.texture.height);
        }

        private static string DrawTiles(Rect where, Blocklist list)
        {
            if (list.Count == 0) return null;

            // With no current event, the pointer sits at (-1, -1), outside every tile.
            Vector2 pointer = Event.current != null ? Event.current.mousePosition : new Vector2(-1f, -1f);
            int perRow = PerRow(where.width);

            string hover = null;

            for (int i = 0; i < list.Count; i++)
            {
                // Tiles fill left to right: with four per row, index 6 lands in row 1, column 2.
                int row = i / perRow;
                int col = i % perRow;

                Rect tile = new Rect(where.x + col * (Tile + Gap), where.y + row * (Tile + Gap), Tile, Tile);
                bool hot = tile.Contains(pointer);
                if (hot) hover = list.Names[i];

                GUI.DrawTexture(tile, hot ? _tileHot : _tileBed, ScaleMode.StretchToFill);
                DrawIcon(tile, list.Names[i]);
            }

            return hover;
        }

        private static void DrawIcon(Rect tile, string name)
        {
            Icon icon = IconFor(name);

            Rect inner = new Rect(tile.x + 4f, tile.y + 4f, tile.width - 8f, tile.height - 8f);
            if (icon.Texture == null)
            {
                // With no icon, the tile shows the shortened name instead.
                PanelText.Label(inner, Short(name), _hint);
                return;
            }

            GUI.DrawTextureWithTexCoords(inner, icon.Texture, icon.Coords);
        }

        private static Icon IconFor(string name)
        {
            // A result cached while ObjectDB was not ready stays a text tile until Forget.
            if (Icons.TryGetValue(name, out Icon cached)) return cached;

            var result = new Icon();
            if (ObjectDB.instance != null)
            {
                GameObject prefab = ObjectDB.instance.GetItemPrefab(name);
                ItemDrop drop = prefab != null ? prefab.GetComponent<ItemDrop>() : null;
                Sprite sprite = drop != null && drop.m_itemData != null ? drop.m_itemData.GetIcon() : null;

                if (sprite != null && sprite.texture != null)
                {
                    result.Texture = sprite.texture;
                    result.Coords = CoordsOf(sprite);
                }
            }

            Icons[name] = result;
            return result;
        }

        private static bool DrawAction(Rect where, string label)
        {
            bool hot = Event.current != null && where.Contains(Event.current.mousePosition);
            GUI.DrawTexture(where, hot ? _tileHot : _tileBed, ScaleMode.StretchToFill);

            var anchor = _action.alignment;
            _action.alignment = TextAnchor.MiddleCenter;
            PanelText.Label(where, label, _action);
            _action.alignment = anchor;

            return hot;
        }

        private static void Handle(Rect panel, Blocklist list, string tile, bool onAction, bool undoable)
        {
            var e = Event.current;
            // Only a left mouse press inside the panel is handled and consumed.
            if (e == null || e.type != EventType.MouseDown || e.button != 0) return;
            if (!panel.Contains(e.mousePosition)) return;

            var gui = InventoryGui.instance;

            var drag = gui != null ? gui.m_dragItem : null;

            // Without a dragged item, a click removes the hovered tile or runs the action. With
            // one, any click in the panel blocks that item, even over a tile.
            if (tile != null && drag == null)
            {
                list.Remove(tile);
            }
            else if (onAction && drag == null)
            {
                if (undoable) list.Restore();
                else list.Clear();
            }
            else if (drag != null)
            {
                // Same naming rule as GraspButton: the drop prefab name first, then the shared
                // name.
                string name = drag.m_dropPrefab != null ? drag.m_dropPrefab.name
                    : drag.m_shared != null ? drag.m_shared.m_name : null;

                if (!string.IsNullOrEmpty(name)) list.Add(name);

                if (gui != null) gui.SetupDragItem(null, null, 0);
                GraspButton.Tick();
            }

            // Marks the event as used so other IMGUI code skips this click.
            e.Use();
        }

        private static int PerRow(float width)
        {
            // Counts each tile plus its gap: width 284 gives (284+6)/62 ≈ 4.7, so four per row,
            // and never fewer than one.
            return Mathf.Max(1, Mathf.FloorToInt((width + Gap) / (Tile + Gap)));
        }

        private static float TileHeight(int count)
        {
            if (count == 0) return 0f;
            // Nine names at four per row give three rows: 3·56 + 2·6 = 180.
            int perRow = PerRow(Mathf.Max(MinWidth, _lastWidth) - Margin * 2f);
            int rows = Mathf.CeilToInt(count / (float)perRow);
            return rows * Tile + (rows - 1) * Gap;
        }

        private static float WidthFor(InventoryGui gui)
        {
            return Mathf.Max(MinWidth, ScreenRectOf(gui.m_player).width);
        }

        private static float TitleHeight()   { return _title == null ? 32f : _title.fontSize * 1.7f; }
        private static float HintHeight()    { return _hint == null ? 36f : _hint.fontSize * 2.6f; }
        private static float ActionHeight()  { return _action == null ? 32f : _action.fontSize * 2f; }

        private static void EnsureStyles(float panelWidth)
        {
            _lastWidth = panelWidth;

            // Font size follows width: 320/24 ≈ 13.3 rounds to 13, clamped to the range 11–26.
            int size = Mathf.Clamp(Mathf.RoundToInt(panelWidth / 24f), 11, 26);
            // Styles and textures are rebuilt only when that size changes or before the first
            // build.
            if (_styledFor == size && _rule != null) return;
            _styledFor = size;

            var font = PanelFont.Body;

            _title = PanelText.Styled(font, Mathf.RoundToInt(size * 1.35f), PanelText.Ui(PanelText.WindowName));
            _hint = PanelText.Styled(font, Mathf.RoundToInt(size * 0.85f), PanelText.Ui(PanelText.Quiet));
            _hint.wordWrap = true;

            _action = PanelText.Styled(font, size, PanelText.Ui(PanelText.Reading));

            _rule = PanelText.Solid(new Color(0.75f, 0.63f, 0.36f, 0.55f));
            _tileBed = PanelText.Solid(new Color(0.04f, 0.04f, 0.05f, 0.55f));
            _tileHot = PanelText.Solid(new Color(0.75f, 0.63f, 0.36f, 0.35f));
        }

        private static string Short(string name)
        {
            // Names of seven characters or fewer stay whole; "Blueberries" becomes "Bluebe.".
            if (string.IsNullOrEmpty(name) || name.Length <= 7) return name;
            return name.Substring(0, 6) + ".";
        }

        private struct Icon
        {
            public Texture Texture;
            public Rect Coords;
        }
    }
}
