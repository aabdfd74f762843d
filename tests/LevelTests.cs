// Playing a level: start, steer, shoot and kill, waves, coins, damage, the win.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utilities;
using Xunit;

public class LevelTests : World
{
    static Player Ship => Obj("Player").GetComponent<Player>();
    static LevelManager Manager => Obj("Levelmanager").GetComponent<LevelManager>();

    /// <summary>Opens level n as the Map does, presses start and waits for the fly-in.</summary>
    static void Play(int n)
    {
        LevelManager.SelectedLevel = n;
        SceneManager.LoadScene("level" + n);
        Do("wait 0.1", "click btnStart", "wait 1.5");
    }

    static List<GameObject> Active(string tag)
    {
        return Host.Objects.Where(o => o.activeInHierarchy && o.CompareTag(tag)).ToList();
    }

    /// <summary>Drags the ship to and fro under the formations until done (at most limit drags).</summary>
    static void Sweep(Func<bool> done, int limit = 200)
    {
        for (int i = 0; i < limit && !done(); i++)
        {
            Do("drag " + (i % 5 - 2) + " -3.75", "wait 1");
        }
    }

    static void At(float x, float y, Transform t)
    {
        Assert.True(Vector2.Distance(new Vector2(x, y), t.position) < 0.01f, t.position.ToString());
    }

    [Fact]
    public void StartFliesTheShipInAndStartsWaveOne()
    {
        Play(1);
        Assert.InRange(Ship.transform.position.y, -3.1f, -3f);
        Assert.True(Ship.allowControll);
        Assert.False(Obj("btnStart").activeSelf);
        Assert.False(Obj("ShopNow").activeSelf);
        Assert.True(Obj("CanvasToTouch").activeSelf);
        Assert.Equal(0, Manager.CurrentWave);
        Assert.True(Obj("WaveEffect").activeSelf);
        Assert.Equal("wave1", Obj("CurrentWave").GetComponent<Image>().sprite.name);
        Assert.Equal("wave2", Obj("TotalWave").GetComponent<Image>().sprite.name);
        Assert.NotEmpty(Active(Tags.chicken));
        Assert.NotEmpty(Active(Tags.bullet_player));
        Do("wait 1");
        Assert.False(Obj("WaveEffect").activeSelf);
    }

    [Fact]
    public void DraggingSteersTheShipAndALiftedFingerSlowsTime()
    {
        Play(1);
        Host.Pointer(new Vector2(540, 960), true);
        Do("wait 0.5");
        At(0f, 0.75f, Ship.transform);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Obj("CanvasPlayer").activeSelf);
        Host.Pointer(new Vector2(540, 960), false);
        Do("wait 0.1");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(Obj("CanvasPlayer").activeSelf);
        Do("drag 1.5 -3.75");
        At(1.5f, -3f, Ship.transform);
        ManagerGame.TouchMore = true;
        Do("drag 0.5 1");
        At(2f, -2f, Ship.transform);
        Do("drag 5 0");
        Assert.Equal(5 * 0.5625f, Ship.transform.position.x, 3);
    }

    [Fact]
    public void ShotsKillAnEnemyForScoreCoinsAndAnItem()
    {
        Play(1);
        Enemy enemy = Active(Tags.chicken)[0].GetComponent<Enemy>();
        Assert.Equal(new[] { 40, 60 }[enemy.QType], enemy.Health);
        for (int i = 0; i < 600 && enemy.Health == enemy.startHealth; i++)
        {
            Host.Frame();
        }
        Assert.Equal(0, (enemy.startHealth - enemy.Health) % 20);
        int score = int.Parse(Ship.txtScore.text), left = Manager.totalenemyonrwave;
        for (int i = 0; i < 600 && enemy.gameObject.activeSelf; i++)
        {
            Host.Frame();
        }
        Assert.Equal((score + 100).ToString(), Ship.txtScore.text);
        Assert.Equal(left - 1, Manager.totalenemyonrwave);
        Assert.Contains(Host.Objects, o => o.activeInHierarchy && o.name == "EnemyExplosion(Clone)");
        Assert.NotEmpty(Active(Tags.coin));
        Assert.Single(Active(Tags.item));
        Assert.Equal(0, Manager.totalItemSpawn);
    }
}
