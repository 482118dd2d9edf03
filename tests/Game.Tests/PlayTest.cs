using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the play scene and, on request, plays through the choice and the countdown.</summary>
public abstract class PlayTest : SceneTest
{
    protected PlayScene s;

    protected PlayTest(int level = 0)
    {
        PlayerPrefs.SetInt("Level", level);
        Load(3);
        s = PlayScene.Current;
        Assert.True(Host.RunUntil(() => s.choose.gameObject.activeSelf, 3));
    }

    protected Action Pick(int shop) => s.Picks[shop];

    /// <summary>Chooses the helpers, Let's Go, and runs the countdown to its end.</summary>
    protected void StartPlaying(params int[] shops)
    {
        foreach (var shop in shops.Length == 0 ? new[] { 0, 1 } : shops)
        {
            Player.Click(s.choose.pnFruiStart[shop].transform, Pick(shop));
            Host.Run(1);
        }
        Player.Click(s.choose.btnLetPlay, s.choose.LetsGo);
        Assert.True(Host.RunUntil(() => !s.choose.gameObject.activeSelf, 8));
        Host.Step();
    }

    /// <summary>The bar's copy of a shop panel.</summary>
    protected GameObject Button(int shop) => s.choose.GetFruitSpawn().First(b => b != null && b.name.StartsWith(PlayScene.PanelNames[shop]));

    protected static Vector2 Cell(int row, int col) => new Vector2(PlayScene.ColX(col), PlayScene.RowY(row));

    /// <summary>Drags a helper from the bar onto the cell; the planted helper, or null.</summary>
    protected GameObject Plant(int shop, int row, int col)
    {
        s.canvas.AddSunflower(1000);
        Player.Drag(Button(shop), Cell(row, col));
        return DragHelp.markSlot.TryGetValue(row + col * SlotManager.NUMB_ROW, out var helper) ? helper : null;
    }

    /// <summary>A zombie brought in by ManagerZombie, walking in the row from x.</summary>
    protected GeneralZombie Zombie(TypeZombie type, int row, float x)
    {
        var z = s.managerZombie.SpawnZombie((int)type, row, new Vector3(x, PlayScene.FeetY(row), 0));
        z.SetActive(true);
        var general = z.GetComponent<GeneralZombie>();
        general.SetModeZombie(ModeZombie.Play);
        return general;
    }
}

