// The player's weapons in the level scenes: the game's weapon scripts on the six slots of
// each ship (AllWeapons) with the shots they fire, the lightning prefab, the homing missiles that
// Player.UpdateWeapon switches on from level 7, and the pets of ships 1 and 2.
using System;
using System.Collections.Generic;
using UnityEngine;
using Utilities;

public static partial class Scenes
{
    /// <summary>The enemies' layer, the one IceWeapon's ray looks for (its bullets home on what it finds).</summary>
    const int EnemyLayer = 8;

    /// <summary>Ship 0 carries the first variants (DefaultWeapon, the laser, CyanWeapon), ships 1 and 2 the
    /// second (DefaultWeapon2, WeaponPlasma, CyanWeapon2); every ship has IceWeapon, GreenWeapon and the
    /// lightning. Shots come in three tiers (index 0 to 2), each 10 damage above the one before.</summary>
    static partial void LevelWeapons(LevelScene s)
    {
        GameObject sound = ShotSound("WeaponSound");
        List<GameObject> bullets = Tiers(i => Shot("Bullet1_" + i, 10 * i));
        List<GameObject> ice = Tiers(i => IceShot("IceBullet" + i, 10 * i));
        List<GameObject> green = Tiers(i => GreenShot("Bullet2_" + i, 10 * i));
        List<GameObject> sin = Tiers(i => SinShot("BulletSin" + i, 10 * i));
        List<GameObject> plasma = Tiers(i => PlasmaShot("PlasmaBall" + i, 10 * i));
        GameObject laser = LaserShot("BulletLaser");
        GameObject lightning = Lightning();
        for (int i = 0; i < 3; i++)
        {
            AllWeapons w = s.Player.AllWeapons[i];
            GameObject ship = s.Ships[i];
            if (i == 0)
            {
                w.Default = Slot<DefaultWeapon>(ship, "Default", x => { x._audioShoot = sound; x.bulletprefab = bullets; });
                w.Laser = Slot<PlayerWeapon_Laser>(ship, "Laser", x => x.bulletprefab = laser);
                w.Cyan = Slot<CyanWeapon>(ship, "Cyan", x => { x._audioShoot = sound; x.bulletprefab = sin; });
            }
            else
            {
                w.Default = Slot<DefaultWeapon2>(ship, "Default", x => { x._audioShoot = sound; x.bulletprefab = bullets; });
                w.Laser = Slot<WeaponPlasma>(ship, "Laser", x =>
                {
                    x._audioShoot = sound;
                    x.PlasmaBallPrefab = plasma;
                    x.PlasmaBallSuper = PlasmaShot("PlasmaBallSuper", 30);
                });
                w.Cyan = Slot<CyanWeapon2>(ship, "Cyan", x => { x._audioShoot = sound; x.bulletprefab = sin; });
            }
            w.Ice = Slot<IceWeapon>(ship, "Ice", x => { x.WhatToHit = 1 << EnemyLayer; x.Shoot2 = sound; x.bulletprefab = ice; });
            w.Green = Slot<GreenWeapon>(ship, "Green", x => { x._audioShoot = sound; x.bulletprefab = green; });
            w.Green.AddComponent<Animator>();
            w.Green.AddComponent<GreenRayControl>();
            w.Lightning = lightning;
        }
        s.Player.prefab_pet.Add(Pet("Pet1", -1f, bullets[0]));
        s.Player.prefab_pet.Add(Pet("Pet2", 1f, bullets[0]));
        HomingMissiles(s.Player.HomingMissileWeapon);
        // the laser's shots end at an object tagged Respawn (BulletLaser) above the view
        GameObject end = Go("LaserEnd");
        end.tag = "Respawn";
        end.transform.position = new Vector3(0, 6.5f, 0);
        end.AddComponent<BoxCollider2D>().size = new Vector2(12, 1);
        end.GetComponent<BoxCollider2D>().isTrigger = true;
        foreach (GameObject enemy in s.Data.EnemyPrefabs)
        {
            if (enemy != null)
            {
                enemy.layer = EnemyLayer;
            }
        }
    }

    static List<GameObject> Tiers(Func<int, GameObject> make)
    {
        return new List<GameObject> { make(0), make(1), make(2) };
    }

    /// <summary>A weapon slot: an inactive child of the ship carrying the weapon script T.</summary>
    static GameObject Slot<T>(GameObject ship, string name, Action<T> wire) where T : Component
    {
        GameObject go = Go(name + "Weapon", ship, false);
        wire(go.AddComponent<T>());
        return go;
    }

    /// <summary>The shot sound the weapons spawn per volley (AudioShootPool returns it when the clip ends).</summary>
    static GameObject ShotSound(string name)
    {
        GameObject go = Host.Prefab(Go(name));
        go.AddComponent<AudioSource>().clip = new AudioClip { length = 0.2f };
        go.AddComponent<AudioShootPool>();
        return go;
    }

