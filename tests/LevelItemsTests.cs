// In a level: special items bought and used, item pickups, the pause menu, losing and reviving, x2 coins.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utilities;
using Xunit;

public class LevelItemsTests : World
{
    /// <summary>
    /// Resolves the ShopManager by object name on every access, so after a scene reload the tests
    /// read the live instance.
    /// </summary>
    static ShopManager Shop => Obj("ShopManager").GetComponent<ShopManager>();

    /// <summary>Coins saved and loaded as Home does, then level n opened from the Map.</summary>
    static void Open(int n, int coins)
    {
        // Sets the saved total and the static ManagerGame.COIN together so both agree before the
        // level loads; the asserts below read one or the other.
        PlayerPrefs.SetInt(Tags.prefs_total_coin, coins);
        ManagerGame.COIN = coins;
        Open(n);
    }

    /// <summary>Drops a pickup (item or coin prefab) onto the ship, as a killed enemy would (a pooled one
    /// without the speed it had when it went).</summary>
    static void Drop(GameObject prefab, float dx = 0)
    {
        // dx shifts the pickup sideways from the ship, so a coin can be placed out of direct
        // reach. The 0.05 s wait gives the pickup's trigger a physics step to meet the ship.
        SimplePool.Spawn(prefab, Ship.transform.position + new Vector3(dx, 0, 0), Quaternion.identity).GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Do("wait 0.05");
    }

    /// <summary>
    /// The first coin prefab in the coin-spawn list of enemy prefab 0. Each pickup adds 1 to
    /// goldCount, or 2 while double coin is on, as the magnet and double-coin checks expect.
    /// </summary>
    static GameObject Gold => Data.EnemyPrefabs[0].GetComponent<Enemy>().prefab_spawncoin.coins[0];

    static void Hit(float damage)
    {
        // Uses the ship's own damage path, so armor, an active shield and the revive dialog all
        // apply. The short wait lets the health bar and dialogs catch up.
        Ship.DecreaseDamage(damage);
        Do("wait 0.05");
    }

