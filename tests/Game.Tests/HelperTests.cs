/*
 * Plants each kind of helper from a bar with every helper unlocked, spawns zombies next to it and
 * reads the damage they take through the Life extension, which reads the private lifeCurrent
 * field. Shots counts plays of a helper's AudioSource and stands for the number of times it fired.
 * Cells are given as row then column, and the occupancy key for row r and column c is r + c *
 * SlotManager.NUMB_ROW.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests : PlayTest
{
    /// <summary>
    /// allOpen sets the pref of every name in PanelNames to 1 before the scene loads; the level
    /// stays 0.
    /// </summary>
    public HelperTests() : base(allOpen: true) { }

    int Shots(GameObject helper) => helper.GetComponent<AudioSource>().playCount;

    [Fact]
    public void APeaShooterFiresWhileAZombieIsAheadInItsRowOncePerCooldown()
    {
        // Shops 1, 6 and 8 go first on the bar; shop 1 is planted in row 2 and shop 8 in row 4,
        // both in column 0.
        StartPlaying(1, 6, 8);
        var one = Plant(1, 2, 0);
        var three = Plant(8, 4, 0);
        // With no zombie on the lawn, three seconds must pass without a shot.
        Host.Run(3);
        Assert.Equal(0, Shots(one));
        var zombie = Zombie(TypeZombie.Zombie4, 2, 3);
        var speeds = new System.Collections.Generic.List<float>();
        // Over 500 frames, the x velocity of every active rubber bullet is collected, so the
        // single distinct value shows that all shots fly at one speed.
        for (int i = 0; i < 500; i++)
        {
            Host.Step();
            speeds.AddRange(s.managerBullet.parentPrefabs.GetComponentsInChildren<BulletRubber>().Where(b => b.gameObject.activeSelf).Select(b => b.GetComponent<Rigidbody2D>().velocity.x));
        }
        Assert.Single(speeds.Distinct());
        Assert.InRange(Shots(one), 4, 5);
        Assert.InRange(zombie.Life(), 3, 5);
        // Shop 8 sits in row 4 and the zombie is in row 2, so it must not fire.
        Assert.Equal(0, Shots(three));

        var target = Zombie(TypeZombie.Zombie4, 4, 4);
        // Spawned like the Zombie helper but without the frame step, in row 3 at x 2, one row away
        // from shop 8.
        var other = s.managerZombie.SpawnZombie((int)TypeZombie.Zombie4, 3, new Vector3(2, PlayScene.FeetY(4)));
        other.SetActive(true);
        other.GetComponent<GeneralZombie>().SetModeZombie(ModeZombie.Play);
        Host.Run(4);
        // The wait lets the last shot land; each of shop 8's shots deals 3, so after 2 shots the
        // target's damage is 6.
        Assert.True(Host.RunUntil(() => target.Life() == 3 * Shots(three), 1.5f));
        Assert.Equal(0, other.GetComponent<GeneralZombie>().Life());
    }

    [Fact]
    public void BulletsLeavingTheLawnAreCaughtAndReused()
    {
        StartPlaying(1);
        Plant(1, 0, 0);
        var zombie = Zombie(TypeZombie.Zombie4, 0, 4.3f);
        Host.Run(0.7f);
        // Once its life is set, the zombie no longer takes the shot in flight, which must then be
        // deactivated within 2.5 s.
        zombie.GetComponent<IlifeZombie>().SetLife(55);
        var bullets = s.managerBullet.parentPrefabs;
        Assert.Equal(1, bullets.childCount);
        Host.Run(2.5f);
        Assert.False(bullets.GetChild(0).gameObject.activeSelf);
        Zombie(TypeZombie.Zombie4, 0, 4.3f);
        Host.Run(2.5f);
        // A second zombie draws fire again, yet only one rubber bullet exists, so the inactive one
        // was reused.
        Assert.Equal(1, bullets.Cast<Transform>().Count(b => b.GetComponent<BulletRubber>()));
    }

    [Fact]
    public void FireHurtsZombiesOfItsRowWithinFourUnits()
    {
        StartPlaying(3);
        Plant(3, 1, 0);
        var near = Zombie(TypeZombie.Zombie4, 1, -1);
        var far = Zombie(TypeZombie.Zombie4, 1, 1.5f);
        var beside = Zombie(TypeZombie.Zombie4, 0, -1);
        Host.Run(3);
        // The zombie at x -1 in the fire's row is hurt, while the one at x 1.5 and the one in row
        // 0 take nothing.
        Assert.True(near.Life() >= 4);
        Assert.Equal(0, far.Life());
        Assert.Equal(0, beside.Life());
    }

    [Fact]
    public void TheGunShootsABoomThatDealsFourToTheFirstZombieOfItsRow()
    {
        StartPlaying(10);
        Plant(10, 3, 0);
        var first = Zombie(TypeZombie.Zombie4, 3, 0.5f);
        var second = Zombie(TypeZombie.Zombie4, 3, 3);
        Host.Run(1);
        // The first zombie in row 3 takes exactly 4 and the one behind it takes none; the boom is
        // deactivated once it has hit.
        Assert.Equal(4, first.Life());
        Assert.Equal(0, second.Life());
        var boom = s.managerBullet.parentPrefabs.Cast<Transform>().First(b => b.GetComponent<Boom>());
        Assert.False(boom.gameObject.activeSelf);
    }

    [Fact]
    public void TheKernelPultLobsItsShotAtTheNearestZombieAndItBurstsWhenNoneIsLeft()
    {
        StartPlaying(9);
        var helper = Plant(9, 2, 0);
        var far = Zombie(TypeZombie.Zombie4, 2, PlayScene.ColX(5));
        // The lobbed shot lands on the far zombie at column 5 for 1 damage each time.
        Assert.True(Host.RunUntil(() => far.Life() == 1, 2));
        Assert.True(Host.RunUntil(() => far.Life() == 2, 3));
        var near = Zombie(TypeZombie.Zombie4, 2, PlayScene.ColX(3));
        // Once a zombie stands at column 3, the next shot lands there instead.
        Assert.True(Host.RunUntil(() => near.Life() == 1, 3));
        BulletKenel shot = null;
        Assert.True(Host.RunUntil(() => (shot = helper.GetComponentsInChildren<BulletKenel>().FirstOrDefault()) != null, 3));
        // The life of both zombies is set to 55 minus the damage each has taken, while a shot is
        // still under the helper.
        foreach (var zombie in new[] { far, near }) zombie.GetComponent<IlifeZombie>().SetLife(55 - zombie.Life());
        Host.Run(0.1f);
        Assert.False(shot.gameObject.activeSelf);
        // With no zombie left, the shot in flight is deactivated and its pieceExplosion is shown.
        Assert.True(shot.pieceExplosion.activeSelf);
    }

    [Fact]
    public void TheSkyRocketSplitsIntoOneChildPerRowWithATarget()
    {
        StartPlaying(12);
        Plant(12, 2, 1);
        var up = Zombie(TypeZombie.Zombie4, 1, 3);
        var down = Zombie(TypeZombie.Zombie4, 3, 4);
        var far = Zombie(TypeZombie.Zombie4, 0, 3);
        // A rocket in row 2 deals 1 to the zombies in rows 1 and 3, while the one in row 0 takes
        // none.
        Assert.True(Host.RunUntil(() => up.Life() == 1 && down.Life() == 1, 4));
        Assert.Equal(0, far.Life());
    }

    [Fact]
    public void ARocketWhoseTargetDiesDuringItsSpinGoesBackToThePool()
    {
        StartPlaying(12);
        Plant(12, 2, 1);
        var zombie = Zombie(TypeZombie.Zombie4, 2, 3);
        // Reads ManagerBullet's private per-type pool through reflection to get at the rocket
        // instance.
        var pool = (System.Collections.Generic.IDictionary<TypeHelp, System.Collections.Generic.List<GameObject>>)typeof(ManagerBullet)
            .GetField("bullets", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(s.managerBullet);
        GameObject rocket = null;
        // A nonzero z rotation means the rocket is spinning, which is when its target is killed.
        Assert.True(Host.RunUntil(() => pool.ContainsKey(TypeHelp.ShootSky) && (rocket = pool[TypeHelp.ShootSky][0]).transform.eulerAngles.z != 0, 4));
        zombie.GetComponent<IlifeZombie>().SetLife(InforItemHelp.MLZ_DEAD_IMMEDIATELY);
        Host.Run(1);
        Assert.False(rocket.activeSelf);
    }

    [Fact]
    public void LightningStrikesTheNearestZombieOfItsRowForOne()
    {
        StartPlaying(7);
        var helper = Plant(7, 4, 2);
        var near = Zombie(TypeZombie.Zombie4, 4, 2.5f);
        var behind = Zombie(TypeZombie.Zombie4, 4, 4);
        // Lightning hits the nearer zombie at x 2.5 for 1 and fires once; the one at x 4 takes
        // none.
        Assert.True(Host.RunUntil(() => near.Life() == 1, 1));
        Assert.Equal(0, behind.Life());
        Assert.Equal(1, Shots(helper));
    }

    [Fact]
    public void APotatoMineBlowsUpTheZombiesInItsCellAndFreesIt()
    {
        StartPlaying(4);
        Plant(4, 1, 3);
        Zombie(TypeZombie.Zombie2_1, 2, PlayScene.ColX(3));
        Host.Run(1);
        // A zombie in row 2 does not set off the mine, so the cell at row 1, column 3 is still
        // taken.
        Assert.True(DragHelp.markSlot.ContainsKey(1 + 3 * SlotManager.NUMB_ROW));
        var zombie = Zombie(TypeZombie.Zombie2_1, 1, PlayScene.ColX(3) + 0.8f);
        Assert.True(Host.RunUntil(() => !zombie.IsLive(), 3));
        Assert.False(DragHelp.markSlot.ContainsKey(1 + 3 * SlotManager.NUMB_ROW));
        Host.Run(20);
        // After the blast frees the cell, a new helper can be planted there.
        Assert.NotNull(Plant(4, 1, 3));
    }

    [Fact]
    public void ARowBombSweepsItsRowFromItsColumnAndGivesItsDragBack()
    {
        // Level 5 is saved and the scene reloaded because that level has a drag limit.
        PlayerPrefs.SetInt("Level", 5);
        Reopen();
        StartPlaying(11);
        Ready(11);
        var behind = Zombie(TypeZombie.Zombie2_1, 3, PlayScene.ColX(1));
        var ahead = Zombie(TypeZombie.Zombie2_1, 3, PlayScene.ColX(6));
        var last = Zombie(TypeZombie.Zombie2_1, 3, PlayScene.ColX(8));
        var beside = Zombie(TypeZombie.Zombie2_1, 2, PlayScene.ColX(6));
        Host.Step();
        Plant(11, 3, 2);
        // Planting uses one of the 6 drags; once the bomb goes off, the drag is given back.
        Assert.Equal(5, s.canvas.GetNumCanDrag());
        Host.Run(1.5f);
        Assert.False(ahead.IsLive() || last.IsLive());
        // Only row 3 zombies from the bomb's column 2 onward die; the one at column 1 and the one
        // in row 2 live.
        Assert.True(behind.IsLive() && beside.IsLive());
        Assert.Equal(6, s.canvas.GetNumCanDrag());
        Assert.False(DragHelp.markSlot.ContainsKey(3 + 2 * SlotManager.NUMB_ROW));
    }

    [Fact]
    public void TheClockBombHitsTheThreeByThreeCellsAroundIt()
    {
        StartPlaying(13);
        Ready(13);
        var inside = Zombie(TypeZombie.Zombie2_1, 1, PlayScene.ColX(1));
        var corner = Zombie(TypeZombie.Zombie2_1, 0, PlayScene.ColX(0) + 0.1f);
        var outside = Zombie(TypeZombie.Zombie2_1, 2, PlayScene.ColX(1));
        Host.Step();
        Plant(13, 0, 0);
        Host.Run(2.5f);
        // The clock bomb goes off between 2.5 s and 3.3 s after planting.
        Assert.True(inside.IsLive());
        Host.Run(0.8f);
        Assert.False(inside.IsLive() || corner.IsLive());
        Assert.True(outside.IsLive());
        var fires = s.managerBullet.parentPrefabs.Cast<Transform>().Where(b => b.name.StartsWith("fireAround"));
        // Four fireAround objects are expected, and cell key 0 (row 0, column 0) is freed.
        Assert.Equal(4, fires.Count());
        Assert.False(DragHelp.markSlot.ContainsKey(0));
    }

    [Fact]
    public void AStoneWearsAsItIsEatenAndGoesAtEightySeconds()
    {
        StartPlaying(2);
        var stone = Plant(2, 0, 2).GetComponent<Stone>();
        Zombie(TypeZombie.Zombie1_1, 0, PlayScene.ColX(2) + 0.7f);
        Host.Run(21);
        // The stone sprite steps through spriteStones as time passes: index 0 at 21 s and index 3
        // at 71 s.
        Assert.Same(stone.spriteStones[0], stone.spriteStone.sprite);
        Host.Run(50);
        Assert.Same(stone.spriteStones[3], stone.spriteStone.sprite);
        Host.Run(9.5f);
        // Unity's == on a destroyed object returns true, which shows the stone is gone by 80.5 s.
        Assert.True(stone == null);
        Assert.False(DragHelp.markSlot.ContainsKey(0 + 2 * SlotManager.NUMB_ROW));
    }
}
