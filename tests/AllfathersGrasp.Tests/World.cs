using System.Collections.Generic;
using System.Linq;
using AllfathersGrasp;
using AllfathersGrasp.Ui;
using TMPro;
using UnityEngine;
using Xunit;

// The mod's state is static and Harmony patches once a process: one plug-in, one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The example host's world, started once, and what the tests read of it.</summary>
internal static class World
{
    static World()
    {
        Host.Start();
    }

    /// <summary>A new scene with the inventory shown, the default settings and an empty list.</summary>
    public static void Reset()
    {
        ModConfig.Enabled.Value = true;
        ModConfig.DetailedLog.Value = false;
        ModConfig.Language.Value = ModLanguage.Game;
        // "," parses to a new empty list, so no undo of an earlier test is left.
        ModConfig.Blocked.Value = ",";
        ModConfig.Blocked.Value = "";
        ItemDrop.s_instances.Clear();
        Localization.instance.SetLanguage("English");
        Run("scene", "inventory");
    }

    public static void Run(params string[] lines)
    {
        foreach (string line in lines) Assert.True(Host.Run(line), line);
    }

    public static ItemDrop Spawn(string name)
    {
        Run("spawn " + name);
        return ItemDrop.s_instances.Last();
    }

    /// <summary>A left click at the middle of the last frame's draw of that text or texture.</summary>
    public static Event ClickOn(string drawn)
    {
        Rect r = GUI.Drawn.First(d => d.Text == drawn || d.Texture?.name == drawn).Rect;
        return Click(r.x + r.width / 2f, r.y + r.height / 2f);
    }

    public static Event Click(float x, float y)
    {
        var click = new Event { type = EventType.MouseDown, mousePosition = new Vector2(x, y) };
        Host.Frame(click);
        return click;
    }

    public static IEnumerable<string> Texts => GUI.Drawn.Where(d => d.Text != null).Select(d => d.Text);
    public static GameObject Button => GraspButton.Rect.gameObject;
    public static string Caption => Button.GetComponentsInChildren<TMP_Text>(true)[0].text;
    public static UITooltip Tooltip => Button.GetComponent<UITooltip>();
}
