// The player's weapons in a level: each weapon fires by itself at the ship's rate in its
// level's pattern and hurts enemies, medium enemies and bosses; pickups switch and upgrade; super power;
// homing missiles from level 7; pets.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utilities;
using Xunit;

public class LevelWeaponsTests : World
{
    /// <summary>Put on the shot prefabs: notes when, what and where each shot is spawned.</summary>
    class Shots : MonoBehaviour
    {
        /// <summary>
        /// Static and shared by every test. Each test clears it before it measures.
        /// </summary>
        public static List<(float time, string name, Vector3 at)> Fired = new List<(float, string, Vector3)>();
        /// <summary>
        /// OnEnable runs on every spawn, including reuse from the pool. Shots of one volley share
        /// the same Time.time.
        /// </summary>
        void OnEnable() => Fired.Add((Time.time, name, transform.position));
    }

    /// <summary>Level 1 from the Map with the ship chosen and owned, started; the ship has flown in and fires. Every shot
    /// prefab of the weapons and the missile launcher counts its shots.</summary>
    static Player PlayShip(int ship)
    {
        PlayerPrefs.SetInt(Tags.prefs_selected_ship, ship);
        PlayerPrefs.SetInt(Tags.prefs_unlock_ship + ship, 1);
        Open(1);
        Player p = Ship;
        // Every launcher slot of each AllWeapons entry, plus the homing missile weapon below.
        IEnumerable<GameObject> launchers = p.AllWeapons.SelectMany(w => new[] { w.Default, w.Ice, w.Laser, w.Green, w.Cyan });
        foreach (MonoBehaviour weapon in launchers.Append(p.HomingMissileWeapon).Select(o => o.GetComponent<MonoBehaviour>()))
        {
            // Reads every public field of each launcher's first MonoBehaviour. A List<GameObject>
            // field gives its items, a GameObject field gives itself, and any other value becomes
            // null and is skipped.
            foreach (object v in weapon.GetType().GetFields().Select(f => f.GetValue(weapon)))
            {
                foreach (GameObject prefab in v as List<GameObject> ?? new List<GameObject> { v as GameObject })
                {
                    // Audio pool prefabs are left out, and a prefab that already counts is not
                    // given a second Shots.
                    if (prefab != null && prefab.GetComponent<AudioShootPool>() == null && prefab.GetComponent<Shots>() == null)
                    {
                        prefab.AddComponent<Shots>();
                    }
                }
            }
        }
        Do("click btnStart", "wait 1");
        return p;
    }

