// Stand-in for Unity's UI button (UnityEngine.UI) and TextMeshPro's text (Unity.TextMeshPro): they
// hold their state; nothing is laid out or rendered.
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>A copied button gets its own onClick, holding the same listeners.</summary>
        protected internal override void OnCopied()
        {
            onClick = onClick.Copy();
        }
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public bool enableAutoSizing;
        public float fontSizeMin;
        public TextOverflowModes overflowMode;
    }

    public enum TextOverflowModes
    {
        Overflow,
        Ellipsis
    }
}
