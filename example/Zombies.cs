/*
 * Builds the play scene's zombie prefabs, one per TypeZombie value, and hands the finished array
 * to the zombie manager. Zombie makes each prefab as an object tagged and layered Zombie under the
 * scene holder. The prefab gets boxes, sound, an animator and a root child that carries the moving
 * body parts. Zombie then adds the GeneralZombie subclass that the type calls for and fills its
 * shared fields. EatWay runs next on the same object, adding the eat component, its effects and
 * its animator clip events, and FlySky is added last.
 */
using System;
using UnityEngine;
using static Build;

/// <summary>The play scene's seventeen zombie prefabs, in TypeZombie order, each with its eat way and FlySky.</summary>
public static class Zombies
{
    /// <summary>
    /// Fills slots 0 to 16 with the prefab built for (TypeZombie)i, so a zombie's enum value is its
    /// index; zombiePrefabs must already have at least 17 slots. The manager then gets the same
    /// array reference, not a copy.
    /// </summary>
    public static void BuildZombies(this PlayScene s)
    {
        for (int i = 0; i < 17; i++) s.zombiePrefabs[i] = Zombie(s, (TypeZombie)i);
        s.managerZombie.preZombie = s.zombiePrefabs;
    }

    /// <summary>
    /// Makes a named child at height y through Make, gives it a sprite, and returns it so that
    /// callers such as the hat and mask code can keep it or read its SpriteRenderer.
    /// </summary>
    static GameObject Part(string name, Transform parent, float y, string tag = null)
    {
        var g = Make(name, parent, 0, y, tag);
        g.Sprite();
        return g;
    }

