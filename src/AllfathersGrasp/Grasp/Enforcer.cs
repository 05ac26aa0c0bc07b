/*
 * Binds the blocklist to the Blocked config entry and to the game's item drops. Load parses the
 * entry and links the two in both directions: list changes are written back to the config and
 * reapplied, and edits to the config from elsewhere rebuild the list. Apply turns off auto-pickup
 * on blocked drops and records their instance IDs. Unblocking then re-enables pickup only on drops
 * this class switched off.
 */
using System.Collections.Generic;

namespace AllfathersGrasp.Grasp
{
    public static class Enforcer
    {
        /// <summary>
        /// Instance IDs of drops whose m_autoPickup this class set to false; Forget empties it.
        /// </summary>
        private static readonly HashSet<int> Ours = new HashSet<int>();

        public static Blocklist List { get; private set; }

        public static void Load()
        {
            List = Blocklist.Parse(ModConfig.Blocked.Value);
            List.Changed += OnChanged;

            ModConfig.Blocked.SettingChanged += (sender, args) =>
            {
                // OnChanged writes this entry too, so skip when it already matches the list.
                if (List.ToConfigString() == ModConfig.Blocked.Value) return;

                // The old list is unhooked so it no longer drives OnChanged; Parse raises no
                // Changed, hence the explicit ApplyAll.
                List.Changed -= OnChanged;
                List = Blocklist.Parse(ModConfig.Blocked.Value);
                List.Changed += OnChanged;
                ApplyAll();
            };
        }

        public static bool Blocks(string prefabName)
        {
            // False while the mod is disabled or before Load has created the list.
            return ModConfig.Enabled.Value && List != null && List.Contains(prefabName);
        }

        public static string PrefabNameOf(ItemDrop drop)
        {
            return drop == null ? null : drop.GetPrefabName(drop.gameObject.name);
        }

        public static void Apply(ItemDrop drop)
        {
            if (drop == null) return;

            int id = drop.GetInstanceID();

            if (Blocks(PrefabNameOf(drop)))
            {
                // A drop that already had pickup off is not recorded, so this class never switches
                // it on later.
                if (!drop.m_autoPickup) return;
                drop.m_autoPickup = false;
                Ours.Add(id);
                Verbose("stays put: " + PrefabNameOf(drop));
                return;
            }

            // Only put back what this mod is the reason stays.
            if (!Ours.Remove(id)) return;
            drop.m_autoPickup = true;
            Verbose("picked up again: " + PrefabNameOf(drop));
        }

        public static void ApplyAll()
        {
            var drops = ItemDrop.s_instances;
            if (drops == null) return;
            for (int i = 0; i < drops.Count; i++) Apply(drops[i]);
        }

        public static void Forget()
        {
            Ours.Clear();
        }

        private static void OnChanged()
        {
            // The config is written before ApplyAll; the SettingChanged handler in Load then finds
            // matching strings and keeps the current list.
            ModConfig.Blocked.Value = List.ToConfigString();
            ApplyAll();
        }

        private static void Verbose(string message)
        {
            if (ModConfig.DetailedLog.Value) AllfathersGraspPlugin.Log.LogInfo(message);
        }
    }
}
