// Playing a level: start, steer, shoot and kill, waves, coins, damage, the win.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Utilities;
using Xunit;

public class LevelTests : World
{
    /// <summary>
    /// Looked up by name on every access, so it always reads the current level's manager.
    /// </summary>
    static LevelManager Manager => Obj("Levelmanager").GetComponent<LevelManager>();

    /// <summary>Moves the finger to and fro, the ship under the formations, until done (at most limit frames).</summary>
    static void Sweep(Func<bool> done, int limit = 12000)
    {
        for (int i = 0; i < limit && !done(); i++)
        {
            // sin(i/40) swings the target x between −2.5 and 2.5, one full sweep about every 251
            // frames (2π × 40), at y = −3 under the formations.
            Hold(new Vector3(2.5f * (float)Math.Sin(i / 40.0), -3));
        }
    }

    [Fact]
    public void StartFliesTheShipInAndStartsWaveOne()
    {
        // Colour 3 saved for ship 0 must select the sprite named "ship0 colour 3".
        PlayerPrefs.SetInt(Tags.prefs_color_ship + "0", 3);
        Play(1);
        Assert.Equal("ship0 colour 3", Obj("Ship0").GetComponent<Medvedya.SpriteDeformerTools.SpriteDeformerAnimation>().sprite.name);
        // The fly-in ends with the ship at y ≈ −3.
        Assert.InRange(Ship.transform.position.y, -3.1f, -3f);
        Assert.True(Ship.allowControll);
        Assert.False(Shown("btnStart"));
        Assert.False(Shown("ShopNow"));
        Assert.True(Shown("CanvasToTouch"));
        Assert.Equal(0, Manager.CurrentWave);
        Assert.True(Shown("WaveEffect"));
        // CurrentWave is 0-based while the sprites count from 1, so wave index 0 shows "wave1" of
        // "wave2".
        Assert.Equal("wave1", Obj("CurrentWave").GetComponent<Image>().sprite.name);
        Assert.Equal("wave2", Obj("TotalWave").GetComponent<Image>().sprite.name);
        Assert.NotEmpty(Tagged(Tags.chicken));
        // Player bullets exist at once, so the ship fires with no input.
        Assert.NotEmpty(Tagged(Tags.bullet_player));
        Do("wait 1");
        Assert.False(Shown("WaveEffect"));
    }