    static GameObject Zombie(PlayScene s, TypeZombie type)
    {
        int i = (int)type;
        // Start spots spread by index: x is 7 plus 0.8 for each step of i mod 3, and the row is
        // FeetY(i mod 5). For example, ZombieWorker, index 8, gets x = 7 + 2 × 0.8 = 8.6 and
        // FeetY(3).
        var g = Make(type.ToString(), s.holder.transform, 7 + i % 3 * 0.8f, PlayScene.FeetY(i % 5), "Zombie");
        g.layer = LayerMask.NameToLayer("Zombie");
        g.Box(0.4f, 0.1f, 0, 1.09f);
        g.Box(0.6f, 0.9f, 0, 0.45f);
        g.Add<AudioSource>();
        var anim = g.Add<Animator>();
        // Parts that move with the body hang under root, which is later handed to the zombie, to
        // FlySky and to some eat components; shadow and shield sit directly on g, so moving or
        // turning root leaves them where they are.
        var root = Make("root", g.transform);
        if (type == TypeZombie.ZombieWorker)
        {
            var shield = Part("shield", g.transform, 0, "Shield");
            shield.transform.localPosition = new Vector3(-0.4f, 0, 0);
            shield.Box(0.2f, 0.9f, 0, 0.45f);
            shield.Add<Shield>().sprites = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() };
        }
        // Made on g before the type switch, because the HammerChild case finds it by name among
        // g's direct children and hides it.
        Part("shadow", g.transform, 0);
        var body = Part("body", root.transform, 0.5f);
        var head = Part("head", root.transform, 1);
        var arm = Part("arm", root.transform, 0.6f);
        Part("leg", root.transform, 0, "StopFalling");
        var bone = Make("bone", root.transform, 0, 0.7f);
        GeneralZombie z;
        switch (type)
        {
            case TypeZombie.Zombie1_2:
            case TypeZombie.Zombie2_2:
                var hat = Part("hat", root.transform, 1.2f).GetComponent<SpriteRenderer>();
                var hats = new[] { new Sprite(), new Sprite(), new Sprite() };
                // Both hat types share this setup; the hat renderer and three sprites go into
                // their fields by name through Set.
                z = type == TypeZombie.Zombie1_2 ? g.Add<Zombie1_2>() : g.Add<Zombie2_2>();
                Set(z, "spriteHats", hats);
                Set(z, "spriteHat", hat);
                break;
            case TypeZombie.Zombie1_3:
                var mask = g.Add<Zombie1_3>();
                (mask.spriteMask, mask.spriteMasks) = (Part("mask", root.transform, 1).GetComponent<SpriteRenderer>(), new[] { new Sprite(), new Sprite(), new Sprite() });
                z = mask;
                break;
            case TypeZombie.Zombie4: z = g.Add<Zombie4>(); break;
            case TypeZombie.ZombieDare:
                var dare = g.Add<ZombieDare>();
                dare.effectExplosion = Effect("explosion", g.transform, active: false);
                z = dare;
                break;
            case TypeZombie.ZombiePetard:
                var petard = g.Add<ZombiePetard>();
                petard.tranShoot = Make("shoot", g.transform, -0.3f, 1).transform;
                // One event on a one-second clip sends Shoot to the object's scripts 1 s into each
                // eat play.
                anim.SetClip("eat", 1, "Shoot");
                z = petard;
                break;
            case TypeZombie.BossHammer:
                var boss = g.Add<ZombieHammer>();
                boss.effectPrepareDie = Effect("prepareDie", g.transform, autoHide: false, active: false);
                z = boss;
                break;
            case TypeZombie.Zombie3Head: z = g.Add<Zombie3Head>(); break;
            case TypeZombie.HammerChild:
                var child = g.Add<ChildHammer>();
                child.shadowZombie = g.transform.Find("shadow").gameObject;
                child.shadowZombie.SetActive(false);
                z = child;
                break;
            default:
                // The cast on the first arm types the whole expression as GeneralZombie; of the
                // types that reach this point, only ZombieFly falls to the discard arm.
                z = type switch
                {
                    TypeZombie.Zombie1_1 => (GeneralZombie)g.Add<Zombie1_1>(),
                    TypeZombie.Zombie2_1 => g.Add<Zombie2_1>(),
                    TypeZombie.Zombie3_1 => g.Add<Zombie3_1>(),
                    TypeZombie.Zombie3_2 => g.Add<Zombie3_2>(),
                    TypeZombie.ZombieWorker => g.Add<ZombieWorker>(),
                    TypeZombie.ZombieDoctor1 => g.Add<ZombieDoctor1>(),
                    TypeZombie.ZombieDoctor2 => g.Add<ZombieDoctor2>(),
                    _ => g.Add<ZombieFly>(),
                };
                break;
        }
        z.typeZombie = type;
        z.root = root;
        z.bone = bone;
        // Head and arm are set only on zombie classes that declare a public field of that name,
        // since GetField without binding flags finds public fields alone.
        foreach (var f in new[] { "head", "arm" })
            if (z.GetType().GetField(f) != null) Set(z, f, f == "head" ? head : arm);
        // Must run after the zombie component is added, because the ZombieDoctor1 branch fetches
        // it through GetComponent<GeneralZombie>.
        EatWay(s, g, type, root, anim);
        g.Add<FlySky>().root = root.transform;
        return g;
    }

    /// <summary>
    /// Adds the per-type eat component with its effects and clip events. ZombiePetard gets no eat
    /// component here, and the nine types that reach the default case get EatGradual.
    /// </summary>
    static void EatWay(PlayScene s, GameObject g, TypeZombie type, GameObject root, Animator anim)
    {
        switch (type)
        {
            case TypeZombie.ZombieDare: g.Add<EatByExplosion>(); break;
            case TypeZombie.ZombieDoctor1:
                var burrowed = g.Add<EatByBurrowed>();
                burrowed.root = root;
                burrowed.effectBump = Effect("bump", g.transform, autoHide: false);
                burrowed.effectAppear = Effect("appear", g.transform, active: false);
                burrowed.door = Part("door", g.transform, 0);
                burrowed.door.SetActive(false);
                burrowed.materialHidePlayer = new Material();
                var smog = Effect("smog", g.transform, autoHide: false, active: false);
                g.GetComponent<GeneralZombie>().effectSmog = smog.GetComponent<ParticleSystem>();
                // GetComponents reads only g itself, so this turns off g's own boxes and leaves
                // the boxes on child objects alone.
                foreach (var box in g.GetComponents<BoxCollider2D>()) box.enabled = false;
                break;
            case TypeZombie.ZombieDoctor2:
                var attack = g.Add<EatByAttack>();
                attack.tranPositionAttack = Make("attack", g.transform, -0.5f, 0.8f).transform;
                attack.effect = new GameObject[4];
                for (int i = 0; i < 4; i++)
                {
                    // The four strike effects are parented to the scene holder rather than to the
                    // zombie, so they sit outside g's hierarchy.
                    attack.effect[i] = Effect($"strike{i}", s.holder.transform, autoHide: false);
                    attack.effect[i].Add<DeletePoison>();
                }
                // Two events on a 4 s Go clip fire at 2 s (TriggerStop) and at 4 s (TriggerWalk).
                anim.SetClip("Go", 4, "TriggerStop", "TriggerWalk");
                break;
            case TypeZombie.ZombieFly:
                g.Add<EatByFlyOverhead>().effectFire = Effect("fire", g.transform, autoHide: false, active: false);
                break;
            case TypeZombie.Zombie4:
                g.Add<EatByTouch>().effectCollider = Effect("touch", g.transform, active: false);
                // The two events land at 0.5 s for TriggerCollider and at 1 s for
                // TriggerEndAttack.
                anim.SetClip("eat", 1, "TriggerCollider", "TriggerEndAttack");
                break;
            case TypeZombie.BossHammer:
            case TypeZombie.HammerChild:
                var beat = g.Add<EatByBeat>();
                beat.effectTrail = Effect("trail", g.transform, autoHide: false, active: false);
                beat.effectCollider = Effect("crush", g.transform, active: false);
                // Three events spread over 1.5 s: StartBeat at 0.5 s, TriggerBeSqueeze at 1.0 s
                // and TriggerEndSqueeze at 1.5 s.
                anim.SetClip("eat", 1.5f, "StartBeat", "TriggerBeSqueeze", "TriggerEndSqueeze");
                break;
            case TypeZombie.ZombiePetard: break;
            default:
                g.Add<EatGradual>();
                if (type == TypeZombie.Zombie3Head)
                {
                    // Zombie3Head also gets a Transfiguration that points at root and is marked as
                    // the parent.
                    var split = g.Add<Transfiguration>();
                    (split.tranRoot, split.isParent) = (root.transform, true);
                }
                break;
        }
    }
}
