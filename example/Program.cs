// Example host: plays the game, Unity and BepInEx around the plug-in. It reads one command a line,
// runs one frame after each, and prints what a player would see.
using System;
using System.Globalization;
using System.Linq;
using AllfathersGrasp;
using AllfathersGrasp.Ui;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Start must run first: it fills ObjectDB and Localization before adding the plug-in, because
/// AddComponent on an active object runs Awake at once, and the plug-in's Awake binds the settings,
/// loads the list and patches the game. Each line then goes through Run, Command, Frame and Print,
/// and a rejected command runs no frame. The plug-in's Update and OnGUI live on _loader, which
/// Frame drives by SendMessage. _pointer carries the last click's position into every later
/// Repaint, so any hover stays where the last click was.
/// </summary>
public static class Host
{
    public const string Usage = "usage: spawn NAME | drag NAME [AMOUNT] | button | click X Y | inventory | container"
                                + " | wait SECONDS | set KEY VALUE | language NAME | scene";

    private static GameObject _loader;
    private static Vector2 _pointer;

    public static AllfathersGraspPlugin Plugin { get; private set; }

    private static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing the command when input comes from a file keeps each command next to its
            // output.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            if (!Run(line)) Console.WriteLine(Usage);
        }
    }

    /// <summary>The game's items and words, the plug-in loaded as BepInEx does, and the inventory.</summary>
    public static void Start()
    {
        Localization.instance = new Localization();
        var db = new GameObject("ObjectDB").AddComponent<ObjectDB>();
        foreach (string name in new[] { "Wood", "Stone", "Resin", "Flint", "BoneFragments" })
        {
            // A prefab is not in the world, so its ItemDrop does not wake.
            var prefab = new GameObject(name);
            // This must come before AddComponent: Awake runs only on an active object, and it is
            // Awake that adds a drop to ItemDrop.s_instances, which Print lists as the world's
            // drops.
            prefab.SetActive(false);
            var item = prefab.AddComponent<ItemDrop>().m_itemData;
            item.m_dropPrefab = prefab;
            // Wood gives the token $item_wood, which the word added below turns back into Wood;
            // BoneFragments shows as Bone fragments.
            item.m_shared.m_name = "$item_" + name.ToLowerInvariant();
            item.m_shared.m_icon = Sprite.Create(new Texture2D(64, 64) { name = name + " icon" }, new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f));
            db.m_items.Add(prefab);
            Localization.instance.AddWord(item.m_shared.m_name, name == "BoneFragments" ? "Bone fragments" : name);
        }

        _loader = new GameObject("BepInEx_Manager");
        Plugin = _loader.AddComponent<AllfathersGraspPlugin>();
        new GameObject("InventoryGui", typeof(InventoryGui));
        Frame(null);
    }

    /// <summary>Runs a command and one frame; false, and no frame, for an unknown or incomplete one.</summary>
    public static bool Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        Event click = null;
        try
        {
            // A known command with the wrong word count fails its when guard and lands in default,
            // so it also counts as unknown.
            if (words.Length == 0 || !Command(words, ref click)) return false;
        }
        catch (Exception e) when (e is FormatException || e is OverflowException || e is ArgumentException)
        {
            return false;
        }

        Frame(click);
        return true;
    }

    private static bool Command(string[] words, ref Event click)
    {
        var gui = InventoryGui.instance;
        switch (words[0])
        {
            // The (Clone) suffix lets ItemDrop.GetPrefabName give back the typed name, so spawn
            // Wood makes Wood(Clone); the active object's ItemDrop wakes and joins s_instances.
            case "spawn" when words.Length == 2:
                new GameObject(words[1] + "(Clone)").AddComponent<ItemDrop>();
                return true;
            case "drag" when words.Length == 2 || words.Length == 3:
                // drag Wood 5 puts five Wood on the pointer; without an amount it is one.
                gui.SetupDragItem(ItemOf(words[1]), null, words.Length == 3 ? int.Parse(words[2]) : 1);
                return true;
            // Before the plug-in has made its button, button falls through to default and prints
            // the usage.
            case "button" when GraspButton.Rect != null:
                GraspButton.Rect.gameObject.GetComponent<Button>().onClick.Invoke();
                return true;
            case "click" when words.Length == 3:
                _pointer = new Vector2(Number(words[1]), Number(words[2]));
                // The click goes only to Frame's first OnGUI call; later Repaints see the position
                // through _pointer.
                click = new Event { type = EventType.MouseDown, button = 0, mousePosition = _pointer };
                return true;
            case "inventory":
                gui.m_shown = !gui.m_shown;
                return true;
            case "container":
                // Opening a container shows the inventory beside it.
                gui.m_containerOpen = !gui.m_containerOpen;
                // Closing leaves the inventory shown, since |= never clears it.
                gui.m_shown |= gui.m_containerOpen;
                return true;
            case "wait" when words.Length == 2:
                Time.unscaledTime += Number(words[1]);
                return true;
            case "set" when words.Length == 3 && Plugin.Config.Find(words[1]) != null:
                // set Enabled false parses the text into the entry's type; a changed value raises
                // SettingChanged, which ModConfig answers with Enforcer.ApplyAll.
                Plugin.Config.Find(words[1]).SetSerializedValue(words[2]);
                return true;
            case "language" when words.Length == 2:
                Localization.instance.SetLanguage(words[1]);
                return true;
            case "scene":
                // Leaving the world unloads the scene; coming back builds a new inventory.
                SceneManager.LoadScene("main");
                UnityEngine.Object.Destroy(gui.gameObject);
                new GameObject("InventoryGui", typeof(InventoryGui));
                return true;
            default:
                return false;
        }
    }

    /// <summary>Update, then OnGUI with the click if any, then a Repaint at the pointer.</summary>
    public static void Frame(Event click)
    {
        // Cleared first so Print shows only this frame's draws.
        GUI.Drawn.Clear();
        _loader.SendMessage("Update");
        if (click != null)
        {
            Event.current = click;
            _loader.SendMessage("OnGUI");
            // The click pass draws nothing, since only a Repaint records; the type reads Used when
            // the plug-in called Use on it.
            Console.WriteLine(click.type == EventType.Used ? "click: used by the panel" : "click: not used");
        }

        Event.current = new Event { type = EventType.Repaint, mousePosition = _pointer };
        _loader.SendMessage("OnGUI");
        Print();
    }

    private static void Print()
    {
        var gui = InventoryGui.instance;
        var button = GraspButton.Rect != null ? GraspButton.Rect.gameObject : null;
        if (button == null || !InventoryGui.IsVisible() || !button.activeSelf) Console.WriteLine("button: hidden");
        else
        {
            var tip = button.GetComponent<UITooltip>();
            Console.WriteLine("button: [" + button.GetComponentsInChildren<TMP_Text>(true)[0].text + "] tooltip: "
                              + tip.m_topic + " / " + tip.m_text);
        }

        if (gui.m_dragItem != null) Console.WriteLine("dragging: " + gui.m_dragItem.m_shared.m_name + " x" + gui.m_dragAmount);
        foreach (var drawn in GUI.Drawn)
        {
            string what = drawn.Text != null ? "\"" + drawn.Text + "\""
                : drawn.Texture.name ?? "solid " + ((Texture2D)drawn.Texture).GetPixel(0, 0);
            Console.WriteLine("  draw " + drawn.Rect + " " + what);
        }

        Console.WriteLine("drops: " + string.Join(", ", ItemDrop.s_instances.Select(drop =>
            drop.gameObject.name + "#" + drop.GetInstanceID() + " auto-pickup " + (drop.m_autoPickup ? "on" : "off"))));
    }

    private static ItemDrop.ItemData ItemOf(string name)
    {
        GameObject prefab = ObjectDB.instance.GetItemPrefab(name);
        if (prefab != null) return prefab.GetComponent<ItemDrop>().m_itemData;

        // An item the database lacks has only its name.
        var item = new ItemDrop.ItemData();
        item.m_shared.m_name = name;
        return item;
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }
}
