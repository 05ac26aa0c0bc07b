using AllfathersGrasp.Grasp;
using AllfathersGrasp.Ui;
using BepInEx;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine.SceneManagement;

namespace AllfathersGrasp
{
    /// <summary>
    /// BepInEx entry point: binds the settings, loads the list, patches the game, and drives the
    /// button and the panel each frame.
    /// </summary>
    [BepInPlugin(Guid, "AllfathersGrasp", "1.0.0")]
    public sealed class AllfathersGraspPlugin : BaseUnityPlugin
    {
        public const string Guid = "allfathers.grasp";

        public static ManualLogSource Log { get; private set; }

        private void Awake()
        {
            Log = Logger;
            ModConfig.Bind(Config);
            Enforcer.Load();
            new Harmony(Guid).PatchAll(typeof(AllfathersGraspPlugin).Assembly);
            SceneManager.sceneUnloaded += OnSceneUnloaded;
        }

        private void Update()
        {
            GraspButton.Tick();
            GraspPanel.Tick();
        }

        private void OnGUI()
        {
            GraspPanel.Draw();
        }

        /// <summary>
        /// Drops what belonged to the scene: tracked drops, the button's clone, the panel's icons.
        /// </summary>
        private static void OnSceneUnloaded(Scene scene)
        {
            Enforcer.Forget();
            GraspButton.Reset();
            GraspPanel.Forget();
        }
    }
}
