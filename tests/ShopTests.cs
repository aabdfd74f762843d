// The Shop scene's jobs: arrival, ships (browse, upgrade, colour, buy, trial), items, coin packs, leaving.
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityAndroid.UtilLib;
using Utilities;
using Xunit;

public class ShopTests : World
{
    /// <summary>A returning player with these coins opens the Shop (from Home).</summary>
    static void Enter(int coins)
    {
        PlayerPrefs.SetInt(Tags.prefs_total_coin, coins);
        ManagerGame.BACK_SCENE_NAME = "Home";
        ManagerGame.SCENE_NAME = "Shop";
        SceneManager.LoadScene("Shop");
        Do("wait 0.5");
    }

    static bool Interactable(string name) => Obj(name).GetComponent<Button>().interactable;
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a key never set, which these tests read as locked, unbought
    /// or not started.
    /// </summary>
    static int Pref(string key) => PlayerPrefs.GetInt(key);

    [Fact]
    public void ArrivalShowsTheSavedShipCoinsAndHint()
    {
        // Ship 0's saved colour 2 must pick the sprite "ship0 colour 2", and the tutorial flag
        // must bring up the upgrade hint.
        PlayerPrefs.SetInt(Tags.prefs_color_ship + "0", 2);
        Tutorial.StartTutorial = true;
        Enter(1000);

        Assert.True(Shown("ShipImage0"));
        Assert.Equal("ship0 colour 2", Obj("ShipImage0").GetComponent<Image>().sprite.name);
        Assert.Equal("01000", Text("TotalCoin"));
        Assert.True(Shown("star1") && !Shown("star2"));
        Assert.True(Shown("power0") && !Shown("power1"));
        Assert.Equal("600", Text("priceUpgradetext"));
        Assert.True(Interactable("Upgrade"));
        Assert.True(Shown("tutUpgradeShip"));
        Assert.True(Shown("newWarning"));
        // Arrival itself is expected to write ship 1's upgrade level as 4.
        Assert.Equal(4, Pref(Tags.prefs_currentupgrade_ship + "1"));
    }

    [Fact]
    public void BrowsingSelectsOwnedShipsAndOffersLockedOnes()
    {
        PlayerPrefs.SetInt(Tags.prefs_unlock_ship + "1", 1);
        Enter(1000);
        // Next lands on owned ship 1 and selects it; a second Next reaches locked ship 2, where
        // Upgrade opens the buy menu and lastSelected keeps 1.
        Do("click Next");

        Assert.True(Shown("ShipImage1") && !Shown("ShipImage0"));
        Assert.False(Shown("lockShip") || Shown("newWarning"));
        Assert.Equal(1, Pref(Tags.prefs_selected_ship));
        Assert.Equal("3000", Text("priceUpgradetext"));

        Do("click Next", "click Upgrade");
        Assert.True(Shown("lockShip"));
        Assert.True(Shown("MenuBuyShip"));
        Assert.Equal("40000", Text("price"));
        Assert.Equal("2.99$", Text("priceIAPtxt"));
        Assert.Equal(1, ShipManager.lastSelected);
    }

    [Fact]
    public void UpgradePaysWithEnoughCoinsOnly()
    {
        Enter(1000);
        // 1000 coins pay the 600 upgrade, leaving 400; the next price is 1200, so the second click
        // changes nothing.
        Do("click Upgrade");

        Assert.Equal(400, Pref(Tags.prefs_total_coin));
        Assert.Equal("00400", Text("TotalCoin"));
        Assert.Equal(1, Pref(Tags.prefs_currentupgrade_ship + "0"));
        Assert.Equal(24, ShipManager.CollectionShip[0].BasePower);
        Assert.True(Shown("power1"));
        Assert.Equal("1200", Text("priceUpgradetext"));

        Do("click Upgrade");
        Assert.Equal(400, Pref(Tags.prefs_total_coin));
        Assert.Equal(1, Pref(Tags.prefs_currentupgrade_ship + "0"));
    }

    [Fact]
    public void RecolourIsSavedPerShip()
    {
        PlayerPrefs.SetInt(Tags.prefs_unlock_ship + "1", 1);
        Enter(0);
        // Each ship keeps its own colour key: ship 0 ends with 2 and ship 1 with 1.
        Do("click Colour2", "click Next", "click Colour1");

        Assert.Equal(2, Pref(Tags.prefs_color_ship + "0"));
        Assert.Equal(1, Pref(Tags.prefs_color_ship + "1"));
        Assert.Equal("ship1 colour 1", Obj("ShipImage1").GetComponent<Image>().sprite.name);
        Assert.Equal(100f, Obj("Tick").GetComponent<RectTransform>().anchoredPosition.x);
    }

