/*
 * Drives the example host through World to check the inventory's ignore button and the GraspPanel
 * it opens. The button is a copy of the take-all button with its own click handling. A dragged
 * item dropped on the button or the panel joins Enforcer's list. The panel draws and edits that
 * list, and closes with the inventory. Each test starts from World.Reset, and the last one checks
 * the shared colour and font helpers.
 */
using Allfathers.Shared.Ui;
using AllfathersGrasp.Grasp;
using AllfathersGrasp.Ui;
using UnityEngine;
using Xunit;

public class PanelTests
{
    public PanelTests()
    {
        World.Reset();
    }

    [Fact]
    public void ButtonIsAnOwnCloneOfTakeAllHiddenByAContainer()
    {
        var gui = InventoryGui.instance;
        Assert.Same(gui.m_player, World.Button.transform.parent);
        // The copy holds no Localize components, while the take-all button keeps its own.
        Assert.Empty(World.Button.GetComponentsInChildren<Localize>(true));
        Assert.NotEmpty(gui.m_takeAllButton.gameObject.GetComponentsInChildren<Localize>(true));

        World.Run("button");
        Assert.True(GraspPanel.IsOpen);
        Assert.Equal(0, gui.m_takeAllClicks);
        // Neither button runs the other's listener: opening the panel left take-all's count at 0,
        // and take-all's click leaves the panel open.
        gui.m_takeAllButton.onClick.Invoke();
        Assert.Equal(1, gui.m_takeAllClicks);
        Assert.True(GraspPanel.IsOpen);

        // A container hides the button and shuts the panel; the button stays hidden 0.3 s after
        // the last container and shows again by 0.4 s.
        World.Run("container");
        Assert.False(World.Button.activeSelf);
        Assert.False(GraspPanel.IsOpen);
        World.Run("container", "wait 0.3");
        Assert.False(World.Button.activeSelf);
        World.Run("wait 0.1");
        Assert.True(World.Button.activeSelf);
    }

    [Fact]
    public void ButtonClickListsTheDraggedItemOrTogglesThePanel()
    {
        // While an item is dragged, the button's caption and tooltip offer to ignore that item.
        World.Run("drag Wood 2");
        Assert.Equal("Ignore item", World.Caption);
        Assert.Equal("Wood will no longer be picked up automatically.", World.Tooltip.m_text);

        // A click with an item in hand lists it and empties the drag without opening the panel,
        // and the caption returns to the list's title.
        World.Run("button");
        Assert.Equal(new[] { "Wood" }, Enforcer.List.Names);
        Assert.Null(InventoryGui.instance.m_dragItem);
        Assert.False(GraspPanel.IsOpen);
        Assert.Equal("Ignored items", World.Caption);

        World.Run("button");
        Assert.True(GraspPanel.IsOpen);
        World.Run("button");
        Assert.False(GraspPanel.IsOpen);
    }

    [Fact]
    public void PanelDrawsTheListAndClosesWithTheInventory()
    {
        World.Run("button");
        // An empty list draws only the title and a hint.
        Assert.Equal(new[] { "Ignored items", "No item is ignored. Drop an item here or on the button to ignore it." }, World.Texts);

        World.Run("set Blocked Wood,Mushroom");
        Assert.Contains(GUI.Drawn, d => d.Texture?.name == "Wood icon");
        // Wood appears through its icon texture rather than as text, while Mushroom appears as the
        // shortened text "Mushro.".
        Assert.Equal(new[] { "Ignored items", "Mushro.", "Click an item to pick it up automatically again.", "Clear" }, World.Texts);

        World.ClickOn("Clear");
        // Once the list is cleared, the panel offers Undo.
        Assert.Contains("Undo", World.Texts);

        // Running inventory again closes the panel, and the next frame draws nothing.
        World.Run("inventory");
        Assert.False(GraspPanel.IsOpen);
        Assert.Empty(GUI.Drawn);
    }

    [Fact]
    public void PanelClicksRemoveClearUndoAndAddAndAreUsedUp()
    {
        World.Run("set Blocked Wood,Stone", "button");
        // A click at (1, 1), away from the panel's parts, is left as MouseDown rather than used
        // up.
        Assert.Equal(EventType.MouseDown, World.Click(1f, 1f).type);

        // Clicking an item's icon removes it from the list and marks the event Used.
        Assert.Equal(EventType.Used, World.ClickOn("Wood icon").type);
        Assert.Equal(new[] { "Stone" }, Enforcer.List.Names);
        World.ClickOn("Clear");
        Assert.Empty(Enforcer.List.Names);
        World.ClickOn("Undo");
        Assert.Equal(new[] { "Stone" }, Enforcer.List.Names);

        // Clicking the title while dragging Mushroom appends it after Stone and empties the drag.
        World.Run("drag Mushroom");
        Assert.Equal(EventType.Used, World.ClickOn("Ignored items").type);
        Assert.Equal(new[] { "Stone", "Mushroom" }, Enforcer.List.Names);
        Assert.Null(InventoryGui.instance.m_dragItem);
    }

    [Fact]
    public void SharedPartsFollowTheGamesColourSpaceAndFont()
    {
        // In linear space Ui darkens the colour, as the gamma-to-linear curve lowers channels
        // between 0 and 1; in gamma it returns the colour unchanged.
        QualitySettings.activeColorSpace = ColorSpace.Linear;
        Assert.True(PanelText.Ui(PanelText.Reading).g < PanelText.Reading.g);
        QualitySettings.activeColorSpace = ColorSpace.Gamma;
        Assert.Equal(PanelText.Reading, PanelText.Ui(PanelText.Reading));

        // PanelFont.Body keeps its result, even null, so a font created afterwards is found only
        // after Forget.
        PanelFont.Forget();
        Assert.Null(PanelFont.Body);
        var body = new Font("AveriaSerifLibre-Bold");
        Assert.Null(PanelFont.Body);
        PanelFont.Forget();
        Assert.Same(body, PanelFont.Body);
    }
}
