// The Home screen's jobs, driven from the start with the player's input lines.
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Utilities;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// PlayerPrefs are seeded before the first Do call so the screen reads them on arrival. Do feeds
/// input lines (wait, click, tap, key), and the assertions read scene objects, PlayerPrefs and the
/// text log.
/// </summary>
public class HomeTests : World
{

    /// <summary>
    /// Reads the mute flag of the AudioSource on the named object, which shows whether the saved
    /// sound or music setting was applied.
    /// </summary>
    static bool Muted(string source) => Obj(source).GetComponent<AudioSource>().mute;

    /// <summary>
    /// Counts every interstitial line logged since the test began, so the value is cumulative: the
    /// daily bonus test expects 1 after the first collect and 2 after reopening.
    /// </summary>
    int Interstitials => Regex.Matches(Log.ToString(), @"\[Ads\] interstitial").Count;

    [Fact]
    public void ArrivalGivesStarterCoinsAndAppliesSavedSettings()
    {
        PlayerPrefs.SetInt(Tags.audio_offsound, 1);
        PlayerPrefs.SetInt(Tags.audio_offmusic, 1);
        PlayerPrefs.SetInt("SelectedMoveType", 1);
        // The panels appear in stages: HeadUI by 0.2 s, BottomUI by 0.4 s and MidUI by 0.7 s.
        Do("wait 0.2");
        Assert.True(Shown("HeadUI"));
        Assert.False(Shown("BottomUI"));
        Do("wait 0.2");
        Assert.True(Shown("BottomUI"));
        Assert.False(Shown("MidUI"));
        Do("wait 0.3");
        Assert.True(Shown("MidUI"));
        // A fresh save gets 500 starter coins and the bonusgold flag. The coin label is padded to
        // five digits, so 500 shows as "00500".
        Assert.Equal(500, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal(1, PlayerPrefs.GetInt("bonusgold"));
        Assert.Equal("00500", Text("CoinText"));
        Assert.Equal("00000", Text("HighScoreText"));
        Assert.True(Muted("clickeffect2") && Muted("mainmusic2"));
        Assert.True(Obj("SoundOff").activeSelf && Obj("MusicOff").activeSelf);
        // A saved SelectedMoveType of 1 turns TouchMore on.
        Assert.True(ManagerGame.TouchMore);
    }

    [Fact]
    public void LuckyBoxGivesCoinsThenLocks()
    {
        // By 2 s the daily bonus has opened by itself, so it is closed before the lucky box is
        // tapped.
        Do("wait 2", "click CloseDaily", "tap TapLuckyBox");
        Assert.True(Shown("LuckyBox"));
        Do("wait 1", "tap TapBox2", "wait 1.5");
        Assert.False(Shown("TapBox1") || Shown("TapBox3"));
        Assert.True(Shown("RewardBox2"));
        int reward = int.Parse(Text("CoinReward2"));
        // The reward is a multiple of 50 from 50 to 350.
        Assert.InRange(reward, 50, 350);
        Assert.Equal(0, reward % 50);
        // At 1.5 s after the tap the coins are not yet credited. They land within the next 2.5 s
        // in the bank, in PlayerPrefs and on the label together.
        Assert.Equal(500, ManagerGame.COIN);
        Do("wait 2.5");
        Assert.Equal(500 + reward, ManagerGame.COIN);
        Assert.Equal(500 + reward, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal((500 + reward).ToString("D5"), Text("CoinText"));
        // The reward box ends at the coin bar's position.
        Assert.Equal(Obj("RewardBox2").transform.position, Obj("CoinBar").transform.position);
        Assert.True(Shown("MenuTime"));
        // The countdown must be close to a full day: 24 h is 86400 s, less the few seconds the
        // test has run.
        int left = int.Parse(Text("Hours")) * 3600 + int.Parse(Text("Minutes")) * 60 + int.Parse(Text("Seconds"));
        Assert.InRange(left, 86000, 86400);
        Assert.True(PlayerPrefs.HasKey("lastopenbox"));
        Do("tap TapCloseBox", "wait 1.1");
        Assert.False(Shown("LuckyBox"));
    }

    [Fact]
    public void LuckyBoxStaysLockedADayAfterAClaim()
    {
        // A claim one hour ago keeps the box locked. No coins are added, and the hours read 22
        // because 24 h − 1 h − a few seconds gives 22:59:xx.
        PlayerPrefs.SetString("lastopenbox", DateTime.Now.AddHours(-1).ToString());
        Do("wait 2", "click CloseDaily", "tap TapLuckyBox", "wait 1", "tap TapBox1", "wait 4");
        Assert.Equal(500, ManagerGame.COIN);
        Assert.Equal("22", Text("Hours"));
    }

    [Fact]
    public void DailyBonusOpensByItselfAndGivesOnceADay()
    {
        // The bonus view is still hidden at 1.4 s and open by 2.1 s. Day 1 pays 200, so 500 + 200
        // = 700.
        Do("wait 1.4");
        Assert.False(Shown("DailyBonusView"));
        Do("wait 0.7", "click Collect");
        Assert.Equal(700, ManagerGame.COIN);
        Assert.Equal(700, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal(1, PlayerPrefs.GetInt("DaysCount"));
        Assert.Equal(DateTime.Now.ToLongDateString(), PlayerPrefs.GetString("LastGiftDateTime"));
        Assert.True(Shown("Day1Collected"));
        Assert.Equal(1, Interstitials);
        // A second collect on the same day adds nothing.
        Do("click Collect");
        Assert.Equal(700, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal(1, PlayerPrefs.GetInt("DaysCount"));
        Do("click CloseDaily", "tap TapDailyBonus");
        Assert.True(Shown("DailyBonusView"));
        Assert.Equal(2, Interstitials);
    }

    [Fact]
    public void DailyBonusAfterYesterdayGivesTheNextDay()
    {
        PlayerPrefs.SetInt(Tags.prefs_total_coin, 1000);
        PlayerPrefs.SetInt("DaysCount", 1);
        // Yesterday's claim on day 1 makes today day 2, which pays 300: 1000 + 300 = 1300.
        PlayerPrefs.SetString("LastGiftDateTime", DateTime.Now.AddDays(-1).ToLongDateString());
        Do("wait 2.2", "click Collect");
        Assert.Equal(1300, PlayerPrefs.GetInt(Tags.prefs_total_coin));
        Assert.Equal("01300", Text("CoinText"));
        Assert.Equal(2, PlayerPrefs.GetInt("DaysCount"));
    }

    [Fact]
    public void ADailyBonusClaimIsStillReadAfterTheDeviceLanguageChanges()
    {
        // The claim is written under de-DE and read after switching to en-US. Going to the map and
        // back must not reopen the bonus, and DaysCount stays 1.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        Do("wait 2.2", "click Collect", "click CloseDaily");
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
        Do("tap TapPlay", "wait 1", "click home", "wait 2.2");
        Assert.False(Shown("DailyBonusView"));
        Do("tap TapDailyBonus");
        Assert.True(Shown("Day1Collected"));
        Assert.Equal(1, PlayerPrefs.GetInt("DaysCount"));
    }

    [Fact]
    public void SettingsSaveAndApply()
    {
        Do("wait 2", "click CloseDaily", "tap TapSettings");
        Assert.True(Shown("MenuSetting"));
        Do("click Sound", "click Music", "click MoveType2");
        Assert.Equal(1, PlayerPrefs.GetInt(Tags.audio_offsound));
        Assert.Equal(1, PlayerPrefs.GetInt(Tags.audio_offmusic));
        Assert.True(Muted("clickeffect2") && Muted("mainmusic2"));
        Assert.True(Obj("SoundOff").activeSelf && Obj("MusicOff").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedMoveType"));
        Assert.True(ManagerGame.TouchMore);
        Do("click Sound", "click MoveType1");
        Assert.Equal(0, PlayerPrefs.GetInt(Tags.audio_offsound));
        Assert.False(Muted("clickeffect2"));
        Assert.False(ManagerGame.TouchMore);
        // Leaderboard and Facebook only log messages here. Done closes the settings within 1.1 s.
        Do("click Leaderboard", "click Facebook", "click Done", "wait 1.1");
        Assert.Contains("toast: sound off", Log.ToString());
        Assert.Contains("toast: music off", Log.ToString());
        Assert.Contains("toast: sound on", Log.ToString());
        Assert.Contains("leaderboard missing", Log.ToString());
        Assert.Contains("share the app", Log.ToString());
        Assert.False(Shown("MenuSetting"));
    }

    [Fact]
    public void RateMoreGamesAndEscapeQuits()
    {
        // Escape does not request quitting while the daily bonus is open; after it is closed,
        // escape does.
        Do("wait 2", "key escape");
        Assert.False(Host.QuitRequested);
        Do("click CloseDaily", "tap TapRate", "click MoreGame2");
        Assert.Contains("rate the app", Log.ToString());
        Assert.Contains("open store page com.example.game2", Log.ToString());
        Do("key escape");
        Assert.True(Host.QuitRequested);
    }

    [Theory]
    [InlineData("TapPlay", "Map", 0)]
    [InlineData("TapShop", "Shop", 1)]
    public void LeavingHomeLoadsTheSceneThroughTheLoadingObject(string tap, string scene, int interstitials)
    {
        Do("wait 2", "click CloseDaily");
        GameObject loading = Obj("Loading");
        // The scene names are set and Loading is shown at once, but the active scene only changes
        // after the following short wait.
        Do("tap " + tap);
        Assert.True(loading.activeSelf);
        Assert.Equal(scene, ManagerGame.SCENE_NAME);
        Assert.Equal("Home", ManagerGame.BACK_SCENE_NAME);
        Assert.Equal(interstitials, Interstitials);
        Do("wait 0.1");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
