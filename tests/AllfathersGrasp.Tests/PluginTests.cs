/*
 * Checks the mod end to end through the example host. Listed drops spawn with m_autoPickup off
 * while the mod is enabled. List and config edits switch existing drops and stay in sync with each
 * other. The detailed log names each switch, and a scene unload forgets earlier drops. Texts
 * follow the chosen language and fall back to the key and to English.
 */
using System;
using System.IO;
using AllfathersGrasp;
using AllfathersGrasp.Grasp;
using Xunit;

public class PluginTests
{
    public PluginTests()
    {
        World.Reset();
    }

    [Fact]
    public void ListedDropsSpawnWithoutAutoPickupWhileEnabled()
    {
        World.Run("set Blocked Wood");
        // Only drops whose name is listed start off; once disabled, even a listed name spawns with
        // auto pickup on.
        Assert.False(World.Spawn("Wood").m_autoPickup);
        Assert.True(World.Spawn("Stone").m_autoPickup);

        World.Run("set Enabled false");
        Assert.True(World.Spawn("Wood").m_autoPickup);
    }

    [Fact]
    public void ListEditsSwitchOnlyTheDropsTheModTook()
    {
        var wood = World.Spawn("Wood");
        var stone = World.Spawn("Stone");
        var idle = World.Spawn("Wood");
        // This drop was already off before the mod touched it, so it shows what happens to drops
        // the mod did not switch.
        idle.m_autoPickup = false;

        // Matching ignores case, and an Add switches drops already in the world.
        Enforcer.List.Add("wood");
        Assert.False(wood.m_autoPickup);
        Assert.True(stone.m_autoPickup);

        // Removing the name turns back on only the drop the mod switched off; idle stays off.
        Enforcer.List.Remove("Wood");
        Assert.True(wood.m_autoPickup);
        Assert.False(idle.m_autoPickup);

        Enforcer.List.Add("Wood");
        // Disabling the mod restores its drops the same way and again leaves idle alone.
        World.Run("set Enabled false");
        Assert.True(wood.m_autoPickup);
        Assert.False(idle.m_autoPickup);
    }

    [Fact]
    public void ConfigEditsRebuildTheListAndListEditsAreSaved()
    {
        var wood = World.Spawn("Wood");
        // Setting the config entry rebuilds the list in the entry's order and switches the
        // existing drop.
        World.Run("set Blocked Stone,Wood");
        Assert.Equal(new[] { "Stone", "Wood" }, Enforcer.List.Names);
        Assert.False(wood.m_autoPickup);

        Enforcer.List.Remove("Stone");
        // An edit to the list is written back to the config entry as its comma-joined string.
        Assert.Equal("Wood", ModConfig.Blocked.Value);
    }

    [Fact]
    public void DetailedLogNamesEachSwitch()
    {
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(log);
        try
        {
            World.Spawn("Wood");
            World.Run("set Blocked Wood", "set Blocked Stone");
            // Without DetailedLog the switches are not logged.
            Assert.DoesNotContain("stays put", log.ToString());

            World.Run("set DetailedLog true", "set Blocked Wood", "set Blocked Stone");
        }
        finally
        {
            // Console.Out is restored in finally, so a failed assert cannot leave later tests
            // writing into the StringWriter.
            Console.SetOut(console);
        }

        Assert.Contains("stays put: Wood", log.ToString());
        Assert.Contains("picked up again: Wood", log.ToString());
    }

    [Fact]
    public void AfterASceneUnloadsEarlierDropsAreNotSwitchedBackOn()
    {
        var wood = World.Spawn("Wood");
        // After the scene unload the earlier Wood drop is no longer tracked, so taking Wood off
        // the list leaves it off.
        World.Run("set Blocked Wood", "scene", "set Blocked Stone");
        Assert.False(wood.m_autoPickup);
    }

    [Fact]
    public void ButtonAndPanelSpeakTheChosenLanguage()
    {
        // With Language on Game from Reset, the button and panel follow the game's language.
        World.Run("language German", "scene", "inventory", "button");
        Assert.Equal("Ignorierte Gegenstände", World.Caption);
        Assert.Contains("Ignorierte Gegenstände", World.Texts);

        World.Run("drag BoneFragments");
        Assert.Equal("Gegenstand ignorieren", World.Caption);
        // The item's name stays "Bone fragments" inside the German sentence.
        Assert.Equal("Bone fragments wird nicht mehr automatisch aufgehoben.", World.Tooltip.m_text);

        // Setting Language to English overrides the game's German.
        World.Run("set Language English", "button");
        Assert.Equal("Ignored items", World.Caption);
        Assert.Equal("Shows the items that are not picked up automatically.", World.Tooltip.m_text);
        Assert.Contains("Ignored items", World.Texts);

        // The setting also accepts the native name Deutsch, choosing German while the game speaks
        // English.
        World.Run("language English", "set Language Deutsch");
        Assert.Contains("Ignorierte Gegenstände", World.Texts);
    }

    [Fact]
    public void TextsFallBackToTheKeyAndToEnglish()
    {
        // An unknown key comes back as itself.
        Assert.Equal("no.such.text", Texts.Get("no.such.text"));

        var game = Localization.instance;
        // With no Localization instance, texts fall back to English; finally puts the instance
        // back for later tests.
        Localization.instance = null;
        try
        {
            Assert.Equal("Clear", Texts.Get("panel.clear"));
        }
        finally
        {
            Localization.instance = game;
        }
    }
}
