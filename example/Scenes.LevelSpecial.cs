// The level scene's special enemies: enemy prefabs 12 to 26 and the beam between linked
// enemies, each with the fields its scripts read; level 9 also gets the decorative meteor shower.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utilities;

public static partial class Scenes
{
    /// <summary>12 meteor; 13-15 shield enemies; 16 black hole; 17 egg; 18-22 and 24-26 medium enemies
    /// (turret, laser bunker, mBug4, mBug6 with a gun or antennas); 23 an enemy firing special shots.</summary>
    static partial void LevelSpecialEnemies(LevelScene s)
    {
        List<GameObject> e = s.Data.EnemyPrefabs;
        e[12] = Meteor(s);
        for (int i = 13; i <= 15; i++)
        {
            Enemy shield = EnemyPrefab(s, "Shield" + i).GetComponent<Enemy>();
            shield.ShieldEnemy = true;
            shield.Shield0 = i == 14;
            shield.EnemyFlip = i == 15;
            e[i] = shield.gameObject;
        }
        e[16] = Host.Prefab(Go("BlackHole"));
        e[16].tag = Tags.blackhole;
        Trigger(e[16], 0.5f);
        e[16].AddComponent<BlackHoleControl>();
        e[17] = Egg(s);
        e[18] = Turret(s, "Turret18", EnemyType.mBugGeneral, false);
        e[19] = LaserBunker(s, "Bunker19", false);
        e[20] = Bug4(s, "Bug4_20");
        e[21] = Bug6(s, "Bug6_21", false);
        e[22] = Turret(s, "Turret22", EnemyType.Bunker, true);
        e[23] = SpecialShooter(s);
        e[24] = LaserBunker(s, "Bunker24", true);
        e[25] = Bug6(s, "Bug6_25", true);
        e[26] = Bug4(s, "Bug4_26");
        s.Data.LineConnectPrefabs = Beam();
        if (s.Number == 9)
        {
            GameObject meteorite = Go("Meteorite");
            meteorite.AddComponent<SpriteRenderer>();
            meteorite.AddComponent<TrailRenderer>().time = 0.3f;
            meteorite.AddComponent<Meteorite>();
            Go("MeteoriteManager").AddComponent<MeteoriteManager>().meteorPrefabs = Host.Prefab(meteorite);
        }
    }

    /// <summary>A falling meteor: an Enemy flagged Meteor (flies its orbit once with random size and
    /// lane, then goes), with its trail particles.</summary>
    static GameObject Meteor(LevelScene s)
    {
        GameObject go = EnemyPrefab(s, "Meteor");
        Enemy meteor = go.GetComponent<Enemy>();
        meteor.Meteor = true;
        Set(meteor, "particleMeteor", new List<ParticleSystem> { Go("MeteorTrail", go).AddComponent<ParticleSystem>() });
        return Host.Prefab(go);
    }

    /// <summary>The egg: crack sprites on its spinning sprite child, the hatch effect.</summary>
    static GameObject Egg(LevelScene s)
    {
        GameObject go = EnemyPrefab(s, "Egg");
        Enemy egg = go.GetComponent<Enemy>();
        egg.Egg = true;
        Set(egg, "EggBreakSprite", new[] { Blank("egg0"), Blank("egg1"), Blank("egg2") });
        Set(egg, "eggbreakEffect", Effect("EggBreak"));
        GameObject sprite = Go("EggSprite", go);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<EggRotate>();
        return Host.Prefab(go);
    }

    /// <summary>An enemy that fires only special shots: three at a time that burst into mini-shots.</summary>
    static GameObject SpecialShooter(LevelScene s)
    {
        GameObject go = EnemyPrefab(s, "Shooter23");
        go.GetComponent<Enemy>().SpecicalEnemy = true;
        EnemySpawnBullet gun = go.AddComponent<EnemySpawnBullet>();
        gun.SingleBullet = SpecialShot("SpecialShot", SpecialShot("MiniShot", null));
        gun.SingleBulletv2 = SpecialShot("SpecialShotV2", SpecialShot("MiniShotV2", null));
        Set(gun, "ProbabilitySpawn", 50);
        Set(gun, "timedelaySpawn", 1f);
        Set(gun, "Spawn3Ray", true);
        return Host.Prefab(go);
    }

