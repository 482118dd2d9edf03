/*
 * Checks zombie damage dealt through IlifeZombie.SetLife once the constructor has started play. It
 * covers the hits at which each zombie type loses its arm and head and dies, the wear of hats and
 * masks, a worker's shield, and how a falling part drops and fades. Hits come one call at a time,
 * and Host.Step or Host.Run advance frames or seconds before checks on colliders, parts and the
 * body.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DamageTests : PlayTest
{
    public DamageTests() => StartPlaying();

    /// <summary>
    /// Columns are the hit on which the arm falls, the hit on which the head falls, and the killing
    /// hit; 0 means that part never falls.
    /// </summary>
    [Theory]
    [InlineData(TypeZombie.Zombie1_1, 7, 10, 14)]
    [InlineData(TypeZombie.Zombie1_2, 19, 21, 23)]
    [InlineData(TypeZombie.Zombie1_3, 25, 28, 30)]
    [InlineData(TypeZombie.Zombie2_1, 15, 20, 25)]
    [InlineData(TypeZombie.Zombie2_2, 20, 25, 30)]
    [InlineData(TypeZombie.Zombie3_1, 4, 6, 8)]
    [InlineData(TypeZombie.Zombie3_2, 10, 20, 22)]
    [InlineData(TypeZombie.ZombieWorker, 10, 13, 16)]
    [InlineData(TypeZombie.ZombieDoctor1, 7, 10, 12)]
    [InlineData(TypeZombie.ZombieDoctor2, 7, 10, 12)]
    [InlineData(TypeZombie.ZombieFly, 10, 13, 16)]
    [InlineData(TypeZombie.HammerChild, 2, 4, 6)]
    [InlineData(TypeZombie.Zombie4, 0, 0, 55)]
    [InlineData(TypeZombie.BossHammer, 0, 0, 16)]
    [InlineData(TypeZombie.Zombie3Head, 0, 0, 14)]
    [InlineData(TypeZombie.ZombiePetard, 0, 0, 1)]
    public void EachZombieLosesItsArmAndHeadThenDiesAtItsThresholds(TypeZombie type, int arm, int head, int death)
    {
        var zombie = Zombie(type, 1, 3);
        var life = zombie.GetComponent<IlifeZombie>();
        var armPart = zombie.transform.Find("root/arm");
        var headPart = zombie.transform.Find("root/head");
        // Hits 1 to death-1 must leave it alive: Zombie1_1, for example, is detached from its arm
        // on hit 7 and its head on hit 10, and still lives after hit 13.
        for (int hit = 1; hit < death; hit++)
        {
            life.SetLife(1);
            Assert.Equal(arm != 0 && hit >= arm, armPart.parent == null);
            Assert.Equal(head != 0 && hit >= head, headPart.parent == null);
            Assert.True(zombie.IsLive());
        }
        Host.Step();
        // After a frame the zombie keeps two boxes when its head box stays (no head to lose, or a
        // Zombie3_1 or Zombie3_2), and one otherwise.
        bool keepsHeadBox = head == 0 || type == TypeZombie.Zombie3_1 || type == TypeZombie.Zombie3_2;
        Assert.Equal(keepsHeadBox ? 2 : 1, zombie.GetComponents<BoxCollider2D>().Length);
        // The last hit kills: the zombie leaves the manager's list and plays its audio, and a
        // frame later every box and the body part are gone.
        life.SetLife(1);
        Assert.False(zombie.IsLive());
        Assert.DoesNotContain(zombie.gameObject, s.managerZombie.GetListZombie());
        Assert.True(zombie.GetComponent<AudioSource>().isPlaying);
        Host.Step();
        Assert.Empty(zombie.GetComponents<BoxCollider2D>());
        Assert.Null(zombie.transform.Find("root/body"));
        // The corpse is still there at 5.8 s and gone by 6.1 s.
        Host.Run(5.8f);
        Assert.True(zombie != null);
        Host.Run(0.3f);
        Assert.True(zombie == null);
    }

    [Theory]
    [InlineData(TypeZombie.Zombie1_2, new[] { 3, 6, 9, 12 })]
    [InlineData(TypeZombie.Zombie2_2, new[] { 5, 10, 15 })]
    [InlineData(TypeZombie.Zombie1_3, new[] { 5, 10, 13, 18 })]
    public void HatsAndMasksWearAtTheirThresholdsAndGo(TypeZombie type, int[] stages)
    {
        // Stages are running hit totals: SetLife(stage - 1 - hits) stops one short with no sprite
        // change, then one more hit swaps it. For Zombie2_2 that is 4 then 1, three times over,
        // ending with a null sprite.
        var zombie = Zombie(type, 0, 3);
        var hat = zombie.transform.Find("root/hat") ?? zombie.transform.Find("root/mask");
        var sprite = hat.GetComponent<SpriteRenderer>();
        int hits = 0;
        foreach (int stage in stages)
        {
            var before = sprite.sprite;
            zombie.GetComponent<IlifeZombie>().SetLife(stage - 1 - hits);
            Assert.Same(before, sprite.sprite);
            zombie.GetComponent<IlifeZombie>().SetLife(1);
            hits = stage;
            Assert.NotSame(before, sprite.sprite);
        }
        Assert.Null(sprite.sprite);
    }

    [Fact]
    public void AShieldTakesTheShotsOfItsRowChangesEveryTenAndGoesAtFifty()
    {
        PlayerPrefs.SetInt("Gun", 1);
        Reopen();
        StartPlaying(10, 0, 1);
        Plant(10, 3, 0);
        var worker = Zombie(TypeZombie.ZombieWorker, 3, 3);
        var shield = worker.GetComponentsInChildren<Shield>().Single();
        // After four seconds of fire, the shield's private lifeCurrent reads 8, worker.Life()
        // reads 0 and the shield still shows Build.Blank.
        Host.Run(4);
        int taken = (int)typeof(Shield).GetField("lifeCurrent", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(shield);
        Assert.Equal(8, taken);
        Assert.Equal(0, worker.Life());
        var sprite = shield.GetComponent<SpriteRenderer>();
        Assert.Same(Build.Blank, sprite.sprite);

        // Further hits add up: 8+2 = 10 shows sprites[0], 10+13 = 23 shows sprites[1], and 23+31 =
        // 54 passes fifty, so the shield is gone a frame later.
        shield.SetLife(2);
        Assert.Same(shield.sprites[0], sprite.sprite);
        shield.SetLife(13);
        Assert.Same(shield.sprites[1], sprite.sprite);
        shield.SetLife(31);
        Host.Step();
        Assert.True(shield == null);
    }

    [Fact]
    public void AFallingPartDropsThenFadesAway()
    {
        // Seven hits reach Zombie1_1's arm threshold from the theory above, so the arm drops with
        // its own Rigidbody2D.
        var zombie = Zombie(TypeZombie.Zombie1_1, 1, 3);
        zombie.GetComponent<IlifeZombie>().SetLife(7);
        var arm = zombie.GetComponent<Zombie1_1>().arm;
        Assert.NotNull(arm.GetComponent<Rigidbody2D>());
        Host.Run(0.5f);
        // Half a second in, the arm is still above FeetY(1). Within 3 s it lands and turns
        // kinematic, then it fades and is destroyed within 4 s.
        Assert.True(arm.transform.position.y > PlayScene.FeetY(1));
        Assert.True(Host.RunUntil(() => arm.GetComponent<Rigidbody2D>().isKinematic, 3));
        // The fade may already have begun by the time it lands, so either check passes.
        Assert.True(arm.GetComponent<SpriteRenderer>().color.a < 1 || Host.RunUntil(() => arm.GetComponent<SpriteRenderer>().color.a < 1, 1));
        Assert.True(Host.RunUntil(() => arm == null, 4));
    }
}
