/*
 * Checks planting by dragging bar buttons onto lawn cells: the highlight while dragging, price and
 * cooldown, drops that get refused, the shovel, and the per-level drag count. A drag copies the
 * helper under s.helpers; a drop on a free cell records it in DragHelp.markSlot at row + col *
 * NUMB_ROW, and any other drop removes the copy.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlantTests : PlayTest
{
    public PlantTests() => StartPlaying();

    /// <summary>
    /// showV holds the row highlights and showH the column highlights.
    /// </summary>
    SpriteRenderer Row(int row) => s.showPosition.showV[row].GetComponent<SpriteRenderer>();
    SpriteRenderer Col(int col) => s.showPosition.showH[col].GetComponent<SpriteRenderer>();

    [Fact]
    public void ADragLightsTheCellWhiteWhenFreeAndRedWhenTakenOrHeldByAPetard()
    {
        Plant(1, 2, 3);
        var drag = Button(0).GetComponent<DragHelp>();
        var data = new PointerEventData { position = Cell(1, 3) };
        int helpers = s.helpers.transform.childCount;
        drag.OnBeginDrag(data);
        // Starting a drag adds the dragged copy as a child of helpers.
        Assert.Equal(helpers + 1, s.helpers.transform.childCount);
        drag.OnDrag(data);
        drag.OnDrag(data);
        Assert.True(Row(1).gameObject.activeSelf && Col(3).gameObject.activeSelf);
        Assert.Equal(Color.white, Row(1).color);

        data.position = Cell(2, 3);
        drag.OnDrag(data);
        drag.OnDrag(data);
        // Row 2, column 3 is already taken, so the column turns red and the row-1 highlight goes
        // off.
        Assert.Equal(Color.red, Col(3).color);
        Assert.False(Row(1).gameObject.activeSelf);

        // A petard flag at row 4, column 0 turns row 4 red even for a drag over column 7.
        DragHelp.slotHavePetard[4 + 0 * SlotManager.NUMB_ROW] = true;
        data.position = Cell(4, 7);
        drag.OnDrag(data);
        drag.OnDrag(data);
        Assert.Equal(Color.red, Row(4).color);
        drag.OnEndDrag(data);
        Assert.False(Row(4).gameObject.activeSelf);
        // Ending the drag over a red cell plants nothing.
        Assert.False(DragHelp.markSlot.ContainsKey(4 + 7 * SlotManager.NUMB_ROW));
    }

    [Fact]
    public void ADropOnAFreeCellPlantsItForItsPriceAndStartsTheCooldown()
    {
        s.canvas.AddSunflower(50);
        var button = Button(1);
        var drag = button.GetComponent<DragHelp>();
        Assert.True(Player.Drag(button, Cell(3, 2)));
        var helper = DragHelp.markSlot[3 + 2 * SlotManager.NUMB_ROW];
        Assert.Equal(50, s.canvas.sunflower);
        Assert.Equal("50", s.canvas.txtSunflower.text);
        // The helper sits at its column's x and its row's feet y, starts shooting and knows its
        // row.
        Assert.Equal(new Vector3(PlayScene.ColX(2), PlayScene.FeetY(3)), helper.transform.position);
        Assert.True(helper.GetComponent<GeneralHelp>().startShoot);
        Assert.Equal(3, helper.GetComponent<GeneralHelp>().GetRow());
        Assert.True(helper.GetComponent<BoxCollider2D>().enabled);
        Assert.True(s.slots.hitGround.activeSelf);
        Assert.True(drag.isTimeCountDown);
        // While its cooldown runs, a second drag from the same button fails.
        Assert.False(Player.Drag(button, Cell(3, 3)));

        s.canvas.AddSunflower(100);
        Host.Run(drag.timeDrag - 0.5f);
        // The button takes raycasts again between timeDrag - 0.5 s and timeDrag + 0.2 s.
        Assert.False(button.GetComponent<CanvasGroup>().blocksRaycasts);
        Host.Run(0.7f);
        Assert.True(button.GetComponent<CanvasGroup>().blocksRaycasts);
    }

    [Fact]
    public void AButtonTakesNoDragWhileItsHelperCannotBeBought()
    {
        Assert.True(Button(0).GetComponent<CanvasGroup>().blocksRaycasts);
        s.canvas.MinusSunflower(60);
        // Going 60 sun lower makes shop 0 unaffordable and blocks drags; adding 10 back makes it
        // affordable again.
        Assert.False(Button(0).GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.False(Player.Drag(Button(0), Cell(0, 0)));
        s.canvas.AddSunflower(10);
        Assert.True(Player.Drag(Button(0), Cell(0, 0)));
    }

    [Fact]
    public void ADropOnATakenCellOrOffTheLawnGoesBackAndIsRemoved()
    {
        var first = Plant(0, 1, 1);
        Host.Run(8);
        int sun = s.canvas.sunflower, helpers = s.helpers.transform.childCount;
        Player.Drag(Button(0), Cell(1, 1));
        // A drop on a taken cell leaves the first helper in place, and its copy is gone within 0.5
        // s.
        Assert.Same(first, DragHelp.markSlot[1 + 1 * SlotManager.NUMB_ROW]);
        Host.Run(0.5f);
        Assert.Equal(helpers, s.helpers.transform.childCount);
        // A drop off the lawn keeps the copy for a moment, then removes it within a second, with
        // no sun spent.
        Player.Drag(Button(0), new Vector2(-4, -6));
        Assert.Equal(helpers + 1, s.helpers.transform.childCount);
        Host.Run(1);
        Assert.Equal(helpers, s.helpers.transform.childCount);
        Assert.Equal(sun, s.canvas.sunflower);
    }

    [Fact]
    public void TheShovelRemovesAPlantedHelperAndGivesADragBack()
    {
        var helper = Plant(1, 0, 4);
        // The shovel frees the cell, destroys the helper and plays its sound.
        Assert.True(Player.Drag(s.shovel, Cell(0, 4)));
        Assert.False(DragHelp.markSlot.ContainsKey(0 + 4 * SlotManager.NUMB_ROW));
        Assert.True(helper == null);
        Assert.True(s.shovel.GetComponent<AudioSource>().isPlaying);

        int helpers = s.helpers.transform.childCount;
        // The shovel over an empty cell makes no copy and leaves no row highlight.
        Player.Drag(s.shovel, Cell(0, 5));
        Assert.Equal(helpers, s.helpers.transform.childCount);
        Assert.False(s.showPosition.showV[0].activeSelf);
    }
}

public class DragLimitTests : PlayTest
{
    /// <summary>
    /// Level 5 allows 6 drags.
    /// </summary>
    public DragLimitTests() : base(5) => StartPlaying();

    [Fact]
    public void EachPlantingTakesADragTheShovelGivesOneBackAndNoneLeftMakesNoCopy()
    {
        Assert.Equal(6, s.canvas.GetNumCanDrag());
        Plant(0, 0, 0);
        Assert.Equal("5", s.canvas.txtNumbCanDrag.text);
        Player.Drag(s.shovel, Cell(0, 0));
        Assert.Equal(6, s.canvas.GetNumCanDrag());

        // With the count at 0, and after 8 s to wait out the cooldown, starting a drag must create
        // no copy.
        s.canvas.ChangeNumbCanDrag(-6);
        Host.Run(8);
        int helpers = s.helpers.transform.childCount;
        var drag = Button(0).GetComponent<DragHelp>();
        drag.OnBeginDrag(new PointerEventData { position = Cell(1, 1) });
        Assert.Equal(helpers, s.helpers.transform.childCount);
    }
}