    [Fact]
    public void ShopNowStocksUpToFiveItemsForCoinsElseOffersACoinPack()
    {
        Open(1, 1100);
        // Six clicks against a five-item cap. The sixth must change nothing: the count stays 5 and
        // the price label reads "Max".
        Do("click BuyMagnet", "click BuyMagnet", "click BuyMagnet", "click BuyMagnet", "click BuyMagnet", "click BuyMagnet");
        Assert.Equal(5, Shop.countMagnet);
        Assert.Equal("Max", Text("PriceMagnet"));
        // The five magnets cost 1075 in total, which leaves 25 saved coins, too few for a shield.
        Assert.Equal(1100 - 1075, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Do("click BuyShield");
        // With 25 coins the shield click offers the coin pack instead. When it is not paid, it
        // logs "not paid", shows the toast, and leaves both the count and the coins unchanged.
        Assert.Equal(0, Shop.countShield);
        Assert.Equal(25, ManagerGame.COIN);
        Assert.Contains(": not paid", Log.ToString());
        Assert.Contains("toast: not enough gold", Log.ToString());
        // Marks the next store purchase as paid, so the same click now completes the coin pack.
        UnityPurchasing.PayNextPurchase();
        Do("click BuyShield");
        // Either total is accepted after the pack is paid; the shop label must then match it.
        Assert.Contains(ManagerGame.COIN, new[] { 1025, 2025 });
        // D5 pads to five digits, so 1025 shows as "01025".
        Assert.Equal(ManagerGame.COIN.ToString("D5"), Text("ShopNowCoin"));
        Do("click btnStart");
        // The bought magnets carry into the level: HUD slot MagnetUtil4 shows the ship's _energy
        // sprite.
        Assert.Equal(Ship._energy, Obj("MagnetUtil4").GetComponent<Image>().sprite);
    }

    [Fact]
    public void PickupsUpgradeOrSwitchTheWeaponHealAndBoost()
    {
        Open(1);
        // The wait covers the fly-in, so the drops land on a ship that is in play.
        Do("click btnStart", "wait 1.5");
        AllWeapons w = Ship.AllWeapons[0];
        // An item of the weapon already fitted upgrades it instead of switching. The level goes to
        // 3 and the HUD sprite follows it.
        Drop(Data.ItemPrefabs[0]);
        Assert.Equal(3, Player.StatusUpdate);
        Assert.Equal(Ship._levelWeaponSprite, Ship.LevelWeapons[3].sprite);
        // Item 1 is a different weapon type, so the slot switches from Default to Ice.
        Drop(Data.ItemPrefabs[1]);
        Assert.True(w.Ice.activeSelf);
        Assert.False(w.Default.activeSelf);
        // After five upgrade pickups the level must sit at the ship's maxUpgradeWeapon, so it
        // stops there.
        for (int i = 0; i < 5; i++)
        {
            Drop(Data.ItemPrefabs[6]);
        }
        Assert.Equal(ShipManager.CollectionShip[0].maxUpgradeWeapon, Player.StatusUpdate);
        float health = Ship.healthBar.value;
        Hit(50);
        Drop(Data.ItemPrefabs[8]);
        // Worked example: 50 damage reduced by armor, then 20 healed by item 8. With armor 0.1
        // this is health − 45 + 20. The comparison is to 3 decimal places.
        Assert.Equal(health - 50 * (1 - ShipManager.CollectionShip[0].Armor) + 20, Ship.healthBar.value, 3);
        Drop(Data.ItemPrefabs[7]);
        // Item 7 turns super power on, and within 3 s it has turned off again.
        Assert.True(Player.bSupperPower);
        Do("wait 3");
        Assert.False(Player.bSupperPower);
    }

    [Fact]
    public void SpecialItemsTakeTheirTimeRangeAndDamageFromTheSavedUpgrades()
    {
        // The upgrade levels are saved before the level opens. Each one picks an entry of its
        // upgrade table: shield 2, magnet 5, bomb 1.
        PlayerPrefs.SetInt("shieldupgrade", 2);
        PlayerPrefs.SetInt("magnetupgrade", 5);
        PlayerPrefs.SetInt("bombupgrade", 1);
        Open(1, 2000);
        SpecialItemManager items = Obj("SpecialItemManager").GetComponent<SpecialItemManager>();
        Do("click BuyShield", "click BuyMagnet", "click BuyDoubleCoin", "click BuyBom", "click btnStart", "wait 3", "drag 1 -3");

        // Using the shield spends the one bought, and the next hit costs no health.
        Do("click UseShield");
        Assert.Equal(0, Shop.countShield);
        float health = Ship.healthBar.value;
        Hit(50);
        Assert.Equal(health, Ship.healthBar.value);
        // Waits out the time of shield upgrade 2, plus a 0.2 s margin. After that, hits hurt
        // again.
        Do("wait " + (items.ShieldUpgrade[2].timeUsing + 0.2f));
        health = Ship.healthBar.value;
        Hit(50);
        Assert.True(Ship.healthBar.value < health);

        Do("drag -1 -3", "click UseMagnet");
        Assert.True(Ship.bMagnet);
        // The magnet range comes from entry 5 of MagnetUpgrade, matching the saved
        // "magnetupgrade".
        Assert.Equal(items.MagnetUpgrade[5].range, Ship.RangeMagnet);
        int gold = Ship.goldCount;
        // The coin is placed 2 units to the side. Its being collected within a second shows the
        // magnet pulled it in.
        Drop(Gold, 2);
        Do("wait 1");
        Assert.Equal(gold + 1, Ship.goldCount);
        Do("wait " + items.MagnetUpgrade[5].timeUsing);
        Assert.False(Ship.bMagnet);

        Do("drag 1 -3", "click UseDoubleCoin");
        Drop(Gold);
        // Under double coin one gold coin counts 2, so the count goes from gold + 1 to gold + 3.
        Assert.Equal(gold + 3, Ship.goldCount);

        Do("drag -1 -3");
        // Each chicken's health is recorded before the bomb. The check uses "<=" because other
        // damage may land during the 0.1 s as well.
        Enemy[] enemies = Tagged(Tags.chicken).Select(o => o.GetComponent<Enemy>()).ToArray();
        int[] before = enemies.Select(e => e.Health).ToArray();
        Do("click UseBom", "wait 0.1");
        Assert.NotEmpty(enemies);
        for (int i = 0; i < enemies.Length; i++)
        {
            Assert.True(enemies[i].Health <= before[i] - items.BombUpgrade[1].damage);
        }
        // The bomb also clears enemy bullets, and its NuclearBom effect is gone after a second.
        Assert.Empty(Tagged(Tags.bulletenemy));
        Do("wait 1");
        Assert.False(Ship.NuclearBom.activeSelf);
    }

    [Fact]
    public void OnADeviceWithACommaDecimalTheItemShipAndLevelFilesReadAsWritten()
    {
        // de-DE writes decimals with a comma. Setting it on this thread before Open makes the
        // item, ship and level data load under that culture, and the asserts require the written
        // decimals.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Open(1, 0);
        SpecialItemManager items = Obj("SpecialItemManager").GetComponent<SpecialItemManager>();
        Assert.Equal(1.5f, items.MagnetUpgrade[0].range);
        Assert.Equal(3.5f, items.ShieldUpgrade[1].timeUsing);
        Assert.Equal(0.1f, ShipManager.CollectionShip[0].Armor);
        Assert.Equal(0.3f, Obj("Levelmanager").GetComponent<LevelManager>().Wave[0].ListOrbit[0].timeDelay);
    }

    [Fact]
    public void PauseStopsTimeResumeHidesItQuitAndRestartAskFirst()
    {
        Open(1);
        Do("click btnStart", "wait 2", "click btnPause");
        Assert.True(Shown("MenuPause"));
        // Pausing sets timeScale to 0, and resuming restores it to 1.
        Assert.Equal(0, Time.timeScale);
        Do("click PauseSound", "click PauseMoveType2");
        // PauseSound saves 1 under audio_offsound, and PauseMoveType2 turns on
        // ManagerGame.TouchMore, the relative drag mode.
        Assert.Equal(1, PlayerPrefs.GetInt(Tags.audio_offsound));
        Assert.True(Shown("PauseSoundOff"));
        Assert.True(ManagerGame.TouchMore);
        Do("click PauseResume", "wait 1");
        Assert.False(Shown("MenuPause"));
        Assert.Equal(1, Time.timeScale);

        // Both Home and Restart ask for confirmation first. Cancel closes only the question and
        // leaves the pause menu open.
        Do("click btnPause", "click PauseHome", "click QuitCancel", "wait 0.1");
        Assert.True(Shown("MenuPause"));
        Assert.False(Shown("MenuQuit"));
        Do("click PauseRestart", "click RestartCancel", "wait 0.1");
        Assert.True(Shown("MenuPause"));
        Assert.False(Shown("MenuRestart"));
        // The old Player is kept so a new instance after RestartOk shows the level was reloaded.
        Player first = Ship;
        Do("click PauseRestart", "click RestartOk", "wait 0.5");
        Assert.NotEqual(first, Ship);
        Assert.True(Shown("btnStart"));
        // Confirming Home leaves the level for the Map scene.
        Do("click btnPause", "click PauseHome", "click QuitOk", "wait 0.5");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WithoutAPaidReviveTheCountdownEndsInTheLoseDialog()
    {
        Open(1, 10);
        Do("click btnStart", "wait 1.5");
        // One gold coin is collected before death, so the lose screen shows 1 and the saved total
        // becomes 10 + 1 = 11.
        Drop(Gold);
        Hit(1000);
        Assert.Equal("5", Text("txtReviveTime"));
        // ReviveBuy without a paid purchase does nothing: the countdown keeps running, 5 then 4,
        // and health stays 0.
        Do("wait 1", "click ReviveBuy");
        Assert.Equal("4", Text("txtReviveTime"));
        Assert.Equal(0, Ship.healthBar.value);
        // The wait runs past the rest of the countdown, after which the revive dialog gives way to
        // the lose dialog.
        Do("wait 6");
        Assert.False(Ship.DialogRevive.activeSelf);
        Assert.True(Ship.DialogLose.activeSelf);
        Assert.Equal("1", Ship.txtTotalCoinLose.text);
        Assert.Equal(11, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal(Ship.txtTotalScoreLose.text, PlayerPrefs.GetInt(Tags.prefs_high_score).ToString());
        // After the lose restart, an interstitial entry must appear in the log.
        Do("wait 2", "click LoseRestart", "wait 0.5");
        Assert.True(Shown("btnStart"));
        Assert.Contains("interstitial", Log.ToString());
    }

    [Fact]
    public void APaidReviveBringsTheShipBackAndASecondDeathLosesAtOnce()
    {
        Open(1, 10);
        Do("click btnStart", "wait 1.5");
        Drop(Gold);
        Hit(1000);
        UnityPurchasing.PayNextPurchase();
        Do("click ReviveBuy");
        // A paid revive refills health to 100 and turns the shield on, so the next lethal hit is
        // absorbed.
        Assert.False(Ship.DialogRevive.activeSelf);
        Assert.Equal(100, Ship.healthBar.value);
        Assert.True(Ship.Shield.activeSelf);
        Hit(1000);
        Assert.Equal(100, Ship.healthBar.value);
        // After 3.3 s the shield has ended. A second lethal hit then goes straight to the lose
        // dialog, with no further revive offer.
        Do("wait 3.3");
        Hit(1000);
        Assert.True(Ship.DialogLose.activeSelf);
        Assert.False(Ship.DialogRevive.activeSelf);
        // The collected gold coin is still banked on this path: 10 + 1.
        Assert.Equal(11, PlayerPrefs.GetInt(Tags.prefs_total_coin));
    }

    [Fact]
    public void AWatchedAdRevivesWithHealth30()
    {
        Open(1);
        Do("click btnStart", "wait 1.5");
        Hit(1000);
        Do("click ReviveAd");
        Assert.False(Ship.DialogRevive.activeSelf);
        // An ad revive restores only 30 health, and it gives control back at once.
        Assert.Equal(30, Ship.healthBar.value);
        Assert.True(Ship.allowControll);
    }

    [Fact]
    public void AWatchedAdDoublesTheWinCoins()
    {
        Open(1);
        Do("click btnStart", "wait 1.5");
        Drop(Gold);
        // The win is triggered directly. The 10 s wait lets the coin tally finish before it is
        // read.
        Ship.ShowWin();
        Do("wait 10");
        int won = int.Parse(Ship.txtTotalCoinWin.text);
        // ManagerGame.COIN equals the coins won here, so the level started from 0.
        Assert.Equal(won, ManagerGame.COIN);
        Do("click WinX2", "wait 5");
        Assert.Equal((2 * won).ToString(), Ship.txtTotalCoinWin.text);
        // WinX2 doubles both the shown and the saved total, then hides itself.
        Assert.Equal(2 * won, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.False(Shown("WinX2"));
    }
}
