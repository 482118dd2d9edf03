using System;
using System.Linq;
using UnityEngine;
using static Build;

/// <summary>The play scene's prefabs: helpers, their bullets, the sun, the effects and the zombies.</summary>
public static class Prefabs
{
    public static void BuildPrefabs(this PlayScene s, Transform bullets)
    {
        var h = s.holder.transform;
        var fruit = LayerMask.NameToLayer("Fruit");

        // Helpers, in the choose panel's order.
        Sunflower Flower(GameObject g, int heads)
        {
            var f = g.Add<Sunflower>();
            f.headSunflower = Enumerable.Range(0, heads).Select(i => Make($"head{i}", g.transform, 0, 0.8f).Sprite()).ToArray();
            g.GetComponent<Animator>().SetClip("SpawnSun", 0.5f, "EndSpawnSun");
            return f;
        }
        T Shooter<T>(GameObject g, params string[] events) where T : GeneralHelp, new()
        {
            g.GetComponent<Animator>().SetClip("CanShoot", 0.5f, events);
            return g.Add<T>();
        }
        Transform Ray(GameObject g) => Make("rayZombie", g.transform, 0.4f, 0.4f).transform;
        var make = new Func<GameObject, GeneralHelp>[]
        {
            g => Flower(g, 1),
            g => Shooter<HelpShooter>(g, "Shoot"),
            g => { var st = g.Add<Stone>(); st.spriteStone = g.GetComponent<SpriteRenderer>(); st.spriteStones = new[] { new Sprite(), new Sprite(), new Sprite(), new Sprite() }; return st; },
            g => Shooter<FireShooter>(g, "ShootInTriggerAnim"),
            g => g.Add<Potato>(),
            g => Flower(g, 2),
            g => Shooter<HelpShooter>(g, "Shoot"),
            g => { var l = Shooter<Lightning>(g, "ShootLightning"); l.tranRayZombie = Ray(g); l.prelightning = s.pnShowPower.transform.Find("lightningArc").gameObject; return l; },
            g => Shooter<HelpShooter>(g, "Shoot"),
            g => { var k = Shooter<KernelPult>(g, "SpawnBullet", "ShootBullet"); k.tranRayZombie = Ray(g); return k; },
            g => Shooter<GunShooter>(g, "ShootInTrigger"),
            g => { var b = g.Add<ExplosionBoomRow>(); b.spriteBoom = Make("boom", g.transform, 0, 0.5f); b.spriteBoom.Sprite(); return b; },
            g => { var k = Shooter<HelpShootSky>(g, "ActiveRocket", "ShootBullet"); k.tranRayZombie = Ray(g); k.lauchRocket = Effect("launch", g.transform, active: false); return k; },
            g => { var b = g.Add<BoomArround>(); b.clock = Make("clock", g.transform, 0, 0.5f); b.clock.Sprite(); return b; },
        };
        int[] shots = { 0, 1, 0, 1, 0, 0, 2, 1, 3, 1, 1, 0, 1, 0 };
        for (int i = 0; i < 14; i++)
        {
            var g = s.helperPrefabs[i] = Make(PlayScene.PanelNames[i], h, tag: "Fruit");
            g.layer = fruit;
            g.Sprite();
            g.Box(0.8f, 0.97f, 0, 0.535f, enabled: false);
            g.Add<Animator>();
            g.Add<AudioSource>();
            Make("body", g.transform, 0, 0.5f).Sprite();
            Make("shadow", g.transform, tag: "StopFalling").Sprite();
            var help = make[i](g);
            help.typeHelp = (TypeHelp)i;
            help.tranStartShoot = Enumerable.Range(0, shots[i]).Select(n => Make($"shoot{n}", g.transform, 0.4f - 0.2f * n, 0.4f).transform).ToArray();
            help.tranPosBurn = Make("burn", g.transform, 0, 1).transform;
        }

        // Bullets for ManagerBullet, by helper type.
        var dyn = s.dynamic.transform;
        GameObject Bullet(string name, float size, float gravity)
        {
            var g = Make(name, h, tag: "Bullet");
            g.Sprite();
            g.Box(size, size);
            g.Add<Rigidbody2D>().gravityScale = gravity;
            return g;
        }
        var rubber = Bullet("bulletRubber", 0.2f, 0);
        rubber.Add<BulletRubber>().effect = Effect("hit", rubber.transform);
        var sun = s.star = Make("sun", h);
        sun.layer = LayerMask.NameToLayer("Star");
        sun.Sprite();
        sun.Box(0.8f, 0.8f);
        sun.Add<Rigidbody2D>();
        sun.Add<AudioSource>();
        sun.Add<Star>();
        var fire = Effect("fire", h, autoHide: false);
        fire.GetComponent<ParticleSystem>().playOnAwake = false;
        var kernel = Bullet("bulletKernel", 0.5f, 2f);
        var bk = kernel.Add<BulletKenel>();
        (bk.pieceExplosion, bk.effect) = (Effect("pieces", kernel.transform), Effect("splash", kernel.transform));
        var boom = Bullet("bulletGun", 0.3f, 0);
        var gunBoom = boom.Add<Boom>();
        (gunBoom.effect, gunBoom._Dynamic) = (Effect("explosion", boom.transform), dyn);
        gunBoom.effect.Add<AudioSource>();
        var potato = Effect("potatoExplosion", h);
        potato.Add<AudioSource>();
        var rocket = Make("rocket", h);
        rocket.Sprite();
        rocket.Add<Rigidbody2D>();
        var rp = rocket.Add<RocketParent>();
        var smoke = Effect("smoke", rocket.transform, autoHide: false, active: false);
        smoke.GetComponent<ParticleSystem>().loop = true;
        Set(rp, "smoke", smoke);
        Set(rp, "fragment", Effect("fragment", rocket.transform, active: false));
        Set(rp, "rocketChilds", Enumerable.Range(0, 3).Select(i =>
        {
            var child = Make($"rocketChild{i}", rocket.transform, 0, 0.5f * (1 - i), active: false);
            child.Sprite();
            child.Box(0.3f, 0.3f);
            child.Add<RocketChild>();
            return child;
        }).ToArray());
        (TypeHelp type, GameObject prefab)[] pool =
        {
            (TypeHelp.Sunflower, sun), (TypeHelp.TwinSunflower, sun), (TypeHelp.OneShooter, rubber), (TypeHelp.TwoShooter, rubber),
            (TypeHelp.ThreeShooter, rubber), (TypeHelp.FireShooter, fire), (TypeHelp.PotatoMine, potato), (TypeHelp.KernelPult, kernel),
            (TypeHelp.Gun, boom), (TypeHelp.Boom, Effect("rowExplosion", h)), (TypeHelp.ShootSky, rocket), (TypeHelp.BoomAround, Effect("fireAround", h)),
        };
        s.managerBullet.typeHelp = pool.Select(p => p.type).ToArray();
        s.managerBullet.preBullet = pool.Select(p => p.prefab).ToArray();
        s.managerBullet.parentPrefabs = bullets;

        // Effects for PoolEffectManager, by TypeEffect.
        var petard = Effect("petard", h);
        petard.GetComponent<ParticleSystem>().duration = 0.3f;
        Effect("petardTrail", petard.transform);
        petard.Add<BulletPetard>();
        var burn = Make("fireBurnHelper", h);
        burn.Sprite();
        var trail = Effect("rocketTrail", h, autoHide: false);
        trail.GetComponent<ParticleSystem>().loop = true;
        s.poolEffect.typeEffects = (TypeEffect[])Enum.GetValues(typeof(TypeEffect));
        s.poolEffect.preEffect = s.poolEffect.typeEffects.Select(t => t switch
        {
            TypeEffect.FireBurnHelper => burn,
            TypeEffect.BulletPetard => petard,
            TypeEffect.RocketTrail => trail,
            _ => Effect(t.ToString(), h),
        }).ToArray();
        s.poolEffect._Dynamic = dyn;

        s.BuildZombies();
    }
}
