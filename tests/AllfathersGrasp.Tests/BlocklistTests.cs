/*
 * Checks how Blocklist parses and edits names. Names are trimmed and matched without regard to
 * case. Each name is kept once, in first-seen order. A Clear can be undone by Restore until the
 * next edit.
 */
using AllfathersGrasp.Grasp;
using Xunit;

public class BlocklistTests
{
    [Fact]
    public void NamesAreTrimmedWithoutBlanksOrDuplicates()
    {
        // The first spelling wins: " Wood " is kept as "Wood" and the later "wood" is dropped as a
        // duplicate, while empty or blank entries between commas vanish.
        var list = Blocklist.Parse(" Wood , ,wood,Stone,");
        Assert.Equal(new[] { "Wood", "Stone" }, list.Names);
        Assert.Equal("Wood,Stone", list.ToConfigString());
        Assert.True(list.Contains(" STONE "));
        Assert.False(list.Add("WOOD"));
        Assert.False(list.Add("  "));
        Assert.Empty(Blocklist.Parse(null).Names);
    }

    [Fact]
    public void UndoOnlyFollowsAClear()
    {
        var list = Blocklist.Parse("Wood,Stone");
        int changes = 0;
        list.Changed += () => changes++;
        Assert.False(list.Restore());

        list.Clear();
        // This second Clear runs on an already empty list and must not replace the saved names,
        // since Restore below still brings back Wood and Stone.
        list.Clear();
        Assert.False(list.Add(""));
        Assert.True(list.Restore());
        Assert.Equal(new[] { "Wood", "Stone" }, list.Names);
        Assert.True(list.Contains("wood"));

        list.Clear();
        list.Add("Resin");
        // Adding a name after a Clear drops the undo.
        Assert.False(list.CanRestore);
        Assert.Equal(4, changes);
    }
}