    [Fact]
    public void BuyingAShipWithCoinsAsksFirst()
    {
        Enter(30000);
        // Ship 1 costs 25000 here: cancelling keeps 30000, buying leaves 5000 and unlocks it.
        Do("click Next", "click Upgrade", "click BuyWithCoins", "cancel");
        Assert.Equal(30000, Pref(Tags.prefs_total_coin));

        Do("click BuyWithCoins", "buy");
        Assert.Equal(5000, Pref(Tags.prefs_total_coin));
        Assert.Equal("05000", Text("TotalCoin"));
        Assert.Equal(1, Pref(Tags.prefs_unlock_ship + "1"));
        Assert.False(Shown("MenuBuyShip") || Shown("lockShip"));
        Assert.Equal("3000", Text("priceUpgradetext"));
    }

    [Fact]
    public void BuyingAShipWithTooFewCoinsIsRefused()
    {
        Enter(20000);
        // 20000 is below that price, so the button is disabled, no dialog waits and nothing is
        // saved.
        Do("click Next", "click Upgrade", "click BuyWithCoins", "buy");

        Assert.False(Interactable("BuyWithCoins"));
        Assert.Null(ToastAndroid.PendingDialog);
        Assert.Equal(20000, Pref(Tags.prefs_total_coin));
        Assert.Equal(0, Pref(Tags.prefs_unlock_ship + "1"));
    }

    [Fact]
    public void TrialLastsThreeRunsThenExpires()
    {
        Enter(0);
        // Starting a trial on ship 1 selects it with three runs; the runs left shown are three
        // minus the saved count of runs used.
        Do("click Next", "click Upgrade", "click Trial");
        Assert.Equal("3", Text("totaltrialtxt"));
        Assert.False(Shown("lockShip") || Shown("MenuBuyShip"));
        Assert.Equal(1, Pref(Tags.prefs_start_trial_ship + "1"));
        Assert.Equal(1, Pref(Tags.prefs_selected_ship));

        // each level run on the trial ship counts one (Player.Awake)
        PlayerPrefs.SetInt(Tags.prefs_total_trial_ship + "1", 1);
        // One run used shows 2 left; three used expire the trial, relock the ship and log the
        // expiry toast.
        Enter(0);
        Assert.True(Shown("trialGameobject"));
        Assert.Equal("2", Text("totaltrialtxt"));

        PlayerPrefs.SetInt(Tags.prefs_total_trial_ship + "1", 3);
        Enter(0);
        Assert.True(Shown("expireTrial") && Shown("lockShip"));
        Assert.False(Shown("trialGameobject"));
        Assert.Contains("toast: s_expired", Log.ToString());
    }

    [Fact]
    public void ItemUpgradesPayTheLevelPriceUpToTen()
    {
        // Magnet level 9 with 4000 coins: the last level costs 3500, leaving 500, shows MAX and
        // disables the button.
        PlayerPrefs.SetInt("magnetupgrade", 9);
        Enter(4000);
        Do("click Item", "click UpgradeMagnet");
        Assert.Equal(500, Pref(Tags.prefs_total_coin));
        Assert.Equal(10, Pref("magnetupgrade"));
        Assert.Equal("MAX", Text("MagnetPrice"));
        Assert.True(Shown("magnet9"));
        Assert.False(Interactable("UpgradeMagnet"));

        // Bomb level 0 costs 200, taking 500 to 300, then shows the next price, 300.
        Do("click UpgradeBomb");
        Assert.Equal(300, Pref(Tags.prefs_total_coin));
        Assert.Equal("00300", Text("TotalCoin"));
        Assert.Equal(1, Pref("bombupgrade"));
        Assert.True(Shown("bomb0") && !Shown("bomb1"));
        Assert.Equal("300", Text("BombPrice"));
    }

    [Fact]
    public void MoneyPurchasesGiveOnlyWhenPaid()
    {
        Enter(100);
        // Without PayNextPurchase the ship and coin-pack buys give nothing; after it, Coins7000
        // adds 7000 to the 100.
        Do("click Next", "click Upgrade", "click BuyWithMoney", "click CloseBuy", "click Coin", "click Coins1000");
        Assert.Equal(0, Pref(Tags.prefs_unlock_ship + "1"));
        Assert.Equal(100, Pref(Tags.prefs_total_coin));

        UnityPurchasing.PayNextPurchase();
        Do("click Coins7000");
        Assert.Equal(7100, Pref(Tags.prefs_total_coin));
        Assert.Equal("07100", Text("TotalCoin"));
    }

    [Fact]
    public void TabsSwitchPanelsAndLeavingGoesBack()
    {
        // Each tab shows its panel and hides the previous one; Escape goes to whatever
        // BACK_SCENE_NAME holds.
        Enter(0);
        Do("click Item");
        Assert.True(Shown("ITEM") && !Shown("Carries"));
        Do("click Coin");
        Assert.True(Shown("COIN") && !Shown("ITEM"));
        Do("click Shop");
        Assert.True(Shown("Carries") && !Shown("COIN"));

        ManagerGame.BACK_SCENE_NAME = "Map";
        Do("key escape", "wait 0.5");
        Assert.Equal("Map", SceneManager.GetActiveScene().name);
    }
}
