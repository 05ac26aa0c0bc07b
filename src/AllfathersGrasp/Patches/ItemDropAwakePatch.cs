/*
 * Harmony postfix that applies the blocklist's pickup rule to each ItemDrop when it wakes.
 */
using AllfathersGrasp.Grasp;
using HarmonyLib;

namespace AllfathersGrasp.Patches
{
    [HarmonyPatch(typeof(ItemDrop), "Awake")]
    internal static class ItemDropAwakePatch
    {
        [HarmonyPostfix]
        private static void Postfix(ItemDrop __instance)
        {
            Enforcer.Apply(__instance);
        }
    }
}