    static T Active<T>() where T : Component
    {
        // The first active object with a T. First throws if there is none.
        return Host.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).First(c => c != null);
    }

    /// <summary>Flies into an item: 0-4 weapon1-5, 5 thunder, 6 upgrade, 7 super power.</summary>
    static void Pick(Player p, int item)
    {
        SimplePool.Spawn(Data.ItemPrefabs[item], p.transform.position, Quaternion.identity);
        Do("wait 0.05");
    }

    /// <summary>An ordinary enemy (the level's prefab 0) that doesn't die, or a minimal medium enemy or boss
    /// (tag Enemy with MediumEnemyManager; tag Boss with HealthBossManager and a BossPoint), above the ship;
    /// returns how to read its health.</summary>
    static System.Func<int> Target(Player p, int kind, out GameObject go)
    {
        // The target sits 2 above the ship, in the line of fire.
        Vector3 at = p.transform.position + new Vector3(0, 2, 0);
        if (kind == 0)
        {
            Enemy e = SimplePool.Spawn(Data.EnemyPrefabs[0], at, Quaternion.identity).GetComponent<Enemy>();
            // 100000 health keeps the ordinary enemy alive through the measurement.
            e.Health = 100000;
            go = e.gameObject;
            return () => e.Health;
        }
        // The object is built inactive, so the added managers' Awake runs only at SetActive(true),
        // after their fields are set.
        go = new GameObject(kind == 1 ? "Medium" : "Boss");
        go.SetActive(false);
        go.transform.position = at;
        go.layer = 8;
        go.AddComponent<BoxCollider2D>().isTrigger = true;
        Slider bar = go.AddComponent<Slider>();
        if (kind == 1)
        {
            go.tag = Tags.Enemy;
            MediumEnemyManager m = go.AddComponent<MediumEnemyManager>();
            m.healthBar = bar;
            // The private bunkertranform field is pointed at the object's own transform.
            typeof(MediumEnemyManager).GetField("bunkertranform", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(m, go.transform);
            go.SetActive(true);
            return () => m.Health;
        }
        go.tag = Tags.Boss;
        GameObject point = new GameObject("BossPoint");
        point.tag = Tags.BossPoint;
        point.transform.SetParent(go.transform, false);
        point.AddComponent<BoxCollider2D>().isTrigger = true;
        point.AddComponent<BossPointManager>();
        HealthBossManager b = go.AddComponent<HealthBossManager>();
        b.Health = 100000;
        b.healthBar = bar;
        // The boss takes shots through the BossPoint child, whose trigger collider sits on the
        // boss.
        b.listbosspoint = new List<GameObject> { point };
        go.SetActive(true);
        return () => b.Health;
    }

    [Theory]
    [InlineData(0, 0, 3, 0f)]   // DefaultWeapon: 3 Bullet1 at level 2
    [InlineData(0, 1, 4, 0f)]   // IceWeapon: 4 IceBullet
    [InlineData(0, 2, 1, 0f)]   // laser: 1 BulletLaser
    [InlineData(0, 3, 4, 0f)]   // GreenWeapon: 4 Bullet2
    [InlineData(0, 4, 4, 0f)]   // CyanWeapon: 4 BulletSin
    [InlineData(0, 5, 0, 0f)]   // lightning: hits its nearest target
    [InlineData(1, 0, 3, 0f)]   // DefaultWeapon2
    [InlineData(1, 2, 2, 0.1f)] // WeaponPlasma: 2 PlasmaBall, 0.1 s slower
    [InlineData(1, 4, 3, 0f)]   // CyanWeapon2
    public void EachWeaponFiresAtTheShipRateInItsLevelPatternAndHurtsEveryKindOfEnemy(int ship, int slot, int perVolley, float extra)
    {
        Player p = PlayShip(ship);
        if (slot > 0)
        {
            Pick(p, slot);
        }
        Shots.Fired.Clear();
        Do("wait 1");
        var data = ShipManager.CollectionShip[ShipManager.SelectedShip];
        if (perVolley > 0)
        {
            // Shots are grouped by spawn time, one group per volley, so each group should hold
            // perVolley shots.
            var volleys = Shots.Fired.GroupBy(s => s.time).ToList();
            Assert.True(volleys.Count >= 4);
            Assert.All(volleys, v => Assert.Equal(perVolley, v.Count()));
            // The gap between volleys is 1 / Speed plus any extra, up to one 1/60 s frame late.
            // For example, Speed 4 with no extra allows 0.249 to about 0.267 s.
            Assert.InRange(volleys[2].Key - volleys[1].Key, 1 / data.Speed + extra - 0.001f, 1 / data.Speed + extra + 1 / 60f);
        }
        int[] hurt = new int[2];
        for (int level = 0; level < 2; level++)
        {
            for (int kind = 0; kind < 3; kind++)
            {
                System.Func<int> health = Target(p, kind, out GameObject target);
                // The target is widened 3 times along x so that spread patterns hit it too.
                target.transform.localScale = new Vector3(3, 1, 1);
                int before = health();
                Do("wait 1");
                Assert.True(health() < before, "kind " + kind);
                // Only the ordinary enemy's damage is kept, once per upgrade level.
                hurt[level] = kind == 0 ? before - health() : hurt[level];
                target.SetActive(false);
                Do("wait 0.5");
            }
            if (level == 0)
            {
                // Two upgrades between passes. The second pass must then hurt the ordinary enemy
                // more than the first.
                Pick(p, 6);
                Pick(p, 6);
            }
        }
        Assert.True(hurt[1] > hurt[0], hurt[1] + " > " + hurt[0]);
        if (slot == 5)
        {
            // Integer division: a BasePower of 25 gives 12 + 4 = 16.
            Assert.Equal(data.BasePower / 2 + 4, Active<ThunderWeaponController>().Damage);
        }
    }

    [Fact]
    public void AWeaponItemOfAnotherTypeSwitchesSlotKeepingTheLevelAndLightningFollowsIt()
    {
        Player p = PlayShip(0);
        AllWeapons w = p.AllWeapons[0];
        int power = ShipManager.CollectionShip[0].BasePower;
        Pick(p, 6);
        // The upgrade took the weapon to 3, and the switch to Ice keeps that level.
        Pick(p, 1);
        Assert.Equal(3, Player.StatusUpdate);
        Assert.True(w.Ice.activeSelf);
        Assert.False(w.Default.activeSelf);
        // A second Ice item upgrades instead of switching.
        Pick(p, 1);
        Assert.Equal(4, Player.StatusUpdate);
        // Thunder replaces the Ice slot. At level 4 the expected damage is BasePower/2 + 4, and
        // another thunder item makes it + 5.
        Pick(p, 5);
        Assert.False(w.Ice.activeSelf);
        ThunderWeaponController thunder = Active<ThunderWeaponController>();
        Assert.Equal(power / 2 + 4, thunder.Damage);
        Pick(p, 5);
        Assert.Equal(power / 2 + 5, thunder.Damage);
        // A weapon-1 item switches away from lightning, and its volleys of 6 shots follow the
        // raised level.
        Pick(p, 0);
        Assert.False(thunder.gameObject.activeSelf);
        Shots.Fired.Clear();
        Do("wait 0.5");
        Assert.NotEmpty(Shots.Fired);
        Assert.All(Shots.Fired.GroupBy(f => f.time), v => Assert.Equal(6, v.Count()));
    }

    [Fact]
    public void SuperPowerFiresTheFastPatternForItsTime()
    {
        Player p = PlayShip(0);
        int power = ShipManager.CollectionShip[0].BasePower;
        Pick(p, 7);
        Shots.Fired.Clear();
        Do("wait 1");
        var volleys = Shots.Fired.GroupBy(f => f.time).ToList();
        Assert.True(volleys.Count > 10);
        // Super power fires 7 Bullet1_2 per volley, 0.05 s apart, up to one frame late.
        Assert.All(volleys, v => Assert.Equal(7, v.Count(f => f.name == "Bullet1_2(Clone)")));
        Assert.InRange(volleys[2].Key - volleys[1].Key, 0.049f, 0.05f + 1 / 60f);
        // By 3.1 s after the pick super power has ended, and the normal 3 Bullet1_0 return.
        Do("wait 2.1");
        Assert.False(Player.bSupperPower);
        Shots.Fired.Clear();
        Do("wait 1");
        Assert.All(Shots.Fired.GroupBy(f => f.time), v => Assert.Equal(3, v.Count(f => f.name == "Bullet1_0(Clone)")));
        Pick(p, 5);
        ThunderWeaponController thunder = Active<ThunderWeaponController>();
        Pick(p, 7);
        // Under super power the lightning damage is BasePower/2 + 10. Once it ends, the damage
        // falls back to + 2.
        Assert.Equal(power / 2 + 10, thunder.Damage);
        Do("wait 3.1");
        Assert.Equal(power / 2 + 2, thunder.Damage);
    }

    [Fact]
    public void IceBulletsHomeOnTheEnemyAboveAndFlyStraightOnceItIsGone()
    {
        Player p = PlayShip(0);
        Pick(p, 1);
        Target(p, 0, out GameObject enemy);
        // The enemy is moved 0.3 to the right and 4 higher, so the bullets must turn to reach it.
        enemy.transform.position += new Vector3(0.3f, 4, 0);
        System.Func<IEnumerable<Rigidbody2D>> ice = () => Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<IceBullet>() != null).Select(o => o.GetComponent<Rigidbody2D>());
        bool turning = false;
        for (int i = 0; i < 60; i++)
        {
            Host.Frame();
            // Any non-zero angular velocity over 60 frames counts as homing.
            turning |= ice().Any(b => b.angularVelocity != 0);
        }
        Assert.True(turning);
        Object.Destroy(enemy);
        Do("wait 0.1");
        // With the target destroyed, no ice bullet turns any more.
        Assert.All(ice(), b => Assert.Equal(0, b.angularVelocity));
    }

    [Fact]
    public void HomingMissilesFromLevelSevenSeekEnemies()
    {
        Player p = PlayShip(1);
        // Four upgrades take the level from 2 to 6, still without the missile launcher.
        for (int level = 2; level < 6; level++)
        {
            Pick(p, 6);
        }
        Assert.False(p.HomingMissileWeapon.activeSelf);
        Target(p, 0, out GameObject enemy);
        enemy.transform.position = p.transform.position + new Vector3(1.7f, 0.5f, 0);
        // The fifth upgrade reaches level 7 and switches the launcher on.
        Pick(p, 6);
        Assert.Equal(7, Player.StatusUpdate);
        Assert.True(p.HomingMissileWeapon.activeSelf);
        Do("wait 1");
        // Two missiles in the first second.
        Assert.Equal(2, Shots.Fired.Count(f => f.name == "Missile(Clone)"));
        int hurt = 100000 - enemy.GetComponent<Enemy>().Health;
        // The damage is a non-zero multiple of BasePower, so each missile hit deals BasePower.
        Assert.True(hurt > 0 && hurt % ShipManager.CollectionShip[1].BasePower == 0, hurt.ToString());
    }

    [Fact]
    public void ThePetJoinsAtLevelFourShootsBesideTheShipAndStopsWithIt()
    {
        Player p = PlayShip(2);
        // No pet at level 3; the second upgrade brings the pet in at level 4.
        Pick(p, 6);
        Assert.DoesNotContain(Host.Objects, o => o.activeSelf && o.GetComponent<Pet1Controller>() != null);
        Pick(p, 6);
        Pet1Controller pet = Active<Pet1Controller>();
        Assert.Equal("Pet2(Clone)", pet.name);
        Do("wait 1");
        // After a second the pet sits at the offset (1, −0.5) from the ship.
        Near(p.transform.position + new Vector3(1, -0.5f, 0), pet.transform.position);
        Shots.Fired.Clear();
        Do("wait 1");
        // 3 or 4 shots a second are spawned exactly at the pet's position.
        Assert.InRange(Shots.Fired.Count(f => f.at == pet.transform.position), 3, 4);
        // After the win the pet stays active but no longer fires.
        p.ShowWin();
        Do("wait 2.1");
        Shots.Fired.Clear();
        Do("wait 0.5");
        Assert.True(pet.gameObject.activeSelf);
        Assert.Empty(Shots.Fired);
    }
}