    static GameObject SpecialShot(string name, GameObject mini)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = Tags.bulletenemy;
        Trigger(go, 0.15f);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        go.AddComponent<BulletEnemySpecial>().miniBullet = mini;
        return go;
    }

    /// <summary>A medium enemy: tag Enemy, trigger, health bar, coins and explosion.</summary>
    static MediumEnemyManager Medium(LevelScene s, string name, EnemyType type, bool moveRandom)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = Tags.Enemy;
        Trigger(go, 0.9f);
        MediumEnemyManager m = go.AddComponent<MediumEnemyManager>();
        m.enemyType = type;
        m.bunkerMoveRandom = moveRandom;
        m.healthBar = Go(name + "Health", go).AddComponent<Slider>();
        m.prefab_spawncoin = s.CoinSpawner.GetComponent<SpawnCoin>();
        m.Explosion = s.Explosion;
        return m;
    }

    /// <summary>The child that RandomRotateBunker turns, carrying the bunker's weapon.</summary>
    static GameObject Bunker(MediumEnemyManager m)
    {
        GameObject bunker = Go("Bunker", m.gameObject);
        Set(m, "bunkertranform", bunker.transform);
        return bunker;
    }

    /// <summary>A turret bunker (Bunker2FController): twin shots from two pairs of muzzles; the second
    /// shot spins.</summary>
    static GameObject Turret(LevelScene s, string name, EnemyType type, bool moveRandom)
    {
        MediumEnemyManager m = Medium(s, name, type, moveRandom);
        GameObject bunker = Bunker(m);
        Bunker2FController gun = bunker.AddComponent<Bunker2FController>();
        gun.bullet1 = EnemyShot("BunkerShot1", 4);
        gun.bullet2 = EnemyShot("BunkerShot2", 3);
        Host.Prefab(Go("Spin", gun.bullet2)).AddComponent<bullet_bunker_f2_rotate>();
        gun.fire_point1s = new[] { Muzzle(bunker, -0.3f), Muzzle(bunker, 0.3f) };
        gun.fire_point2s = new[] { Muzzle(bunker, -0.6f), Muzzle(bunker, 0.6f) };
        return Host.Prefab(m.gameObject);
    }

    static Transform Muzzle(GameObject parent, float x)
    {
        GameObject go = Go("Muzzle", parent);
        go.transform.localPosition = new Vector3(x, -0.6f, 0);
        go.AddComponent<ParticleSystem>();
        return go.transform;
    }

    /// <summary>A laser bunker (BunkerLaserController): two aim lines, then two lasers that hurt
    /// through LaserChildBunker.</summary>
    static GameObject LaserBunker(LevelScene s, string name, bool moveRandom)
    {
        MediumEnemyManager m = Medium(s, name, EnemyType.Bunker, moveRandom);
        GameObject bunker = Bunker(m);
        BunkerLaserController gun = bunker.AddComponent<BunkerLaserController>();
        gun.FirePointBunker = Go("FirePoint", bunker).transform;
        gun.signalParts = Go("Signal", bunker).AddComponent<ParticleSystem>();
        Go("SignalChild", gun.signalParts.gameObject).AddComponent<ParticleSystem>();
        gun.LaserLines = new GameObject[2];
        gun.orientLines = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            gun.orientLines[i] = Go("AimLine" + i, gun.FirePointBunker.gameObject);
            gun.LaserLines[i] = Go("Laser" + i, gun.FirePointBunker.gameObject);
            gun.LaserLines[i].transform.localPosition = new Vector3(i * 0.6f - 0.3f, 0, 0);
            BoxCollider2D beam = gun.LaserLines[i].AddComponent<BoxCollider2D>();
            beam.isTrigger = true;
            beam.size = new Vector2(0.3f, 9);
            beam.offset = new Vector2(0, -4.5f);
            gun.LaserLines[i].AddComponent<LaserChildBunker>();
        }
        return Host.Prefab(m.gameObject);
    }

    /// <summary>mBug4 (MediumBug4): wanders, faces down, aims and fires a laser beam (tag laser_boss)
    /// that points down when the bug does (the beam is turned +90 against the bug's -90).</summary>
    static GameObject Bug4(LevelScene s, string name)
    {
        MediumEnemyManager m = Medium(s, name, EnemyType.mBug4, false);
        MediumBug4 bug = m.mBug4Class = m.gameObject.AddComponent<MediumBug4>();
        bug.m_animator = m.gameObject.AddComponent<Animator>();
        bug.m_Part = Go("Charge", m.gameObject);
        bug.OrientLines = Go("AimLines", m.gameObject);
        bug.LasersBeam = Go("LaserBeam", m.gameObject);
        bug.LasersBeam.tag = Tags.laser_boss;
        bug.LasersBeam.transform.localRotation = Quaternion.Euler(0, 0, 90);
        BoxCollider2D beam = bug.LasersBeam.AddComponent<BoxCollider2D>();
        beam.isTrigger = true;
        beam.size = new Vector2(0.4f, 9);
        beam.offset = new Vector2(0, -4.5f);
        return Host.Prefab(m.gameObject);
    }

    /// <summary>mBug6: wanders after its orbit; armed with BigEnemy1Controller (volleys of homing
    /// missiles) or BigEnemy2Controller (two antennas aiming shots at the ship).</summary>
    static GameObject Bug6(LevelScene s, string name, bool antennas)
    {
        MediumEnemyManager m = Medium(s, name, EnemyType.mBug6, false);
        if (!antennas)
        {
            BigEnemy1Controller gun = m.gameObject.AddComponent<BigEnemy1Controller>();
            gun.PartShootEffect = Go("Muzzle", m.gameObject).AddComponent<ParticleSystem>();
            gun.bullet = Host.Prefab(Go("HomingMissile"));
            Trigger(gun.bullet, 0.15f);
            gun.bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
            gun.bullet.AddComponent<homing_missile>().explosionEffect = s.Explosion;
            return Host.Prefab(m.gameObject);
        }
        BigEnemy2Controller big = m.gameObject.AddComponent<BigEnemy2Controller>();
        GameObject shot = EnemyShot("AntennaShot", 4);
        big._Antenna = new RandomBoneRotate[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject bone = Go("Antenna" + i, m.gameObject);
            bone.transform.localPosition = new Vector3(i * 1.2f - 0.6f, 0, 0);
            GameObject end = Go("AntennaEnd" + i, bone);
            Go("AntennaTip" + i, end).AddComponent<ParticleSystem>();
            RandomBoneRotate antenna = big._Antenna[i] = bone.AddComponent<RandomBoneRotate>();
            Set(antenna, "endBone", end.transform);
            antenna.listBone.Add(new RandomBoneRotate.Bone { bone_Tranform = bone.transform, minAngle = -20, maxAngle = 20, timeRotate = 0.5f });
            antenna.timeDelayIdle = 1;
            antenna.prefab_bullet = shot;
        }
        return Host.Prefab(m.gameObject);
    }

    /// <summary>The beam between linked enemies: tag lineEnemy, its trigger on the stretched mask child
    /// (the root's kinematic body hands the child's touches to LineConnectEnemy).</summary>
    static GameObject Beam()
    {
        GameObject go = Go("Beam");
        go.tag = Tags.lineEnemy;
        go.AddComponent<Rigidbody2D>().isKinematic = true;
        LineConnectEnemy line = go.AddComponent<LineConnectEnemy>();
        GameObject mask = Go("BeamMask", go);
        mask.AddComponent<BoxCollider2D>().isTrigger = true;
        Set(line, "maskLine", mask.transform);
        Set(line, "maskgameobject", mask);
        Set(line, "spritegameobject", Go("BeamSprite", go));
        return Host.Prefab(go);
    }
}