    /// <summary>A player shot prefab: its tag, a trigger and a rigidbody without gravity.</summary>
    static GameObject PlayerShot(string name, string tag, float radius)
    {
        GameObject go = Host.Prefab(Go(name));
        go.tag = tag;
        Trigger(go, radius);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        return go;
    }

    static GameObject IceShot(string name, int levelBonus)
    {
        GameObject go = PlayerShot(name, Tags.bullet_ice_player, 0.2f);
        IceBullet b = go.AddComponent<IceBullet>();
        b.levelBonus = levelBonus;
        b.EffectExplore = Effect("IceHit");
        return go;
    }

    /// <summary>Bullet2: grows, pierces up to four targets and leaves at the boundaries (their tag).</summary>
    static GameObject GreenShot(string name, int levelBonus)
    {
        GameObject go = PlayerShot(name, Tags.bullet_sin_player, 0.2f);
        Bullet2 b = go.AddComponent<Bullet2>();
        b.Speed = 10;
        b.levelBonus = levelBonus;
        b.EffectExplore = Effect("GreenHit");
        return go;
    }

    static GameObject SinShot(string name, int levelBonus)
    {
        GameObject go = PlayerShot(name, Tags.bullet_sin_player, 0.2f);
        go.AddComponent<TrailRenderer>();
        BulletSin b = go.AddComponent<BulletSin>();
        b.levelBonus = levelBonus;
        b.EffectExplore = Effect("SinHit");
        return go;
    }

    static GameObject LaserShot(string name)
    {
        GameObject go = PlayerShot(name, Tags.laser_player, 0.2f);
        BulletLaser b = go.AddComponent<BulletLaser>();
        b.prefab_explosion = Effect("LaserHit");
        return go;
    }

    /// <summary>A plasma ball (untagged, ended only by its own life time) and the rays it chains to the
    /// enemies it touches.</summary>
    static GameObject PlasmaShot(string name, int levelBonus)
    {
        GameObject go = Host.Prefab(Go(name));
        Trigger(go, 0.4f);
        go.AddComponent<Rigidbody2D>().gravityScale = 0;
        PlasmaBall ball = go.AddComponent<PlasmaBall>();
        ball.maxScale = 1;
        ball.plasmaRayPrefabs = Host.Prefab(Go(name + "Ray"));
        PlasmaRay ray = ball.plasmaRayPrefabs.AddComponent<PlasmaRay>();
        ray.levelBonus = levelBonus;
        ray.endObject = Go("RayEnd", ray.gameObject).transform;
        return go;
    }

    /// <summary>The lightning slot: a prefab whose child 0 (inactive) holds ThunderWeaponController and the
    /// bolt, a trigger reaching up the screen from the ship; the bolt's end rests at defaultPos.</summary>
    static GameObject Lightning()
    {
        GameObject go = Host.Prefab(Go("Lightning"));
        GameObject thunder = Go("Thunder", go, false);
        thunder.AddComponent<ThunderWeaponController>();
        GameObject bolt = Go("Bolt", thunder);
        BoxCollider2D box = bolt.AddComponent<BoxCollider2D>();
        box.size = new Vector2(4, 9);
        box.offset = new Vector2(0, 4.5f);
        box.isTrigger = true;
        WeaponLightningBolt w = bolt.AddComponent<WeaponLightningBolt>();
        w.defaultPos = Go("BoltTop", thunder).transform;
        w.defaultPos.position = new Vector3(0, 6, 0);
        w.EndPos = Go("BoltEnd", w.defaultPos.gameObject).transform;
        Set(w, "MarginPlayer", new Vector3(0, 0.5f, 0));
        return go;
    }

    static GameObject Pet(string name, float side, GameObject bullet)
    {
        GameObject go = Host.Prefab(Go(name));
        Pet1Controller pet = go.AddComponent<Pet1Controller>();
        pet.bulletprefab = bullet;
        pet.MarginPlayer = new Vector3(side, -0.5f, 0);
        return go;
    }

    /// <summary>The homing missile launcher (the player's inactive child): two fire points facing up, and the
    /// missile, whose wide untagged child trigger finds the enemy to steer at (its messages reach the
    /// missile's rigidbody).</summary>
    static void HomingMissiles(GameObject launcher)
    {
        HomingMissileWeapon w = launcher.AddComponent<HomingMissileWeapon>();
        w.FirePoints = new Transform[2];
        for (int i = 0; i < 2; i++)
        {
            w.FirePoints[i] = Go("FirePoint" + i, launcher).transform;
            w.FirePoints[i].localPosition = new Vector3(i == 0 ? -0.5f : 0.5f, 0, 0);
            w.FirePoints[i].rotation = Quaternion.Euler(0, 0, 90);
        }
        GameObject missile = PlayerShot("Missile", Tags.rocket_player, 0.2f);
        missile.AddComponent<Missile>().EffectExplore = Effect("MissileHit");
        Trigger(Go("Seeker", missile), 2.5f);
        w.prefab_homingMissile = missile;
    }
}
