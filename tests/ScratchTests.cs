using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Xunit.Abstractions;

public class ScratchTests : World
{
    readonly ITestOutputHelper o;
    public ScratchTests(ITestOutputHelper o) { this.o = o; }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void Play(int n)
    {
        try {
        LevelManager.SelectedLevel = n;
        SceneManager.LoadScene("level" + n);
        Host.Frame(); Host.Frame();
        Do("click btnStart", "wait 3");
        Player p = Obj("Player").GetComponent<Player>();
        LevelManager lm = Obj("Levelmanager").GetComponent<LevelManager>();
        o.WriteLine("player " + p.transform.position + " ctl " + p.allowControll);
        int i = 0;
        while (!p.DialogWin.activeSelf && i < 200) {
          Do($"drag {(i % 5) - 2} -3.75", "wait 1");
          i++;
          var en = Host.Objects.Where(g => g.activeInHierarchy && g.tag == "chicken").ToList();
          if (i % 5 == 0) o.WriteLine($"t={Time.time:F1} ts={Time.timeScale} wave {lm.CurrentWave} enemies {en.Count}: " + string.Join(" ", en.Select(e => e.transform.position.ToString() + ":" + e.GetComponent<Enemy>().Health)));
          if (i % 5 == 0) o.WriteLine("score " + p.txtScore.text + " coin " + p.goldCount + "/" + p.silverCount + "/" + p.copperCount + " health " + p.txtHealth.text + " items " + string.Join(",", Host.Objects.Where(g => g.activeInHierarchy && g.tag == "item").Select(g => g.name + g.transform.position)) + " coins " + Host.Objects.Count(g => g.activeInHierarchy && g.tag == "coin"));
        }
        Do("wait 8");
        o.WriteLine("win " + p.DialogWin.activeSelf + " " + p.txtTotalCoinWin.text + " " + p.txtTotalScoreWin.text + " prefs " + PlayerPrefs.Dump());
        } finally { o.WriteLine(Log.ToString()); }
    }
}
