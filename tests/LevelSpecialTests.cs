// Special enemies in the levels (issue 11): eggs, black holes, shields, linked pairs, medium enemies,
// special shots, meteors. Each test enters a level whose data holds them and starts wave 1 as btnStart
// does (LevelManager.SpawnEnemyWave(0)); the ship stays below the screen, so nothing is shot unless
// the test does it.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelSpecialTests : World
{
    LevelManager lm;
    Player p;

    void Start(int level)
    {
        LevelManager.SelectedLevel = level;
        SceneManager.LoadScene("level" + level);
        Host.Frame();
        Host.Frame();
        lm = Obj("Levelmanager").GetComponent<LevelManager>();
        p = Obj("Player").GetComponent<Player>();
        lm.SpawnEnemyWave(0);
    }

    static List<GameObject> Active(string prefab)
    {
        return Host.Objects.Where(o => o.activeInHierarchy && o.name == prefab + "(Clone)").ToList();
    }

    /// <summary>Puts the ship on the object for a frame (its trigger meets it), then back below the screen.</summary>
    void Touch(GameObject go)
    {
        p.transform.position = go.transform.position;
        Host.Frame();
        p.transform.position = new Vector3(0, -8, 0);
        Host.Frame();
    }

    /// <summary>A player shot (Bullet1, the default weapon's) fired at the object.</summary>
    void Shoot(GameObject go)
    {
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
        int children = egg.listEnemyChild.Count(t => t >= 0);
        Vector3 at = egg.transform.position;
        int before = Host.Objects.Count(o => o.activeInHierarchy && o.CompareTag("chicken"));
        egg.DecreaseHealth(egg.Health);
        Host.Frame();
        List<GameObject> hatched = Host.Objects.Where(o => o.activeInHierarchy && o.CompareTag("chicken") && !o.name.StartsWith("Egg")).ToList();
        Assert.Equal(2, children);
        Assert.Equal(children, hatched.Count);
        Assert.Equal(before - 1 + children, Host.Objects.Count(o => o.activeInHierarchy && o.CompareTag("chicken")));
        Assert.All(hatched, h => Assert.True(Vector3.Distance(at, h.transform.position) < 0.2f));
        foreach (GameObject other in eggs.Skip(1))
        {
            other.GetComponent<Enemy>().DecreaseHealth(10000);
        }
        Do("wait 4");
        Assert.All(hatched, h => Assert.True(h.activeSelf && Vector3.Distance(at, h.transform.position) > 0.3f));
        Assert.Equal(0, lm.CurrentWave);
        foreach (GameObject other in Host.Objects.Where(o => o.activeInHierarchy && o.CompareTag("chicken")).ToList())
        {
            other.GetComponent<Enemy>().DecreaseHealth(10000);
        }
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
        for (int i = 0; i < 4; i++)
        {
            released.Add(Active("Enemy0").Count);
            Do("wait 0.6");
        }
        Assert.Equal(new[] { 1, 2, 3, 4 }, released);
        Assert.True(Vector3.Distance(start, hole.transform.position) > 1);
        Touch(hole);
        Assert.Equal(0, p.healthBar.value);
        foreach (GameObject e in Active("Enemy0"))
        {
            e.GetComponent<Enemy>().DecreaseHealth(10000);
        }
        Assert.True(hole.activeSelf);
        Do("wait 2.5");
        Assert.Equal(1, lm.CurrentWave);
        Assert.False(hole.activeSelf);
    }
}
