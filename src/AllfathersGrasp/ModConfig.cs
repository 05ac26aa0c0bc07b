using AllfathersGrasp.Grasp;
using BepInEx.Configuration;

namespace AllfathersGrasp
{
    /// <summary>
    /// The plug-in's settings; switching Enabled re-applies the list to the drops in the world.
    /// </summary>
    public static class ModConfig
    {
        public static ConfigEntry<bool> Enabled { get; private set; }
        public static ConfigEntry<string> Blocked { get; private set; }
        public static ConfigEntry<bool> DetailedLog { get; private set; }
        public static ConfigEntry<ModLanguage> Language { get; private set; }

        public static void Bind(ConfigFile config)
        {
            Enabled = config.Bind("General", "Enabled", true,
                "Keeps the listed items from being picked up automatically.");
            Blocked = config.Bind("General", "Blocked", "",
                "Comma-separated prefab names of the items that are not picked up automatically.");
            DetailedLog = config.Bind("General", "DetailedLog", false,
                "Logs each drop whose auto-pickup is switched off or on.");
            Language = config.Bind("General", "Language", ModLanguage.Game,
                "Language of the button and the panel; Game follows the game's own setting.");

            // Off gives auto-pickup back to the drops the list took it from; on takes it again.
            Enabled.SettingChanged += (sender, args) => Enforcer.ApplyAll();
        }
    }
}
