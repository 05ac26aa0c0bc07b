/*
 * Harmony postfix that builds the mod's button after each InventoryGui.Awake.
 */
using AllfathersGrasp.Ui;
using HarmonyLib;

namespace AllfathersGrasp.Patches
{
    [HarmonyPatch(typeof(InventoryGui), "Awake")]
    internal static class InventoryGuiAwakePatch
    {
        [HarmonyPostfix]
        private static void Postfix(InventoryGui __instance)
        {
            GraspButton.Build(__instance);
        }
    }
}