    [Fact]
    public void DraggingSteersTheShipAndALiftedFingerSlowsTime()
    {
        Play(1);
        Host.Pointer(new Vector2(540, 960), true);
        Do("wait 0.5");
        // While the finger is held, time runs at normal speed and CanvasPlayer stays hidden.
        Near(new Vector3(0f, 0.75f), Ship.transform.position);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("CanvasPlayer"));
        // Lifting the finger slows time to 0.2 and shows CanvasPlayer.
        Host.Pointer(new Vector2(540, 960), false);
        Do("wait 0.1");
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(Shown("CanvasPlayer"));
        Do("drag 1.5 -3.75");
        // In the default mode the ship goes to the finger point raised by 0.75: (1.5, −3.75) gives
        // (1.5, −3).
        Near(new Vector3(1.5f, -3f), Ship.transform.position);
        ManagerGame.TouchMore = true;
        // With TouchMore the drag moves the ship relatively: (1.5, −3) + (0.5, 1) = (2, −2).
        Do("drag 0.5 1");
        Near(new Vector3(2f, -2f), Ship.transform.position);
        Do("drag 5 0");
        // A further 5 would take x from 2 to 7, but x ends at 5 × 0.5625 = 2.8125, the bound the
        // test expects.
        Assert.Equal(5 * 0.5625f, Ship.transform.position.x, 3);
    }

    [Fact]
    public void ShotsKillAnEnemyForScoreCoinsAndAnItem()
    {
        Play(1);
        Enemy enemy = Tagged(Tags.chicken)[0].GetComponent<Enemy>();
        // Starting health is 40 or 60 by QType.
        Assert.Equal(new[] { 40, 60 }[enemy.QType], enemy.Health);
        for (int i = 0; i < 600 && enemy.Health == enemy.startHealth; i++)
        {
            Host.Frame();
        }
        // Each hit takes 20, so the damage so far is a multiple of 20.
        Assert.Equal(0, (enemy.startHealth - enemy.Health) % 20);
        int score = int.Parse(Ship.txtScore.text), left = Manager.totalenemyonrwave;
        for (int i = 0; i < 600 && enemy.gameObject.activeSelf; i++)
        {
            Host.Frame();
        }
        // The kill adds 100 to the score and takes 1 from the wave's remaining count.
        Assert.Equal((score + 100).ToString(), Ship.txtScore.text);
        Assert.Equal(left - 1, Manager.totalenemyonrwave);
        Assert.Contains(Host.Objects, o => o.activeInHierarchy && o.name == "EnemyExplosion(Clone)");
        Assert.NotEmpty(Tagged(Tags.coin));
        Assert.Single(Tagged(Tags.item));
        Assert.Equal(0, Manager.totalItemSpawn);
    }

    [Fact]
    public void WavesFlyTheirOrbitsAndFollowOneAnother()
    {
        Play(2);
        // Level 2 opens with a weapon item on screen and no chickens yet.
        Assert.StartsWith("Item_weap", Assert.Single(Tagged(Tags.item)).name);
        Assert.Empty(Tagged(Tags.chicken));
        // The ship is parked on the left while the 50 s wait lets the board trigger fire.
        Do("drag -3.3 -3.75", "wait 50");
        Assert.Contains("active board trigger", Log.ToString());
        List<GameObject> row = Tagged(Tags.chicken);
        // The first row lines up at rounded x −2 to 2.
        Assert.Equal(new[] { -2f, -1f, 0f, 1f, 2f }, row.Select(e => (float)Math.Round(e.transform.position.x)).OrderBy(x => x));
        float[] y = row.Select(e => e.transform.position.y).ToArray();
        Do("wait 1");
        Assert.All(row, e => Assert.InRange(e.transform.position.y, 3.4f, 4f));
        // The row hovers between y 3.4 and 4, but it keeps moving.
        Assert.NotEqual(y, row.Select(e => e.transform.position.y).ToArray());
        bool mixed = false;
        Sweep(() =>
        {
            List<string> names = Tagged(Tags.chicken).Select(e => e.name).ToList();
            // mixed records any frame where Enemy3 and Enemy1 are both present. The sweep ends
            // when Enemy1 appears.
            mixed |= names.Contains("Enemy3(Clone)") && names.Contains("Enemy1(Clone)");
            return names.Contains("Enemy1(Clone)");
        });
        Assert.False(mixed);
        // Worked example: in wave 2 the base health is scaled by 1.1 and truncated, so 40 → 44 and
        // 60 → 66.
        Assert.All(Tagged(Tags.chicken).Select(e => e.GetComponent<Enemy>()), e => Assert.Equal((int)(new[] { 40, 60 }[e.QType] * 1.1f), e.startHealth));
        Assert.Equal(1, Manager.CurrentWave);
        Assert.Equal("wave2", Obj("CurrentWave").GetComponent<Image>().sprite.name);
        Assert.DoesNotContain(Tagged(Tags.chicken), e => e.name == "Enemy3(Clone)");
    }

    [Fact]
    public void FlyingIntoCoinsAddsCoinsAndScore()
    {
        Play(1);
        int[] units = { 4, 2, 1 }, points = { 15, 10, 5 };  // gold, silver, copper; 2 copper make a silver, 2 silver a gold
        HashSet<int> taken = new HashSet<int>();
        // Loops until one coin of each type has been taken, at most 6000 passes.
        for (int i = 0; i < 6000 && taken.Count < 3; i++)
        {
            List<GameObject> coins = Tagged(Tags.coin).OrderBy(c => c.transform.position.y).ToList();
            if (coins.Count == 0)
            {
                // With no coins on screen the ship steps across x −2 to 2 (i % 5 − 2) so its shots
                // keep killing.
                Do("drag " + (i % 5 - 2) + " -3.75");
                continue;
            }
            List<GameObject> items = Tagged(Tags.item);
            int score = int.Parse(Ship.txtScore.text), value = Value();
            // Aims at the lowest coin. The finger goes 0.75 below it so the ship lands on the
            // coin.
            Host.Pointer(Camera.main.WorldToScreenPoint(coins[0].transform.position - new Vector3(0, 0.75f, 0)), true);
            Host.Frame();
            // Taken coins are those now inactive within 1 unit of the ship.
            int[] types = coins.Where(c => !c.activeSelf && Vector2.Distance(c.transform.position, Ship.transform.position) < 1)
                .Select(c => (int)c.GetComponent<Coins>().type).ToArray();
            // Worked example: one gold and one copper raise Value by 4 + 1 = 5.
            Assert.Equal(types.Sum(t => units[t]), Value() - value);
            int eaten = items.Count(c => !c.activeSelf && Vector2.Distance(c.transform.position, Ship.transform.position) < 1);
            // The score is compared modulo 100 because a kill in the same frame adds 100. Each
            // item eaten adds 50.
            Assert.Equal((types.Sum(t => points[t]) + 50 * eaten) % 100, (int.Parse(Ship.txtScore.text) - score) % 100);
            Assert.Equal(Ship.goldCount.ToString(), Ship.txtCoin.text);
            taken.UnionWith(types);
        }
        Assert.Equal(3, taken.Count);
    }

    static int Value()
    {
        // Weighs the counts in copper units, 4 and 2 for gold and silver, so mixed pickups compare
        // as one number.
        return 4 * Ship.goldCount + 2 * Ship.silverCount + Ship.copperCount;
    }

    [Fact]
    public void EnemyBodiesAndShotsHurtTheShipLessItsArmor()
    {
        Play(1);
        GameObject enemy = Tagged(Tags.chicken)[0];
        // Holds the ship on the enemy for at most 120 frames, until its health changes.
        for (int i = 0; i < 120 && Ship.txtHealth.text == "100"; i++)
        {
            Hold(enemy.transform.position);
        }
        Assert.Equal("91", Ship.txtHealth.text);  // 10 x (1 - armor 0.1)
        Assert.Equal(91f, Ship.healthBar.value);
        GameObject shot = null;
        // Holds at (3, −3) until an enemy bullet appears.
        for (int i = 0; i < 6000 && shot == null; i++)
        {
            Hold(new Vector3(3, -3));
            shot = Tagged(Tags.bulletenemy).FirstOrDefault();
        }
        float damage = shot.GetComponent<BulletEnemy>().Damage;
        // Then keeps the ship under the bullet's x until it is hit.
        for (int i = 0; i < 300 && Ship.txtHealth.text == "91"; i++)
        {
            Hold(new Vector3(shot.transform.position.x, -3));
        }
        // Worked example: 10 damage gives 91 − 9 = 82. The int cast truncates fractions.
        Assert.Equal(((int)(91 - damage * 0.9f)).ToString(), Ship.txtHealth.text);
    }

    [Fact]
    public void AShipWhoseTrialEndedFallsBackToTheLastOwnedOneAndItsArmor()
    {
        // These prefs make ship 1 selected, upgraded and on a trial. The test expects the trial to
        // be over, so the level loads ship 0.
        PlayerPrefs.SetInt(Tags.prefs_selected_ship, 1);
        PlayerPrefs.SetInt(Tags.prefs_currentupgrade_ship + 1, 4);
        PlayerPrefs.SetInt(Tags.prefs_start_trial_ship + 1, 1);
        PlayerPrefs.SetInt(Tags.prefs_total_trial_ship + 1, 4);
        Play(1);
        Assert.True(Ship.ChosenShips[0].activeSelf);
        Ship.DecreaseDamage(50);
        // Worked example: 50 × (1 − 0.1) = 45, so 55 is left. Armor 0.18 would leave 59.
        Assert.Equal(55f, Ship.healthBar.value, 3);  // ship 0's armor 0.1, not ship 1's 0.18
    }

    [Fact]
    public void WinningUnlocksTheNextLevelAndBanksCoinsAndHealth()
    {
        PlayerPrefs.SetInt(Tags.prefs_total_coin, 700);
        Play(1);
        // The sweep keeps shooting until the win dialog shows.
        Sweep(() => Shown("DialogWin"));
        // WinMap stays hidden while the tally runs.
        Assert.False(Shown("WinMap"));
        Assert.Equal(1, PlayerPrefs.GetInt("unlock2"));
        // On the win the ship flies off above the screen.
        Assert.True(Ship.transform.position.y > 7.5f);
        Assert.Equal(Ship.txtScore.text, Text("txtTotalScoreWin"));
        Assert.Equal(int.Parse(Ship.txtScore.text), PlayerPrefs.GetInt(Tags.prefs_high_score));
        // The win pays the gold coins plus the remaining health as coins.
        int coins = Ship.goldCount + int.Parse(Text("txtTotalHealth"));
        Do("wait 5");
        // After 5 s both are banked onto the 700, and the health display has counted down to 0.
        Assert.Equal(700 + coins, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal(coins.ToString(), Text("txtTotalCoinWin"));
        Assert.Equal("0", Text("txtTotalHealth"));
        Do("click WinMap", "wait 0.1");
        Assert.True(Shown("Open2"));
        Do("click shop", "wait 0.5");
        // Opening the shop from the Map after this first win shows tutUpgradeShip.
        Assert.True(Shown("tutUpgradeShip"));
    }

    /// <summary>Keeps the finger where the ship comes to p, for one frame.</summary>
    static void Hold(Vector3 p)
    {
        // The finger goes 0.75 below p so the ship, which sits that far above the finger, lands on
        // p.
        Host.Pointer(Camera.main.WorldToScreenPoint(p - new Vector3(0, 0.75f, 0)), true);
        Host.Frame();
    }
}
