using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starts the play scene and, on request, plays through the choice and the countdown.</summary>
public abstract class PlayTest : SceneTest
{
    protected PlayScene s;

    /// <param name="level">the saved level</param>
    /// <param name="allOpen">every helper unlocked</param>
    protected PlayTest(int level = 0, bool allOpen = false)
    {
        PlayerPrefs.SetInt("Level", level);
        if (allOpen) foreach (var name in PlayScene.PanelNames) PlayerPrefs.SetInt(name, 1);
        Reopen();
    }

    /// <summary>Loads the play scene again, with what is saved now, up to the choose panel.</summary>
    protected void Reopen()
    {
        Load(3);
        s = PlayScene.Current;
        Assert.True(Host.RunUntil(() => s.choose.gameObject.activeSelf, 3));
    }

    protected Action Pick(int shop) => s.Picks[shop];

    /// <summary>Chooses the helpers, and others that are open until the bar is full, Let's Go, and runs the countdown to its end.</summary>
    protected void StartPlaying(params int[] shops)
    {
        int full = System.Math.Min(6, s.choose.GetNumFruitOpen());
        var open = Enumerable.Range(0, 14).Where(i => s.choose.pnFruiStart[i].GetComponent<UnityEngine.UI.Image>().raycastTarget);
        foreach (var shop in shops.Concat(open.Except(shops)).Take(full))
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

    /// <summary>Waits out the button's cooldown.</summary>
    protected void Ready(int shop) => Host.RunUntil(() => !Button(shop).GetComponent<DragHelp>().isTimeCountDown, 21);

    /// <summary>Waits out the button's cooldown and drags a helper from the bar onto the cell; the planted helper, or null.</summary>
    protected GameObject Plant(int shop, int row, int col)
    {
        s.canvas.AddSunflower(1000);
        Ready(shop);
        Player.Drag(Button(shop), Cell(row, col));
        return DragHelp.markSlot.TryGetValue(row + col * SlotManager.NUMB_ROW, out var helper) ? helper : null;
    }

    /// <summary>A zombie brought in by ManagerZombie, walking in the row from x, a frame after its Start.</summary>
    protected GeneralZombie Zombie(TypeZombie type, int row, float x)
    {
        var z = s.managerZombie.SpawnZombie((int)type, row, new Vector3(x, PlayScene.FeetY(row), 0));
        z.SetActive(true);
        var general = z.GetComponent<GeneralZombie>();
        general.SetModeZombie(ModeZombie.Play);
        Host.Step();
        return general;
    }
}


static class Lives
{
    /// <summary>The damage a zombie has taken so far.</summary>
    public static int Life(this GeneralZombie z) =>
        (int)typeof(GeneralZombie).GetField("lifeCurrent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(z);
}
