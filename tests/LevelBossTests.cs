// Boss fights: the boss after the last wave, each boss's phases and the shots that hurt the
// ship, the player's hits on the boss's bar, the boss's death and the win.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Utilities;
using Xunit;

public class LevelBossTests : World
{
    /// <summary>Opens level n from the Map, starts it and sweeps under the waves until the boss warning shows.</summary>
    static GameObject ToWarning(int n)
    {
        Play(n);
        for (int i = 0; i < 200 && !Data.warningBoss.activeSelf; i++)
        {
            Do("drag " + (i % 5 - 2) + " -3.75", "wait 1");
        }
        return Data.prefab_boss;
    }

    /// <summary>... then lets the 3 s warning pass, so the boss comes in.</summary>
    static HealthBossManager ToBoss(int n)
    {
        GameObject boss = ToWarning(n);
        Fight(0, 3.5f);
        return boss.GetComponent<HealthBossManager>();
    }

    /// <summary>Holds the finger so the ship stays at (x, -3) at full speed for the given seconds or until
    /// done, keeping the ship alive with health items.</summary>
    static void Fight(float x, float seconds, Func<bool> done = null)
    {
        Host.Pointer(Camera.main.WorldToScreenPoint(new Vector3(x, -3.75f, 0)), true);
        for (float t = 0; t < seconds && (done == null || !done()); t += 1 / 60f)
        {
            if (Ship.healthBar.value < 60)
            {
                Heal();
            }
            Host.Frame();
        }
    }

    /// <summary>Fights at x until a shot of that name hits the ship: it goes out on the ship as the ship's
    /// health drops. Whether one did within the seconds.</summary>
    static bool HitBy(string name, float x, float seconds)
    {
        bool hit = false;
        List<GameObject> shots = null;
        float health = 0;
        Fight(x, seconds, () =>
        {
            hit = shots != null && Ship.healthBar.value < health && shots.Any(s => !s.activeSelf && (s.transform.position - Ship.transform.position).magnitude < 1);
            shots = Active(name);
            health = Ship.healthBar.value;
            return hit;
        });
        return hit;
    }

    static int Coins => Tagged(Tags.coin).Count;

    /// <summary>Drops five health items (+20 each) on the ship; it takes them at the next physics step.</summary>
    static void Heal()
    {
        for (int i = 0; i < 5; i++)
        {
            SimplePool.Spawn(Data.ItemPrefabs[8], Ship.transform.position, Quaternion.identity);
        }
    }

    [Fact]
    public void BossComesAfterTheLastWaveAndAttacks()
    {
        GameObject boss = ToWarning(10);
        Assert.False(boss.activeSelf);
        Fight(0, 2.5f);
        Assert.True(Data.warningBoss.activeSelf);
        Assert.False(boss.activeSelf);
        Fight(0, 1);
        Assert.False(Data.warningBoss.activeSelf);
        Assert.True(boss.activeSelf);
        float y = boss.transform.position.y;
        Assert.InRange(y, 2.5f, 8);
        Fight(2.4f, 3);
        Assert.InRange(boss.transform.position.y, 2.5f, y - 1);
        Assert.Contains(Active("BulletEnemy"), b => b.transform.position.y < 2);
    }

    [Fact]
    public void Boss4AddsTailShotsChildrenFlamesAndMissilesThenDiesToTheWin()
    {
        HealthBossManager boss = ToBoss(10);
        GameObject mask = boss.transform.Find("HurtMask").gameObject;
        int coins = Coins;
        boss.DecreaseHealthBoss(boss.Health - 41000);
        Assert.True(mask.activeSelf);
        Assert.Equal(coins + 30, Coins);
        Fight(2.4f, 0.2f, () => !mask.activeSelf);
        Assert.False(mask.activeSelf);

        // below 32000, 26000 and 22000 in one hit: a pass of its attacks brings all of them
        boss.DecreaseHealthBoss(boss.Health - 21000);
        Assert.Equal(coins + 120, Coins);
        ParticleSystem flame = boss.transform.Find("FlameLeft/FlameLeftFire").GetComponent<ParticleSystem>();
        Fight(2.4f, 8, () => Active("BulletEnemyV2_0").Any());
        Assert.Equal(3, Active("BulletEnemyV2_0").Count);
        Fight(2.4f, 12, () => flame.isPlaying);
        // the children (enemy prefab 1, pooled from the waves) come with their health, not the last life's
        List<Enemy> children = Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Enemy>()).Where(e => e != null && e.isChildBoss).ToList();
        Assert.NotEmpty(children);
        Assert.All(children, e => Assert.InRange(e.Health, 1, e.startHealth));
        // under the flame, each particle that enters the ship costs 3 less the armor
        float burn = 3 * (1 - ShipManager.CollectionShip[0].Armor);
        int burns = 0;
        for (int i = 0; i < 126; i++)
        {
            float health = Ship.healthBar.value;
            Fight(flame.transform.position.x, 1 / 60f);
            burns += Math.Abs(health - Ship.healthBar.value - burn) < 0.01f ? 1 : 0;
        }
        Assert.InRange(burns, 5, 11);
        Assert.False(flame.isPlaying);
        Fight(2.4f, 5, () => Active("MissileLeftShot").Any());
        Assert.Single(Active("MissileLeftShot"));
        Assert.True(HitBy("MissileLeftShot", 2.4f, 4));

