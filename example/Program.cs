using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game at the menu and plays a session as a person would, in simulated time: Play, the
/// loading bar, the choice of helpers, planting where zombies come as the sun allows, collecting
/// suns, and the end of the level. It prints a line for each thing that happens.
/// </summary>
public static class Program
{
    static void Say(string what) => Console.WriteLine($"[{Host.UnscaledTime,7:0.00}s] {what}");

    public static int Main()
    {
        UnityEngine.Random.InitState(1);
        Player.Register();
        Host.LoadScene(1);
        Say("menu opens");
        Host.Run(1);
        Player.Click(MenuScene.Current.btnPlay.transform, MenuScene.Current.menu.Play);
        Host.Step();
        Say("Play: scene " + Application.loadedLevel + " (loading)");
        var bar = LoadingScene.Current.loading;
        while (Application.loadedLevel == 2)
        {
            Host.Run(0.5f);
            if (Application.loadedLevel == 2) Say("loading " + bar.txtPercent.text);
        }
        bool won = PlayLevel();
        if (!won) return 0;
        var s = PlayScene.Current;
        Player.Click(s.nextLevel, s.nextLevel.Next);
        Host.RunUntil(() => PlayScene.Current != s, 2);
        Say($"Next: level {PlayScene.Current.canvas.txtLevel.text} opens (saved level {PlayerPrefs.GetInt("Level")})");
        return 0;
    }

    /// <summary>Plays the level in the play scene; true when it is won.</summary>
    static bool PlayLevel()
    {
        var s = PlayScene.Current;
        Say($"play scene, level {s.canvas.txtLevel.text}, sun {s.canvas.txtSunflower.text}, {s.managerZombie.GetLevel().lsWave.Count} wave(s) in the level file");
        Host.RunUntil(() => s.choose.gameObject.activeSelf, 5);
        Say("the camera has shown the zombies; the choose panel opens");
        var open = Enumerable.Range(0, 14).Where(i => s.choose.pnFruiStart[i].GetComponent<UnityEngine.UI.Image>().raycastTarget).ToList();
        var picks = s.Picks;
        foreach (int i in open.Take(6))
        {
            Player.Click(s.choose.pnFruiStart[i].transform, picks[i]);
            Say($"chose {PlayScene.PanelNames[i]}: \"{s.choose.txtUses.text}\"");
            Host.Run(1);
        }
        Player.Click(s.choose.btnLetPlay, s.choose.LetsGo);
        Say("Let's Go");
        string shown = null;
        while (s.choose.gameObject.activeSelf)
        {
            var t = s.choose.txtCountDownStart;
            if (t.gameObject.activeInHierarchy && t.text != shown) Say("countdown " + (shown = t.text));
            Host.Step();
        }
        var bar = s.choose.GetFruitSpawn();
        Say("the helpers in the bar can be dragged; waves and suns start");

        var zombies = new HashSet<GameObject>();
        int flowers = 0, killed = 0;
        for (int frame = 0; frame < 50 * 600; frame++)
        {
            if (s.nextLevel.gameObject.activeSelf)
            {
                Host.Run(1);
                var unlocked = PlayScene.PanelNames.Where(n => PlayerPrefs.GetInt(n) != 0);
                Say($"level won: {killed} zombies killed, coins {s.power.txtCoin.text}, unlocked: {(unlocked.Any() ? string.Join(", ", unlocked) : "nothing new")}");
                return true;
            }
            if (s.gameOver.gameObject.activeSelf) { Say("a zombie reached the house: game over"); return false; }
            foreach (var z in s.managerZombie.GetListZombie().Where(z => zombies.Add(z)))
                Say($"{z.GetComponent<GeneralZombie>().typeZombie} comes in row {z.GetComponent<GeneralZombie>().GetRow()}");
            foreach (var z in zombies.Where(z => !s.managerZombie.GetListZombie().Contains(z)).ToList())
            {
                zombies.Remove(z);
                killed++;
                Say($"a zombie is killed ({killed})");
            }
            foreach (var star in Suns())
            {
                int before = s.canvas.sunflower;
                Player.Point(star.transform.position);
                if (s.canvas.sunflower > before) Say($"sun collected: {s.canvas.sunflower}");
            }
            if (frame % 25 == 0)
            {
                var rows = s.managerZombie.GetListZombie().Select(z => z.GetComponent<GeneralZombie>().GetRow()).Distinct();
                foreach (int row in rows.Where(r => !DragHelp.markSlot.ContainsKey(r + 1 * SlotManager.NUMB_ROW)))
                    if (Plant(bar, 1, row, 1)) { Say($"planted a OneShooter in row {row}"); break; }
                if (flowers < 4 && s.canvas.sunflower >= 100 && Plant(bar, 0, flowers, 0)) Say($"planted a Sunflower in row {flowers++}");
            }
            Host.Step();
        }
        Say("the session ends");
        return false;
    }

    static IEnumerable<GameObject> Suns() => PlayScene.Current.managerBullet.parentPrefabs.Cast<Transform>()
        .Select(t => t.gameObject).Where(g => g.activeSelf && g.GetComponent<Star>() != null).ToList();

    static bool Plant(GameObject[] bar, int shop, int row, int col)
    {
        var button = bar.FirstOrDefault(b => b != null && b.name.StartsWith(PlayScene.PanelNames[shop]));
        return button != null && Player.Drag(button, new Vector2(PlayScene.ColX(col), PlayScene.RowY(row))) && DragHelp.markSlot.ContainsKey(row + col * SlotManager.NUMB_ROW);
    }
}
