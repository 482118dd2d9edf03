/*
 * Drives the helper-choosing panel through clicks and simulated time: which helpers a save opens,
 * picking and unpicking helpers into the bar, and the countdown that hands over to play. Every
 * test reads the scene through s, and a test that needs another unlock sets a prefs key and calls
 * Reopen. Host.Run and Host.RunUntil advance time before the test checks positions, raycastTarget
 * flags and colours.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ChooseTests : PlayTest
{
    [Fact]
    public void AFreshSaveOpensOnlyTheFirstTwoHelpers()
    {
        // A helper counts as open when its Image takes raycasts, and on a fresh save those are the
        // first two panels by name.
        var open = s.choose.pnFruiStart.Where(p => p.GetComponent<Image>().raycastTarget).Select(p => p.name);
        Assert.Equal(new[] { "Sunflower", "OneShooter" }, open);
        // Panel 2 is the first locked one: its lock shows, its number is hidden and its fade
        // carries the fade-in colour.
        var locked = s.choose.pnFruiStart[2].transform;
        Assert.True(locked.Find("lock").gameObject.activeSelf);
        Assert.False(locked.Find("numb").gameObject.activeSelf);
        Assert.Equal(PnChooseFruit.COLOR_FADE_IN, locked.Find("fade").GetComponent<Image>().color);
        Assert.Equal(2, s.choose.pnFruitFinish.Count(slot => slot.activeSelf));
    }

    [Fact]
    public void AnUnlockedHelperCanBeChosenOnTheNextLevel()
    {
        // Setting the key and reopening rebuilds the panel from the save, so panel 10 becomes
        // clickable and the open count rises from two to three.
        PlayerPrefs.SetInt("Gun", 1);
        Reopen();
        Assert.True(s.choose.pnFruiStart[10].GetComponent<Image>().raycastTarget);
        Assert.Equal(3, s.choose.GetNumFruitOpen());
    }

    [Fact]
    public void PickingFillsTheBarAndUnpickingShiftsItBack()
    {
        // With two slots, the start button takes raycasts only once both are filled: false after
        // one pick, true after the second has had time to land.
        Player.Click(s.choose.pnFruiStart[1].transform, Pick(1));
        Assert.Equal(InforItemHelp.usesHelp[1], s.choose.txtUses.text);
        Assert.False(s.choose.btnLetPlay.image.raycastTarget);
        Host.Run(1);
        Player.Click(s.choose.pnFruiStart[0].transform, Pick(0));
        Host.Run(3);
        var bar = s.choose.GetFruitSpawn();
        Assert.Equal(s.choose.pnFruitFinish[1].transform.position, bar[1].transform.position);
        Assert.True(s.choose.btnLetPlay.image.raycastTarget);
        Assert.False(s.choose.pnFruiStart[0].GetComponent<Image>().raycastTarget);

        // A panel already in the bar can't be picked again, so Click returns false.
        Assert.False(Player.Click(s.choose.pnFruiStart[1].transform, Pick(1)));
        // Unpicking slot 0 shifts the other helper down to slot 0's anchored position with no
        // wait, turns the start button off again and fades panel 1 out.
        Player.Click(bar[0].transform, Pick(1));
        Assert.StartsWith("Sunflower", bar[0].name);
        Assert.Equal(s.choose.pnFruitFinish[0].GetComponent<RectTransform>().anchoredPosition, bar[0].GetComponent<RectTransform>().anchoredPosition);
        Assert.False(s.choose.btnLetPlay.image.raycastTarget);
        Assert.Equal(PnChooseFruit.COLOR_FADE_OUT, s.choose.pnFruiStart[1].transform.Find("fade").GetComponent<Image>().color);

        // LetsGo with a slot still empty leaves the start button up and play not started.
        s.choose.LetsGo();
        Host.Run(1);
        Assert.True(s.choose.btnLetPlay.gameObject.activeSelf);
        Assert.False(s.choose.isPlaying);
    }

    [Fact]
    public void APanelThatArrivesFirstLeavesAnEarlierOneSlidingAndUnpickingOpen()
    {
        PlayerPrefs.SetInt("TwoShooter", 1);
        Reopen();
        Player.Click(s.choose.pnFruiStart[6].transform, Pick(6));
        Player.Click(s.choose.pnFruiStart[0].transform, Pick(0));
        Host.Run(3);
        var bar = s.choose.GetFruitSpawn();
        // After three seconds bar[0] sits on the first slot even though panel 6 was clicked before
        // panel 0.
        Assert.Equal(s.choose.pnFruitFinish[0].transform.position, bar[0].transform.position);
        Player.Click(bar[1].transform, Pick(0));
        Assert.True(s.choose.pnFruiStart[0].GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void LetsGoRunsTheCountdownThenPlayStarts()
    {
        Player.Click(s.choose.pnFruiStart[0].transform, Pick(0));
        Host.Run(1);
        Player.Click(s.choose.pnFruiStart[1].transform, Pick(1));
        Host.Run(1);
        // The animator goes to Out, the countdown appears within five seconds while the camera is
        // near x 0 and dragging is still off.
        Player.Click(s.choose.btnLetPlay, s.choose.LetsGo);
        Assert.Equal("Out", s.choose.GetComponent<Animator>().state);
        var countdown = s.choose.txtCountDownStart;
        Assert.True(Host.RunUntil(() => countdown.gameObject.activeSelf, 5));
        Assert.InRange(s.camera.transform.position.x, 0, 0.2f);
        Assert.False(s.choose.GetFruitSpawn()[0].GetComponent<DragHelp>().enabled);
        // Offsetting by 0.4 s samples each 0.8 s text step away from the moment it changes.
        Host.Run(0.4f);
        foreach (var text in new[] { "3", "2", "1", "Start..." })
        {
            Assert.Equal(text, countdown.text);
            Host.Run(0.8f);
        }
        Assert.False(s.choose.gameObject.activeSelf);
        Assert.All(s.choose.GetFruitSpawn().Take(2), b => Assert.True(b.GetComponent<DragHelp>().enabled));
        Assert.All(s.vehicles, v => Assert.True(v.activeSelf));
        Assert.True(s.collGameOver.activeSelf);
        // Play is live: a Star appears under the bullet manager within 2.5 s and a zombie joins
        // the list within 25.5 s.
        Assert.True(Host.RunUntil(() => s.managerBullet.parentPrefabs.Cast<Transform>().Any(b => b.GetComponent<Star>()), 2.5f));
        Assert.True(Host.RunUntil(() => s.managerZombie.GetListZombie().Count > 0, 25.5f));
    }
}