        // dead: coins, a spark, a second of slow time and a shake, the explosion, then the win
        Transform cam = Camera.main.transform;
        coins = Coins;
        int banked = PlayerPrefs.GetInt(Tags.prefs_total_coin);
        boss.DecreaseHealthBoss(boss.Health + 1);
        Assert.Equal(coins + 60, Coins);
        Assert.Equal(0.2f, Time.timeScale);
        Assert.Single(Active("BossSpark"));
        Fight(-2.4f, 0.5f);
        Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
        Fight(-2.4f, 0.6f);
        Assert.Equal(1, Time.timeScale);
        Fight(-2.4f, 1, () => Active("BossExplosion").Any());
        Assert.Single(Active("BossExplosion"));
        Fight(-2.4f, 3, () => !boss.gameObject.activeSelf);
        Assert.False(boss.gameObject.activeSelf);
        Near(new Vector3(0, 0, -10), cam.position);
        Assert.False(Ship.DialogWin.activeSelf);
        Fight(-2.4f, 8, () => Ship.DialogWin.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("unlock11"));
        Fight(-2.4f, 6);
        Assert.Equal(banked + int.Parse(Ship.txtTotalCoinWin.text), PlayerPrefs.GetInt(Tags.prefs_total_coin));
    }

    [Fact]
    public void Boss4_3SwapsLasersForMissilesThenDashesWithRings()
    {
        HealthBossManager boss = ToBoss(20);
        Fight(2.4f, 8, () => Active("BossLaserShot").Any());
        Assert.Equal(Tags.bulletenemy2, Active("BossLaserShot")[0].tag);

        boss.DecreaseHealthBoss(boss.Health - 41000);
        Assert.True(HitBy("HomingMissile", 2.4f, 8));

        boss.DecreaseHealthBoss(boss.Health - 29000);
        Assert.True(boss.transform.Find("Electric").gameObject.activeSelf);
        Fight(-2.4f, 8, () => Active("BulletAround").Count >= 12);
        Assert.Equal(12, Active("BulletAround").Count);
        Assert.Equal(-1, boss.transform.position.x, 0.05f);

        boss.DecreaseHealthBoss(boss.Health - 19000);
        Fight(-2.4f, 12, () => Active("RandomMissileLeft").Any());
        Assert.NotEmpty(Active("RandomMissileRight"));
    }

    [Fact]
    public void Boss6ChangesGunsFiresItsUltraLaserAndDropsBombs()
    {
        HealthBossManager boss = ToBoss(25);
        Transform b = boss.transform;
        Assert.True(Shown("Boss6Health"));
        Fight(2.4f, 4);
        Assert.True(b.Find("WaveWeapon0").gameObject.activeSelf && b.Find("HomingWeapon1").gameObject.activeSelf);
        Assert.True(HitBy("WaveShot", 0, 10));

        boss.DecreaseHealthBoss(boss.Health - 74000);
        Assert.False(b.Find("WaveWeapon0").gameObject.activeSelf);
        Assert.True(b.Find("Weapon2_0").gameObject.activeSelf && b.Find("DiffuseWeapon1").gameObject.activeSelf);
        Assert.True(HitBy("DiffuseShot", 0, 10));

        boss.DecreaseHealthBoss(boss.Health - 59000);
        Assert.True(b.Find("EnergyLaser").gameObject.activeSelf);
        Fight(2.4f, 4.5f);
        boss.DecreaseHealthBoss(boss.Health - 49000);
        GameObject laser = b.Find("UltraLaser").gameObject;
        Fight(0, 6, () => laser.activeSelf);
        Near(new Vector3(0, 3, 0), b.position);
        Assert.False(b.Find("DiffuseWeapon1").gameObject.activeSelf);
        Heal();
        Host.Run(0.05f);
        float health = Ship.healthBar.value;
        Host.Run(0.25f);
        Assert.InRange(health - Ship.healthBar.value, 18, 100);

        Fight(2.4f, 7, () => !laser.activeSelf);
        Assert.True(b.Find("HomingWeapon0").gameObject.activeSelf);
        Assert.Equal(6, Active("Bom").Count);
        Assert.Equal(Tags.bullet_torque_enemy, Active("Bom")[0].tag);
        // the bombs drift 2 s, then fall at 2 and go when they leave the screen; reused, they start falling at 1 again
        Fight(2.4f, 3.1f);
        Assert.All(Active("Bom"), m => Assert.Equal(-2, m.GetComponent<Rigidbody2D>().velocity.y));
        bool rising = false;
        Fight(2.4f, 14, () =>
        {
            rising |= Active("Bom").Any(m => m.GetComponent<Rigidbody2D>().velocity.y > 0);
            return b.Find("DiffuseWeapon0").gameObject.activeSelf;
        });
        Assert.True(b.Find("DiffuseWeapon0").GetComponent<DiffuseWeapon_boss6>().bIncreasePower);
        Assert.False(rising);
        Assert.DoesNotContain(Active("Bom"), m => m.transform.position.y < -5.5f);
    }

    [Fact]
    public void Boss6HoldsItsLaserSpotWhenHitsPassThreeStagesAtOnce()
    {
        HealthBossManager boss = ToBoss(25);
        boss.DecreaseHealthBoss(boss.Health - 74000);
        boss.DecreaseHealthBoss(boss.Health - 49000);
        GameObject laser = boss.transform.Find("UltraLaser").gameObject;
        Fight(2.4f, 6, () => laser.activeSelf);
        Fight(2.4f, 2);
        Assert.True(laser.activeSelf);
        Near(new Vector3(0, 3, 0), boss.transform.position);
    }

    [Fact]
    public void Boss7TurnsItsCannonAndFliesNewOrbitsAsItWeakens()
    {
        HealthBossManager boss = ToBoss(29);
        Transform b = boss.transform;
        Assert.True(Shown("Boss7Health"));
        Assert.True(HitBy("CannonShot", 0, 10));
        Assert.True(HitBy("Rocket7", 0, 10));

        boss.DecreaseHealthBoss(boss.Health - 99000);
        GameObject laser = b.Find("Cannon/CannonLaser").gameObject;
        Fight(0, 10, () => laser.activeSelf);
        Assert.True(laser.activeSelf);
        Assert.Equal(Tags.laser_boss, laser.tag);
        Fight(0, 0.5f, () => !laser.activeSelf);
        Assert.False(laser.activeSelf);

        boss.DecreaseHealthBoss(boss.Health - 79000);
        ParticleSystem flame = b.Find("Flame0").GetComponent<ParticleSystem>();
        Fight(2.4f, 3, () => flame.isPlaying);
        Assert.True(flame.isPlaying);
        Assert.True(HitBy("SpreadShot", 0, 10));

        boss.DecreaseHealthBoss(boss.Health - 59000);
        Fight(2.4f, 3);
        Assert.True(b.position.y < 2.5f);
        boss.DecreaseHealthBoss(boss.Health - 39000);
        Fight(2.4f, 3);
        Assert.True(b.position.x > 1);
    }

    [Fact]
    public void ShotsPlasmaAndLightningLowerTheBossBar()
    {
        PlayerPrefs.SetInt(Tags.prefs_selected_ship, 1);
        PlayerPrefs.SetInt(Tags.prefs_unlock_ship + 1, 1);
        HealthBossManager boss = ToBoss(10);
        int health = boss.Health;
        Fight(0, 1);
        Assert.InRange(boss.Health, 0, health - 1);
        Assert.Equal(boss.Health, boss.healthBar.value);

        // the plasma (ship 1's third weapon) and the lightning reach the boss through its boss points
        foreach (int item in new[] { 2, 5 })
        {
            SimplePool.Spawn(Data.ItemPrefabs[item], Ship.transform.position, Quaternion.identity);
            Fight(0, 1);
            Assert.Empty(Tagged(Tags.bullet_player));
            health = boss.Health;
            Fight(0, 1);
            Assert.InRange(boss.Health, 0, health - 1);
            Assert.Equal(boss.Health, boss.healthBar.value);
            if (item == 2)
            {
                Assert.Contains(Host.Objects, o => o.activeInHierarchy && o.GetComponent<PlasmaRay>() != null && o.GetComponent<PlasmaRay>().TargetEnemy.CompareTag(Tags.BossPoint));
            }
        }
        ThunderWeaponController thunder = Host.Objects.First(o => o.activeInHierarchy && o.GetComponent<ThunderWeaponController>() != null).GetComponent<ThunderWeaponController>();
        Assert.Equal(0, (health - boss.Health) % thunder.Damage);
    }
}
