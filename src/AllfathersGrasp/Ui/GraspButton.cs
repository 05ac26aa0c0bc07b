/*
 * Clones the inventory's take-all button beneath the player panel and turns it into this mod's
 * control. Tick hides the button while a container is open and for a short delay afterwards. It
 * also switches the caption and tooltip between opening the panel and blocking the dragged item. A
 * click with nothing dragged toggles GraspPanel; with an item dragged, it adds that item's name to
 * the blocklist and clears the drag. Reset drops every held reference so that Build can make a
 * fresh clone.
 */
using AllfathersGrasp.Grasp;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace AllfathersGrasp.Ui
{
    public static class GraspButton
    {
        private const float Width = 180f;
        private const float ReturnDelaySeconds = 0.35f;

        private static GameObject _go;
        private static TMP_Text[] _labels;
        private static UITooltip _tooltip;
        /// <summary>
        /// -1 means no caption has been written yet, which forces Tick to set the labels; 0 is the
        /// open caption and 1 the block caption.
        /// </summary>
        private static int _caption = -1;

        public static RectTransform Rect { get; private set; }

        public static void Build(InventoryGui gui)
        {
            if (gui == null || gui.m_takeAllButton == null || gui.m_player == null) return;
            // The button is already cloned under this same player panel, so a second Build call
            // makes no duplicate.
            if (_go != null && _go.transform.parent == gui.m_player) return;

            _go = UnityEngine.Object.Instantiate(gui.m_takeAllButton.gameObject, gui.m_player, false);
            _go.name = "AllfathersGrasp_Button";
            _go.SetActive(true);

            foreach (var localize in _go.GetComponentsInChildren<Localize>(true)) UnityEngine.Object.Destroy(localize);

            var button = _go.GetComponent<Button>();
            if (button != null)
            {
                // Drops the listeners copied from the take-all button before wiring OnClick.
                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(OnClick);
            }

            _labels = _go.GetComponentsInChildren<TMP_Text>(true);
            _tooltip = _go.GetComponent<UITooltip>();
            foreach (var label in _labels)
            {
                if (label == null) continue;
                // Auto-sizing down to 10 with an ellipsis lets either caption fit the fixed
                // 180-unit width.
                label.enableAutoSizing = true;
                label.fontSizeMin = 10f;
                label.overflowMode = TextOverflowModes.Ellipsis;
            }

            Rect = (RectTransform)_go.transform;
            // Anchored at the player panel's bottom-right corner with a top-right pivot, the
            // button hangs 6 units below that corner.
            Rect.anchorMin = new Vector2(1f, 0f);
            Rect.anchorMax = new Vector2(1f, 0f);
            Rect.pivot = new Vector2(1f, 1f);
            Rect.anchoredPosition = new Vector2(0f, -6f);
            Rect.sizeDelta = new Vector2(Width, Rect.sizeDelta.y);

            // Clearing the cached caption and return time makes the Tick below write the labels
            // and show the button at once.
            _caption = -1;
            _returnAt = 0f;
            Tick();
        }

        private static float _returnAt;

        public static void Tick()
        {
            if (_go == null) return;

            var gui = InventoryGui.instance;

            // While a container is open, the return time keeps moving ahead, so the button
            // reappears only 0.35 s after it closes: a container closing at 10.0 shows the button
            // from 10.35 on. Unscaled time ignores the time scale.
            if (gui == null || gui.IsContainerOpen()) _returnAt = Time.unscaledTime + ReturnDelaySeconds;

            bool visible = gui != null && Time.unscaledTime >= _returnAt;
            if (_go.activeSelf != visible) _go.SetActive(visible);
            if (!visible) return;

            var drag = gui != null ? gui.m_dragItem : null;
            int caption = drag != null ? 1 : 0;
            // Labels and tooltip are rewritten only when the caption changes.
            if (caption == _caption) return;
            _caption = caption;

            string text = Texts.Get(caption == 1 ? "button.block" : "button.open");

            if (_labels != null)
            {
                foreach (var label in _labels)
                {
                    if (label != null) label.text = text;
                }
            }

            if (_tooltip == null) return;

            _tooltip.m_topic = text;
            _tooltip.m_text = caption == 1
                ? Texts.Get("button.tip.block", "item", Spoken(drag))
                : Texts.Get("button.tip.open");
        }

        public static void Reset()
        {
            _go = null;
            Rect = null;
            _labels = null;
            _tooltip = null;
            _caption = -1;
            _returnAt = 0f;
        }

        private static void OnClick()
        {
            var gui = InventoryGui.instance;
            if (gui == null) return;

            var drag = gui.m_dragItem;
            if (drag == null)
            {
                GraspPanel.Toggle();
                return;
            }

            string name = PrefabNameOf(drag);
            if (!string.IsNullOrEmpty(name)) Enforcer.List.Add(name);

            // Passing null clears the dragged item, and Tick then switches the caption back.
            gui.SetupDragItem(null, null, 0);
            Tick();
        }

        private static string PrefabNameOf(ItemDrop.ItemData item)
        {
            if (item == null) return null;
            // Prefers the drop prefab's name, with the shared item name as a fallback.
            if (item.m_dropPrefab != null) return item.m_dropPrefab.name;
            return item.m_shared != null ? item.m_shared.m_name : null;
        }

        private static string Spoken(ItemDrop.ItemData item)
        {
            if (item == null || item.m_shared == null) return "";
            string token = item.m_shared.m_name;
            // Without Localization the raw token is shown.
            return Localization.instance != null ? Localization.instance.Localize(token) : token;
        }
    }
}
