// The bosses of the level scenes: one boss to each of levels 10, 20, 25 and 29, the later the
// harder. Each is an inactive scene object (LevelData.prefab_boss) that LevelManager switches on after the
// boss warning, built with the parts, shots and animation events its scripts read.
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public static partial class Scenes
{
    static partial void LevelBoss(LevelScene s)
    {
        switch (s.Number)
        {
            case 10: s.Data.prefab_boss = Boss4(s); break;
            case 20: s.Data.prefab_boss = Boss4_3(s); break;
            case 25: s.Data.prefab_boss = Boss6(s); break;
            case 29: s.Data.prefab_boss = Boss7(s); break;
            default: return;
        }
        CameraController shake = Camera.main.gameObject.AddComponent<CameraController>();
        shake.shakeDuration = 0.5f;
        shake.shakePower = 0.2f;
    }

    /// <summary>BOOS_4 (level 10): sways and adds tail volleys, children, flames and curving missiles.</summary>
    static GameObject Boss4(LevelScene s)
    {
        GameObject mask;
        HealthBossManager h = BossBody("Boss4", 45000, new Vector3(0, 8, 0), out mask);
        GameObject go = h.gameObject;
        h.healthBar = Go("Boss4Health", go).AddComponent<Slider>();
        BOOS_4_Manager b = go.AddComponent<BOOS_4_Manager>();
        b.spriteMask = mask;
        b.prefab_explosion = Effect("BossExplosion");
        b.prefab_spark = Effect("BossSpark");
        b._spawnCoin = s.CoinSpawner.GetComponent<SpawnCoin>();
        b._levelData = s.Data;
        b.m_levelmanager = s.Manager;
        b.prefab_bullet_normal = s.EnemyShot;
        b.fire_point_normal1 = Point("FirePoint1", go, -0.45f, -0.8f);
        b.fire_point_normal2 = Point("FirePoint2", go, 0.45f, -0.8f);
        b.spawnChildPoint = Point("ChildPoint", go, 0, -0.6f);
        // the children (enemy prefab 1) start with its Inspector health; wave enemies get theirs from EnemyType
        Enemy child = s.Data.EnemyPrefabs[1].GetComponent<Enemy>();
        child.Health = child.startHealth = 100;

        GameObject tail = Point("Tail", go, 0, -0.9f).gameObject;
        b._tailManager = tail.AddComponent<TailManager>();
        b._tailManager._tailAnimator = tail.AddComponent<Animator>();
        b._tailManager.prefab_bullet = s.EnemyShotsV2[0];
        b._tailManager.firePoints = new[] { Point("TailFire0", tail, -0.3f, 0, -25), Point("TailFire1", tail, 0, 0), Point("TailFire2", tail, 0.3f, 0, 25) };

        b._bossFires = new[] { Flame(s, go, "FlameLeft", -1.1f), Flame(s, go, "FlameRight", 1.1f) };
        b._bossMissile = new[] { Launcher(s, go, "MissileLeft", -1.3f, true), Launcher(s, go, "MissileRight", 1.3f, false) };
        return go;
    }

    /// <summary>A flamethrower: bones that sway, the appear and flame particles (the flame reaches 5 below
    /// and hurts the ship through FireParticleController) and the "fire" clip whose end calls stopFire.</summary>
    static BossFire Flame(LevelScene s, GameObject boss, string name, float x)
    {
        GameObject go = Point(name, boss, x, -0.4f).gameObject;
        BossFire f = go.AddComponent<BossFire>();
        Set(f, "Bone1", Go(name + "Bone1", go).transform);
        Set(f, "Bone2", Go(name + "Bone2", go).transform);
        Set(f, "Bone1Min", -20);
        Set(f, "Bone1Max", 20);
        Set(f, "Bone2Min", -30);
        Set(f, "Bone2Max", 30);
        ParticleSystem fire = Particles(name + "Fire", go, 0, -1);
        fire.SetTrigger(new Bounds(new Vector3(0, -2.5f, 0), new Vector3(1, 5, 0)), 5, s.Player._myCollider);
        fire.gameObject.AddComponent<FireParticleController>().m_player = s.Player;
        Set(f, "_partFire", fire);
        Set(f, "part_appear", Particles(name + "Appear", go));
        Animator a = go.AddComponent<Animator>();
        a.AddEvent("fire", 2f, "stopFire");
        Set(f, "_fireAnimator", a);
        return f;
    }

    /// <summary>A missile launcher: the "MissileFire" clip launches the missile at 0.5 s (SpawnMissile).</summary>
    static BossMissileController Launcher(LevelScene s, GameObject boss, string name, float x, bool left)
    {
        GameObject go = Point(name, boss, x, 0).gameObject;
        BossMissileController m = go.AddComponent<BossMissileController>();
        Animator a = go.AddComponent<Animator>();
        a.AddEvent("MissileFire", 0.5f, "SpawnMissile");
        Set(m, "_animator", a);
        Set(m, "MissileSprite", Point(name + "Sprite", go, 0, -0.3f).gameObject);
        GameObject missile = Host.Prefab(Go(name + "Shot"));
        Trigger(missile, 0.3f);
        missile.AddComponent<Rigidbody2D>().isKinematic = true;
        missile.AddComponent<DOTweenPath>().wps = new List<Vector3> { new Vector3(-1, 0.5f, 0), new Vector3(-1.5f, -0.5f, 0) };
        MissileBoss shot = missile.AddComponent<MissileBoss>();
        shot.missileLeft = left;
        shot.explosionEffect = s.Explosion;
        Set(m, "MissilePrefabs", missile);
        return m;
    }

    /// <summary>BOSS_4_3 (level 20): fans and twin lasers, then homing missiles, dashes with bullet rings,
    /// random missiles.</summary>
    static GameObject Boss4_3(LevelScene s)
    {
        GameObject mask;
        HealthBossManager h = BossBody("Boss4_3", 50000, new Vector3(0, 8, 0), out mask);
        GameObject go = h.gameObject;
        h.healthBar = Go("Boss4_3Health", go).AddComponent<Slider>();
        BOSS_4_3_Manager b = go.AddComponent<BOSS_4_3_Manager>();
        b.spriteMask = mask;
        b.prefab_explosion = Effect("BossExplosion");
        b.prefab_spark = Effect("BossSpark");
        b._spawnCoin = s.CoinSpawner.GetComponent<SpawnCoin>();
        b.electricEffect = Go("Electric", go, false);
        b.prefab_bullet_normal = s.EnemyShot;
        b.fire_point_normal1 = Point("FirePoint1", go, 0.8f, -0.8f);
        b.fire_point_normal2 = Point("FirePoint2", go, -0.8f, -0.8f);
        b.laser_spark_1 = Particles("LaserSpark1", go, 0.4f, -0.9f);
        b.laser_spark_2 = Particles("LaserSpark2", go, -0.4f, -0.9f);
        b.weapon_laser_1 = Point("LaserGun1", go, 0.4f, -0.9f);
        b.weapon_laser_2 = Point("LaserGun2", go, -0.4f, -0.9f);
        b.bullet_laser = BossShot<Bullet_bossC1_1>(s, "BossLaserShot", Tags.bulletenemy2, "EffectExplosion");
        b.bullet_laser.GetComponent<Bullet_bossC1_1>().speed = -6;
        // the missiles fly along their -x: turned 90 degrees they leave downwards
        b.spawnMissile1 = Point("MissilePoint1", go, 1, -0.5f, 90);
        b.spawnMissile2 = Point("MissilePoint2", go, -1, -0.5f, 90);
        b.HomingMissile = BossShot<Homing_Missile_boss4_3>(s, "HomingMissile", Tags.rocket_enemy, "prefab_explosion");
        b.RandomMissileRight = BossShot<Random_Missile_boss4_3>(s, "RandomMissileRight", Tags.rocket_enemy, "prefab_explosion");
        b.RandomMissileLeft = BossShot<Random_Missile_boss4_3>(s, "RandomMissileLeft", Tags.rocket_enemy, "prefab_explosion");
        b.RandomMissileLeft.GetComponent<Random_Missile_boss4_3>().rotateSpeed = -300;
        b.prefab_bullet_around = BossShot<Bullet_bossC1_1>(s, "BulletAround", Tags.bulletenemy2, "EffectExplosion");
        b.firepoint_around = Point("AroundPoint", go, 0, 0);
        return go;
    }

    /// <summary>BOSS_6 (level 25): walks an orbit in, sweeps with wave and homing guns, then diffuse guns, an
    /// ultra laser, two orbits of bombs, and powered-up diffuse guns. At rest it is turned -90 degrees, so its
    /// local (x, y) is the world's (y, -x).</summary>
    static GameObject Boss6(LevelScene s)
    {
        GameObject mask;
        HealthBossManager h = BossBody("Boss6", 80000, new Vector3(0, 7, 0), out mask);
        GameObject go = h.gameObject;
        GameObject bar = BossBar(s, h, "Boss6Health");
        BOSS_6_Manager b = go.AddComponent<BOSS_6_Manager>();
        b.healthManager = h;
        b.healthBar = bar;
        b.spriteMask = mask;
        b.prefab_explosion = Effect("BossExplosion");
        b.prefab_spark = Effect("BossSpark");
        b._spawnCoin = s.CoinSpawner.GetComponent<SpawnCoin>();
        Animator tailAnimator = Parts(b, go, "_claw1", "_claw2", "_tail");
        Set(b, "listOrbit", new List<DOTweenPath>
        {
            Path(Go("Boss6Orbit0", go), 4, new Vector3(0, 1, 0), new Vector3(-2, 2, 0), new Vector3(-2, 3, 0)),
            Path(Go("Boss6Orbit1", go), 6, new Vector3(-2, 1, 0), new Vector3(0, 0, 0), new Vector3(2, 1, 0), new Vector3(0, 3, 0)),
            Path(Go("Boss6Orbit2", go), 6, new Vector3(2, 2, 0), new Vector3(-2, 2, 0), new Vector3(-2, 3, 0)),
        });

        b.WaveWeapons = new GameObject[2];
        b.HomingWeapons = new GameObject[2];
        b.Weapon2s = new GameObject[2];
        b.DiffuseWeapons = new GameObject[2];
        GameObject waveShot = BossShot<Bullet_bossC1_1>(s, "WaveShot", Tags.bulletenemy2, "EffectExplosion");
        GameObject homing = BossShot<homing_missile>(s, "Boss6Homing", "Untagged", "explosionEffect");
        GameObject rocket = BossShot<Random_Missile_boss4_3>(s, "Boss6Rocket", Tags.rocket_enemy, "prefab_explosion");
        GameObject diffuseShot = BossShot<Bullet_bossC1_1>(s, "DiffuseShot", Tags.bulletenemy2, "EffectExplosion");
        for (int i = 0; i < 2; i++)
        {
            float side = i == 0 ? -1 : 1;
            WaveWeaponController wave = Gun<WaveWeaponController>(go, "WaveWeapon" + i, 0.8f, 0.9f * side);
            wave.prefab_bullet = waveShot;
            wave.partEnergy = Particles("WaveEnergy" + i, wave.gameObject);
            b.WaveWeapons[i] = wave.gameObject;
            WaveWeaponController hm = Gun<WaveWeaponController>(go, "HomingWeapon" + i, 0.2f, 1.2f * side);
            hm.prefab_bullet = homing;
            hm.partEnergy = Particles("HomingEnergy" + i, hm.gameObject);
            b.HomingWeapons[i] = hm.gameObject;
            BigEnemy1Controller w2 = Gun<BigEnemy1Controller>(go, "Weapon2_" + i, 0.5f, 1.1f * side);
            w2.bullet = rocket;
            w2.PartShootEffect = Particles("Weapon2Effect" + i, w2.gameObject);
            b.Weapon2s[i] = w2.gameObject;
            DiffuseWeapon_boss6 diffuse = Gun<DiffuseWeapon_boss6>(go, "DiffuseWeapon" + i, 0.9f, 0.5f * side);
            diffuse.prefab_bullet = diffuseShot;
            diffuse.delayTime = 0.5f + i;
            b.DiffuseWeapons[i] = diffuse.gameObject;
        }
        b.bomWeapon = Go("BomWeapon", go).AddComponent<BomWeaponController>();
        b.bomWeapon.prefab_bom = BossShot<Bullet_Torque>(s, "Bom", Tags.bullet_torque_enemy, "prefab_explosion");
        b.partEnergyLaser = Go("EnergyLaser", go, false);
        b.LaserEffect = Go("LaserEffect", go, false);
        // the beam: a tall box on the boss (turned back upright), from the top of the view to its bottom
        b.Laser = Go("UltraLaser", go, false);
        b.Laser.tag = Tags.ultra_laser_boss;
        b.Laser.transform.localRotation = Quaternion.Euler(0, 0, 90);
        BoxCollider2D beam = b.Laser.AddComponent<BoxCollider2D>();
        beam.size = new Vector2(0.8f, 16);
        beam.isTrigger = true;

        // the tail's clips call the boss's tail methods: fire after a while in "idle2", back to idle after "fire"
        TailBoss6 tail = tailAnimator.gameObject.AddComponent<TailBoss6>();
        typeof(BOSS_6_Manager).GetField("_tail", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tail, tailAnimator);
        tail.DiffuseWeapons = b.DiffuseWeapons;
        tail.healthBar = bar;
        tailAnimator.AddEvent("idle2", 2f, "TailFire");
        tailAnimator.AddEvent("fire", 1f, "TailIdle");
        return go;
    }

    /// <summary>BOSS_7 (level 29): a walking boss with a tracking cannon (machine gun, laser), rocket pods,
    /// flamethrowers and a spinning spread gun; it flies new orbits at 60000 and 40000.</summary>
    static GameObject Boss7(LevelScene s)
    {
        GameObject mask;
        HealthBossManager h = BossBody("Boss7", 110000, new Vector3(0, 7, 0), out mask);
        GameObject go = h.gameObject;
        GameObject bar = BossBar(s, h, "Boss7Health");
        BOSS_7_Manager b = go.AddComponent<BOSS_7_Manager>();
        b.healthBar = bar;
        b.spriteMask = mask;
        b.prefab_explosion = Effect("BossExplosion");
        b.prefab_spark = Effect("BossSpark");
        b.m_spawnCoin = s.CoinSpawner.GetComponent<SpawnCoin>();
        Parts(b, go, "_claw1", "_claw2", "_tail", "_tail2");
        Set(b, "listOrbit", new List<DOTweenPath>
        {
            Path(Go("Boss7Orbit0", go), 4, new Vector3(0, 1, 0), new Vector3(2, 2, 0), new Vector3(2, 3, 0)),
            Path(Go("Boss7Orbit1", go), 6, new Vector3(2, 1, 0), new Vector3(0, 0, 0), new Vector3(-2, 1, 0), new Vector3(0, 3, 0)),
            Path(Go("Boss7Orbit2", go), 6, new Vector3(0, 3, 0)),
            Path(Go("Boss7Orbit3", go), 6, new Vector3(-2, 2, 0), new Vector3(2, 0, 0), new Vector3(2, 2, 0), new Vector3(-2, 3, 0)),
        });

        b.Cannons = Gun<BOSS_7_BigGunController>(go, "Cannon", 0.6f, 0, true);
        GameObject cannon = b.Cannons.gameObject;
        b.Cannons.partEnergyLaser = Particles("CannonCharge", cannon, 0, -0.8f);
        b.Cannons.partEnergyLaser_child = Particles("CannonChargeChild", b.Cannons.partEnergyLaser.gameObject);
        b.Cannons.partMachine = Particles("CannonMuzzle", cannon, 0, -0.8f);
        b.Cannons.bullet_1 = EnemyShot("CannonShot", 6);
        // the beam hides itself after its "shot" clip, as the hurt mask does after its flash
        b.Cannons.lineLaser = Go("CannonLaser", cannon, false);
        b.Cannons.lineLaser.tag = Tags.laser_boss;
        b.Cannons.lineLaser.transform.localPosition = new Vector3(0, -5.5f, 0);
        BoxCollider2D beam = b.Cannons.lineLaser.AddComponent<BoxCollider2D>();
        beam.size = new Vector2(0.3f, 10);
        beam.isTrigger = true;
        b.Cannons.lineLaser.AddComponent<Animator>().AddEvent("shot", 0.4f, "InActive");
        b.Cannons.lineLaser.AddComponent<DefaultState>().state = "shot";
        b.Cannons.lineLaser.AddComponent<SpriteMaskHurtController>();

        GameObject rocket = BossShot<Homing_Missile_boss4_3>(s, "Rocket7", Tags.rocket_enemy, "prefab_explosion");
        b.Launchers = new BOSS_7_RocketWeapon[2];
        b.Fires = new ParticleSystem[2];
        for (int i = 0; i < 2; i++)
        {
            float side = i == 0 ? -1 : 1;
            BOSS_7_RocketWeapon pod = Gun<BOSS_7_RocketWeapon>(go, "RocketPod" + i, 0.3f, 1.2f * side, true);
            pod.prefab_rocket = rocket;
            pod.m_animator = pod.gameObject.AddComponent<Animator>();
            // turned 180 on the boss at rest (-90), the muzzles face 90: the rockets leave downwards along their -x
            pod.part_effect = new[] { Particles("PodMuzzle" + i + "a", pod.gameObject, -0.2f, 0, 180), Particles("PodMuzzle" + i + "b", pod.gameObject, 0.2f, 0, 180) };
            b.Launchers[i] = pod;
            b.Fires[i] = Particles("Flame" + i, go, 1, 0.7f * side);
            b.Fires[i].gameObject.AddComponent<FireParticleController>().m_player = s.Player;
            // along the boss's x, which points down at rest
            b.Fires[i].SetTrigger(new Bounds(new Vector3(3, 0, 0), new Vector3(1, 6, 0)), 5, s.Player._myCollider);
            Gun<BOSS_7_WingRotate>(go, "Wing" + i, -0.3f, 1.5f * side, true);
        }
        b.SpreadWeapons = Gun<BOSS_7_SpreadWeapon>(go, "Spread", -0.2f, 0, true);
        b.SpreadWeapons.prefab_bullet = BossShot<Bullet_bossC1_1>(s, "SpreadShot", Tags.bulletenemy2, "EffectExplosion");
        b.SpreadWeapons.part_effect = Particles("SpreadEffect", b.SpreadWeapons.gameObject);
        return go;
    }

    /// <summary>What every boss has: the root (inactive, tag Boss, a trigger box) with HealthBossManager and
    /// two boss points for lightning and plasma, and the hurt mask that hides itself after its flash.</summary>
    static HealthBossManager BossBody(string name, int health, Vector3 start, out GameObject mask)
    {
        GameObject go = Go(name, null, false);
        go.tag = Tags.Boss;
        go.transform.position = start;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(3.2f, 1.6f);
        box.isTrigger = true;
        HealthBossManager h = go.AddComponent<HealthBossManager>();
        h.Health = health;
        h.listbosspoint = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            GameObject point = Point("BossPoint" + i, go, i == 0 ? -0.6f : 0.6f, 0).gameObject;
            point.tag = Tags.BossPoint;
            Trigger(point, 0.4f);
            point.AddComponent<BossPointManager>();
            h.listbosspoint.Add(point);
        }
        mask = Go("HurtMask", go, false);
        mask.AddComponent<Animator>().AddEvent("flash", 0.1f, "InActive");
        mask.AddComponent<DefaultState>().state = "flash";
        mask.AddComponent<SpriteMaskHurtController>();
        return h;
    }

    /// <summary>The big bosses' health bar: a UI object, off until the boss comes.</summary>
    static GameObject BossBar(LevelScene s, HealthBossManager h, string name)
    {
        GameObject bar = Go(name, s.Canvas, false);
        h.healthBar = bar.AddComponent<Slider>();
        return bar;
    }

    /// <summary>Legs (four, with "move" and "idle") and the named Animator fields of a walking boss.</summary>
    static Animator Parts(Component boss, GameObject go, params string[] fields)
    {
        List<Animator> legs = new List<Animator>();
        for (int i = 0; i < 4; i++)
        {
            legs.Add(Go("Leg" + i, go).AddComponent<Animator>());
        }
        Set(boss, "_LegBossAnimator", legs);
        Animator last = null;
        foreach (string field in fields)
        {
            last = Go(field.TrimStart('_'), go).AddComponent<Animator>();
            Set(boss, field, last);
        }
        return last;
    }

    /// <summary>A weapon child of a boss: inactive unless active is given (the boss switches them on).</summary>
    static T Gun<T>(GameObject boss, string name, float x, float y, bool active = false) where T : Component
    {
        Transform t = Point(name, boss, x, y);
        t.gameObject.SetActive(active);
        return t.gameObject.AddComponent<T>();
    }

    /// <summary>A boss's shot prefab: trigger, Rigidbody2D without gravity, its script with the explosion.</summary>
    static GameObject BossShot<T>(LevelScene s, string name, string tag, string explosionField) where T : Component
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = tag;
        Trigger(go, 0.2f);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        Set(go.AddComponent<T>(), explosionField, s.Explosion);
        return go;
    }

    static Transform Point(string name, GameObject parent, float x, float y, float angle = 0)
    {
        Transform t = Go(name, parent).transform;
        t.localPosition = new Vector3(x, y, 0);
        t.localRotation = Quaternion.Euler(0, 0, angle);
        return t;
    }

    static ParticleSystem Particles(string name, GameObject parent, float x = 0, float y = 0, float angle = 0)
    {
        return Point(name, parent, x, y, angle).gameObject.AddComponent<ParticleSystem>();
    }
}
