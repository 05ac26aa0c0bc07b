using System.Collections.Generic;

namespace AllfathersGrasp
{
    /// <summary>
    /// Captions, tooltips and panel words in English and German; ModConfig.Language chooses, and
    /// Game follows the game's own language.
    /// </summary>
    public static class Texts
    {
        // Each key gives its English, then its German text.
        private static readonly Dictionary<string, string[]> Words = new Dictionary<string, string[]>
        {
            { "button.open", new[] { "Ignored items", "Ignorierte Gegenstände" } },
            { "button.block", new[] { "Ignore item", "Gegenstand ignorieren" } },
            { "button.tip.open", new[] {
                "Shows the items that are not picked up automatically.",
                "Zeigt die Gegenstände, die nicht automatisch aufgehoben werden." } },
            { "button.tip.block", new[] {
                "{item} will no longer be picked up automatically.",
                "{item} wird nicht mehr automatisch aufgehoben." } },
            { "panel.title", new[] { "Ignored items", "Ignorierte Gegenstände" } },
            { "panel.empty", new[] {
                "No item is ignored. Drop an item here or on the button to ignore it.",
                "Kein Gegenstand wird ignoriert. Leg einen hier oder auf der Schaltfläche ab, um ihn zu ignorieren." } },
            { "panel.hint", new[] {
                "Click an item to pick it up automatically again.",
                "Klick auf einen Gegenstand, damit er wieder automatisch aufgehoben wird." } },
            { "panel.clear", new[] { "Clear", "Leeren" } },
            { "panel.undo", new[] { "Undo", "Rückgängig" } }
        };

        public static string Get(string key)
        {
            // An unknown key is shown as it is, so a missing text stands out.
            if (!Words.TryGetValue(key, out string[] texts)) return key;
            return texts[German() ? 1 : 0];
        }

        public static string Get(string key, string name, string value)
        {
            return Get(key).Replace("{" + name + "}", value);
        }

        private static bool German()
        {
            ModLanguage language = ModConfig.Language.Value;
            if (language != ModLanguage.Game) return language == ModLanguage.Deutsch;

            // Without a Localization yet the game has no language chosen, so English is used.
            return Localization.instance != null && Localization.instance.GetSelectedLanguage() == "German";
        }
    }
}
