// Special enemies in the levels: eggs, black holes, shields, linked pairs, medium enemies,
// special shots, meteors. Each test enters a level whose data holds them and starts it; the ship then
// stays below the screen, so nothing is shot unless the test does it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelSpecialTests : World
{
    /// <summary>
    /// lm and p are set by Start. Every helper and test reads them, so Start has to run first.
    /// </summary>
    LevelManager lm;
    Player p;

    /// <summary>Opens level n from the Map and presses start; once the ship has flown in, it is put below
    /// the screen, where the bottom edge takes its shots.</summary>
    void Start(int level)
    {
        Open(level);
        lm = Obj("Levelmanager").GetComponent<LevelManager>();
        p = Ship;
        Do("click btnStart");
        // Steps frame by frame until control is given. A fixed wait could end before the fly-in
        // finishes or long after it.
        while (!p.allowControll)
        {
            Host.Frame();
        }
        p.transform.position = new Vector3(0, -8, 0);
    }

    /// <summary>Puts the ship on the object for a frame (its trigger meets it), then back below the screen.</summary>
    void Touch(GameObject go)
    {
        // One frame on the object lets the triggers meet. The second frame after moving back lets
        // the physics register that the ship has left.
        p.transform.position = go.transform.position;
        Host.Frame();
        p.transform.position = new Vector3(0, -8, 0);
        Host.Frame();
    }

    /// <summary>The ship meets the shot at a spot clear of the enemies.</summary>
    void Hit(GameObject shot)
    {
        // The chained assignment puts the ship and the shot at (−2, −4). Two frames let the
        // collision register before the ship moves away.
        p.transform.position = shot.transform.position = new Vector3(-2, -4, 0);
        Host.Frame();
        Host.Frame();
        p.transform.position = new Vector3(0, -8, 0);
    }

    /// <summary>A player shot (Bullet1, the default weapon's) fired at the object.</summary>
    void Shoot(GameObject go)
    {
        // bulletprefab[0] of the default weapon in slot 0. It is spawned on the target so it hits
        // within the two frames, and the asserts expect it to deal BasePower.
        GameObject shot = p.AllWeapons[0].Default.GetComponent<DefaultWeapon>().bulletprefab[0];
        SimplePool.Spawn(shot, go.transform.position, Quaternion.identity);
        Host.Frame();
        Host.Frame();
    }

    [Fact]
    public void EggHatchesItsChildrenWhoFlyAwayAndHoldTheSubWave()
    {
        Start(5);
        Do("wait 2");
        List<GameObject> eggs = Active("Egg");
        Assert.Equal(3, eggs.Count);
        Enemy egg = eggs[0].GetComponent<Enemy>();
        // Only entries of listEnemyChild at zero or above count as children.
        int children = egg.listEnemyChild.Count(t => t >= 0);
        Vector3 at = egg.transform.position;
        int before = Tagged("chicken").Count;
        // Damage equal to the egg's health kills it in one call.
        egg.DecreaseHealth(egg.Health);
        Host.Frame();
        List<GameObject> hatched = Tagged("chicken").Where(o => !o.name.StartsWith("Egg")).ToList();
        Assert.Equal(2, children);
        Assert.Equal(children, hatched.Count);
        // Worked example: the chicken count loses the egg and gains its 2 children, so before − 1
        // + 2.
        Assert.Equal(before - 1 + children, Tagged("chicken").Count);
        // The children appear within 0.2 of the egg's position.
        Assert.All(hatched, h => Assert.True(Vector3.Distance(at, h.transform.position) < 0.2f));
        // The other eggs are killed so that, in the check below, only the hatched children are
        // left to keep the wave going.
        foreach (GameObject other in eggs.Skip(1))
        {
            other.GetComponent<Enemy>().DecreaseHealth(10000);
        }
        Do("wait 4");
        // After 4 s the children have flown more than 0.3 away and are still alive, and the wave
        // has not advanced. So the children hold the sub-wave.
        Assert.All(hatched, h => Assert.True(h.activeSelf && Vector3.Distance(at, h.transform.position) > 0.3f));
        Assert.Equal(0, lm.CurrentWave);
        foreach (GameObject other in Tagged("chicken"))
        {
            other.GetComponent<Enemy>().DecreaseHealth(10000);
        }
        // Once every chicken is dead, the next wave starts within 2.5 s.
        Do("wait 2.5");
        Assert.Equal(1, lm.CurrentWave);
    }

    [Fact]
    public void BlackHoleReleasesItsEnemiesOneByOneCostsThousandAndLeavesWithTheWave()
    {
        Start(6);
        Do("wait 0.1");
        GameObject hole = Active("BlackHole").Single();
        Vector3 start = hole.transform.position;
        List<int> released = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            // Sampled every 0.6 s, the Enemy0 count reads 2, 3, 4: one released per interval.
            released.Add(Active("Enemy0").Count);
            Do("wait 0.6");
        }
        Assert.Equal(new[] { 2, 3, 4 }, released);
        Assert.True(Vector3.Distance(start, hole.transform.position) > 1);
        // Touching the black hole empties the ship's health bar.
        Touch(hole);
        Assert.Equal(0, p.healthBar.value);
        foreach (GameObject e in Active("Enemy0"))
        {
            e.GetComponent<Enemy>().DecreaseHealth(10000);
        }
        // The hole outlives its released enemies and leaves only when the wave changes.
        Assert.True(hole.activeSelf);
        Do("wait 2.5");
        Assert.Equal(1, lm.CurrentWave);
        Assert.False(hole.activeSelf);
    }

    [Fact]
    public void ShieldEnemiesStandGuardDoNotHoldTheSubWaveAndGoAtTheChange()
    {
        Start(7);
        Do("wait 4.5");
        // Shield enemies are found by their ShieldEnemy flag, not by name.
        List<GameObject> shields = Host.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Enemy>() != null && o.GetComponent<Enemy>().ShieldEnemy).ToList();
        Assert.Equal(3, shields.Count);
        // movedone means each shield enemy finished its move before the check.
        Assert.All(shields, g => Assert.True(g.GetComponent<Enemy>().movedone));
        foreach (GameObject e in Active("Enemy0"))
        {
            e.GetComponent<Enemy>().DecreaseHealth(10000);
        }
        // Killing the Enemy0 group alone deactivates every shield enemy at once, so the shields do
        // not hold the sub-wave.
        Assert.All(shields, g => Assert.False(g.activeSelf));
        Do("wait 1");
        Assert.NotEmpty(Active("Enemy1"));
    }

    [Fact]
    public void LinkedEnemiesBeamHurtsTheShipAndGoesWhenOneDies()
    {
        Start(8);
        Do("wait 4.5");
        GameObject beam = Active("Beam").Single();
        LineConnectEnemy line = beam.GetComponent<LineConnectEnemy>();
        GameObject a = line.targetEnemy1, b = line.targetEnemy2;
        // The beam sits midway between its two enemies. Its child's x scale equals their distance,
        // with y fixed at 0.2.
        Near((a.transform.position + b.transform.position) / 2, beam.transform.position);
        Near(new Vector3(Vector3.Distance(a.transform.position, b.transform.position), 0.2f, 1), beam.transform.GetChild(0).localScale);
        p.transform.position = beam.transform.position;
        Do("wait 0.5");
        // Worked example: half a second on the beam costs 2 × 5 reduced by armor. With armor 0.1
        // that is 100 − 9 = 91.
        Assert.Equal(100 - 2 * 5 * (1 - ShipManager.CollectionShip[ShipManager.SelectedShip].Armor), p.healthBar.value, 3);
        p.transform.position = new Vector3(0, -8, 0);
        Do("wait 1");
        float health = p.healthBar.value;
        // Killing one end removes the beam at once. The other enemy lives on, and the ship loses
        // no more health.
        b.GetComponent<Enemy>().DecreaseHealth(10000);
        Host.Frame();
        Assert.False(beam.activeSelf);
        Assert.True(a.activeSelf);
        Assert.Equal(health, p.healthBar.value);
    }

    [Fact]
    public void MediumEnemiesOfEachKindFlyActTakeShotsAndCountWhenKilled()
    {
        Start(12);
        // One frame lets the level's four medium enemies become active before they are looked up.
        Host.Frame();
        MediumEnemyManager[] m = new[] { Active("Turret18")[0], Active("Bunker19")[0], Active("Bug4_20")[0], Active("Bug6_21")[0] }
            .Select(g => g.GetComponent<MediumEnemyManager>()).ToArray();
        Assert.All(m, e => Assert.Equal(3000, e.Health));
        Assert.All(m, e => Assert.Equal(3000, e.healthBar.maxValue));
        bool laser = false, aim = false, beam = false;
        Vector3 bug6 = default;
        float turret = 0;
        // The flags are OR-ed over 600 frames because the bunker laser, aim lines and laser beam
        // are each on for only part of that time.
        for (int i = 0; i < 600; i++)
        {
            Host.Frame();
            laser |= m[1].transform.Find("Bunker/FirePoint/Laser0").gameObject.activeSelf;
            aim |= m[2].mBug4Class.OrientLines.activeSelf;
            beam |= m[2].mBug4Class.LasersBeam.activeSelf;
            // The snapshot at frame 300 is compared with the end, to show that Bug6 moved and the
            // turret's child rotated.
            if (i == 300)
            {
                bug6 = m[3].transform.position;
                turret = m[0].transform.GetChild(1).eulerAngles.z;
            }
        }
        // By the end the turret has reached (2, 3, 0).
        Assert.Equal(new Vector3(2, 3, 0), m[0].transform.position);
        Assert.NotEqual(turret, m[0].transform.GetChild(1).eulerAngles.z);
        Assert.NotEmpty(Active("BunkerShot1"));
        Assert.True(laser && aim && beam);
        Assert.True(Vector3.Distance(bug6, m[3].transform.position) > 0.5f);
        Assert.NotEmpty(Active("HomingMissile"));
        Shoot(m[3].gameObject);
        // One default-weapon shot takes exactly BasePower from the 3000.
        Assert.Equal(3000 - ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower, m[3].Health);
        foreach (MediumEnemyManager e in m)
        {
            e.DecreaseHealth(e.Health);
        }
        Assert.All(m, e => Assert.False(e.gameObject.activeSelf));
        // Killing all four drops at least 15 coins each.
        Assert.True(Tagged("coin").Count >= 4 * 15);
        Do("wait 2.5");
        Assert.Equal(1, lm.CurrentWave);
        // Health is set from the selected level at spawn: with level 25 selected, prefab 26 comes
        // up with 4000.
        LevelManager.SelectedLevel = 25;
        Assert.Equal(4000, SimplePool.Spawn(lm._leveldata.EnemyPrefabs[26], Vector3.zero, Quaternion.identity).GetComponent<MediumEnemyManager>().Health);
    }

    [Fact]
    public void SpecialShotsAndTheirMiniShotsHurtByTheLevelsDamage()
    {
        Start(9);
        // Runs at most 600 frames, stopping as soon as a MiniShot exists.
        for (int i = 0; i < 600 && Active("MiniShot").Count == 0; i++)
        {
            Host.Frame();
        }
        BulletEnemySpecial shot = Active("SpecialShot")[0].GetComponent<BulletEnemySpecial>();
        BulletEnemySpecial mini = Active("MiniShot")[0].GetComponent<BulletEnemySpecial>();
        // The level's shot damage is 12 or 15. Each mini shot carries the damage of its parent
        // shot.
        Assert.Contains(shot.Damage, new[] { 12f, 15f });
        Assert.Equal(shot.Damage, mini.Damage);
        float armor = ShipManager.CollectionShip[ShipManager.SelectedShip].Armor;
        Hit(shot.gameObject);
        Hit(mini.gameObject);
        // Worked example: two hits, each reduced by armor. At 15 damage with armor 0.1 that is 100
        // − 27 = 73.
        Assert.Equal(100 - 2 * shot.Damage * (1 - armor), p.healthBar.value, 3);
    }

    [Fact]
    public void MeteorsFallHurtOnContactAndCanBeShot()
    {
        Start(9);
        GameObject falling = null;
        for (int i = 0; i < 600 && falling == null; i++)
        {
            Host.Frame();
            // The first meteor below y = 4.5 is taken as one that has started its fall.
            falling = Active("Meteor").FirstOrDefault(g => g.transform.position.y < 4.5f);
        }
        Enemy meteor = falling.GetComponent<Enemy>();
        float y = meteor.transform.position.y;
        Do("wait 0.2");
        // In 0.2 s the meteor must fall more than 0.5.
        Assert.True(meteor.transform.position.y < y - 0.5f);
        Hit(meteor.gameObject);
        // Contact costs 10 reduced by armor. The ship then leaves, so it is hit only once.
        Assert.Equal(100 - 10 * (1 - ShipManager.CollectionShip[ShipManager.SelectedShip].Armor), p.healthBar.value, 3);
        int health = meteor.Health;
        Shoot(meteor.gameObject);
        // A single shot takes BasePower, and a Meteorite object is active afterwards.
        Assert.Equal(health - ShipManager.CollectionShip[ShipManager.SelectedShip].BasePower, meteor.Health);
        Assert.NotEmpty(Active("Meteorite"));
    }
}
