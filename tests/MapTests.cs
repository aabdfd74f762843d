// The Map scene's jobs: arrival, choosing a level, the bonus level's countdown, scrolling
// the map, leaving it. Each test loads "Map" straight after the start, as Home's play button would.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Utilities;
using Xunit;

public class MapTests : World
{
    /// <summary>
    /// Sets the scene name the game tracks, loads the Map directly, then waits a tenth of a second
    /// before the test reads anything.
    /// </summary>
    static void Arrive()
    {
        ManagerGame.SCENE_NAME = "Map";
        SceneManager.LoadScene("Map");
        Do("wait 0.1");
    }

    /// <summary>
    /// Splits the captured log on newlines and counts the lines holding the text, so a test can
    /// require an event exactly once; "a x\nb\nc x" with "x" gives 2.
    /// </summary>
    static int Count(string log, string line)
    {
        return log.Split('\n').Count(l => l.Contains(line));
    }

    [Fact]
    public void ArrivalShowsCoinsScoreMusicAndUnlockedLevels()
    {
        // Coins and high score show padded to five digits: 1234 reads "01234" and 987 reads
        // "00987".
        ManagerGame.COIN = 1234;
        PlayerPrefs.SetInt(Tags.prefs_high_score, 987);
        PlayerPrefs.SetInt("unlock2", 1);
        PlayerPrefs.SetInt("unlock4", 1);
        MapManager.showrate = true;
        // Gameplay music is started so the test can check that arrival stops it and starts the
        // map's own track.
        Obj("gameplay_music2").GetComponent<AudioSource>().Play();
        Arrive();
        Assert.Equal("01234", Text("Cointxt"));
        Assert.Equal("00987", Text("HighScoretxt"));
        Assert.True(Obj("mainmusic2").GetComponent<AudioSource>().isPlaying);
        Assert.False(Obj("gameplay_music2").GetComponent<AudioSource>().isPlaying);
        for (int n = 1; n <= 30; n++)
        {
            // Level 1 has no unlock key set yet is expected open; each level's Open and Locked
            // objects must be exact opposites.
            bool open = n == 1 || n == 2 || n == 4;
            Assert.Equal(open, Obj("Open" + n).activeSelf);
            Assert.Equal(!open, Obj("Locked" + n).activeSelf);
        }
        // The log across both arrivals must hold the rate dialog once.
        Arrive();
        Assert.Equal(1, Count(Log.ToString(), "[Android] rate-the-app dialog"));
    }

    [Fact]
    public void TapOnAnOpenLevelLoadsItAndALockedLevelIsNotTappable()
    {
        PlayerPrefs.SetInt("unlock2", 1);
        Arrive();
        // A locked level's tap leaves SelectedLevel at 0, the value the world reset restores, and
        // shows no loading screen.
        Do("tap Locked3");
        Assert.Equal(0, LevelManager.SelectedLevel);
        Assert.False(Shown("Loading"));
        Do("tap Open2");
        Assert.Equal(2, LevelManager.SelectedLevel);
        // Open level n sets the next scene to "level" plus n.
        Assert.Equal("level2", ManagerGame.SCENE_NAME);
        Assert.True(Shown("Loading"));
    }

    [Fact]
    public void Level30OnlyShowsTheInDevelopmentToast()
    {
        PlayerPrefs.SetInt("unlock30", 1);
        Arrive();
        Do("tap Open30");
        Assert.Equal(30, LevelManager.SelectedLevel);
        // Level 30 is selected, but the next scene stays the Map.
        Assert.Equal("Map", ManagerGame.SCENE_NAME);
        Assert.False(Shown("Loading"));
        Assert.Contains("[Android] toast: in development", Log.ToString());
    }

    [Fact]
    public void Level20LogsBothSpecialEvents()
    {
        PlayerPrefs.SetInt("unlock20", 1);
        Arrive();
        Do("tap Open20");
        Assert.Equal(1, Count(Log.ToString(), "[Firebase] Play LevelSpecial=20"));
        Assert.Equal(1, Count(Log.ToString(), "[Firebase] Play S2=20"));
        Assert.Equal("level20", ManagerGame.SCENE_NAME);
    }

    [Fact]
    public void BonusLevel11IsLockedForADayAndCountsDown()
    {
        PlayerPrefs.SetInt("unlock11", 1);
        // Under the invariant culture World sets, a play one hour ago leaves 24h minus just over
        // 1h, so hours show 22.
        PlayerPrefs.SetString("lastplaybonus", DateTime.Now.AddHours(-1).ToString());
        Arrive();
        Assert.False(Shown("Open11"));
        Assert.True(Shown("Locked11"));
        Assert.True(Shown("TimeCountDown"));
        Assert.Equal("22", Text("hoursText"));
        // Time left in seconds, h*3600 + m*60 + s, must fall by exactly one after a one-second
        // wait.
        int left = int.Parse(Text("hoursText")) * 3600 + int.Parse(Text("minuteText")) * 60 + int.Parse(Text("secondsText"));
        Do("wait 1");
        Assert.Equal(left - 1, int.Parse(Text("hoursText")) * 3600 + int.Parse(Text("minuteText")) * 60 + int.Parse(Text("secondsText")));

        // A play a full day ago reopens the level and hides the countdown.
        PlayerPrefs.SetString("lastplaybonus", DateTime.Now.AddDays(-1).ToString());
        Arrive();
        Assert.True(Shown("Open11"));
        Assert.False(Shown("TimeCountDown"));
    }

    [Fact]
    public void DraggingScrollsTheMapWithinItsBounds()
    {
        Arrive();
        Transform map = Obj("Map").transform;
        Assert.Equal(CameraMovement.maxY, map.position.y, 3);
        // A two-unit downward drag puts the map about two units below maxY; after large drags and
        // a wait it rests at maxY or minY.
        Do("drag 0 -2");
        Assert.InRange(CameraMovement.maxY - map.position.y, 1.9f, 2.2f);
        Do("drag 0 10", "wait 0.5");
        Assert.Equal(CameraMovement.maxY, map.position.y, 3);
        Do("drag 0 -200", "wait 0.5");
        Assert.Equal(CameraMovement.minY, map.position.y, 3);
    }

    [Fact]
    public void HomeEscapeAndShopLeaveTheMap()
    {
        Arrive();
        // Home changes the active scene; Escape sets the tracked name to Home; Shop records the
        // Map as the back scene.
        Do("click home");
        Assert.Equal("Home", SceneManager.GetActiveScene().name);
        Arrive();
        Do("key escape");
        Assert.Equal("Home", ManagerGame.SCENE_NAME);
        Arrive();
        Do("click shop");
        Assert.Equal("Shop", ManagerGame.SCENE_NAME);
        Assert.Equal("Map", ManagerGame.BACK_SCENE_NAME);
    }
}
