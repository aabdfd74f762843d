/*
 * Plays, stops and mutes the game's audio by string key from anywhere through static methods. The
 * first SoundManager to wake up becomes the lasting instance and copies its inspector-assigned
 * AudioSources into static fields, and any later copy destroys itself. Start then applies the mute
 * choices saved in PlayerPrefs. Muting is split into an effects group (OnSound/OffSound) and a
 * music group (OnMusic/OffMusic). The enemy effect methods spawn pooled prefabs instead of using
 * AudioSources, so the bOnSound flag is what silences them.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// The SoundManager that woke first; any later one destroys itself in Awake.
    /// </summary>
    public static SoundManager instance;
    /// <summary>
    /// Inspector slots; Awake copies them once into the static fields below, and the static methods
    /// only ever read the static copies.
    /// </summary>
    public AudioSource mainmusic2, gameplay_music2, bgmusic2_2, gameplay_level11_2, missile2, normalshoot2_2, normalshoot2, clickeffect2, heartbeat2;
    public AudioSource explosionboss2, explosionenemy2, getcoin2, lasereffect2, buycoin2, eatitem2, win_default2, gameover_default2, startgame2, coin_effect2, machine_gun2, power_charge2;
    public AudioSource impact_laser2, weap_apear2, warning_boss2, boss_shooting2, changecolor_2, changeship_2, electric_effect2, ultra_heavy_laser2;
    /// <summary>
    /// Static counterparts read by Play, Stop and the mute methods. They stay null until the first
    /// Awake, so static calls made before it cannot reach a source.
    /// </summary>
    static AudioSource mainmusic, gameplay_music, bgmusic2, gameplay_level11, missile, normalshoot2_, normalshoot, clickeffect, heartbeat, explosionboss, explosionenemy, getcoin, lasereffect, buycoin;
    static AudioSource eatitem, win_default, gameover_default, startgame, coin_effect, machine_gun, power_charge, impact_laser, weap_apear, warning_boss, boss_shooting, changecolor, changeship, electric_effect, ultra_heavy_laser;
    /// <summary>
    /// bOnSound gates the pooled enemy effect spawns; being static, both flags keep their state
    /// across scene loads.
    /// </summary>
    static bool bOnMusic = true; public static bool bOnSound = true;

    /// <summary>
    /// Prefabs spawned per enemy shot through SimplePool. They are not in the OffSound mute lists,
    /// so each spawn method checks bOnSound instead.
    /// </summary>
    public GameObject enemy_shoot_effect, enemy_shoot_effect2, enemy_shoot_effect3, enemy_shoot_effect4, enemy_shoot_effect5, enemy_laser_effect, enemy_missile_launch_effect;

    void Awake()
    {
        // Singleton check: only the first instance copies its sources into the static fields, so a
        // SoundManager placed in a later scene does not replace them.
        if (instance == null)
        {
            instance = this;
            // Keeps this object and its AudioSources alive across scene loads so the static
            // references stay valid.
            DontDestroyOnLoad(gameObject);
            // One-time copy: reassigning the inspector fields after Awake does not change what the
            // static methods play.
            mainmusic = mainmusic2;
            gameplay_music = gameplay_music2;
            normalshoot2_ = normalshoot2_2;
            normalshoot = normalshoot2;
            missile = missile2;
            clickeffect = clickeffect2;
            heartbeat = heartbeat2;
            explosionboss = explosionboss2;
            explosionenemy = explosionenemy2;
            getcoin = getcoin2;
            lasereffect = lasereffect2;
            buycoin = buycoin2;
            eatitem = eatitem2;
            win_default = win_default2;
            gameover_default = gameover_default2;
            startgame = startgame2;
            coin_effect = coin_effect2;
            machine_gun = machine_gun2;
            power_charge = power_charge2;
            impact_laser = impact_laser2;
            weap_apear = weap_apear2;
            warning_boss = warning_boss2;
            boss_shooting = boss_shooting2;
            bgmusic2 = bgmusic2_2;
            gameplay_level11 = gameplay_level11_2;
            changecolor = changecolor_2;
            changeship = changeship_2;
            electric_effect = electric_effect2;
            ultra_heavy_laser = ultra_heavy_laser2;


        }
        else
        {
            // A duplicate removes its whole GameObject, and its own AudioSources with it.
            Destroy(gameObject);
        }


    }
    void Start()
    {
        // GetInt returns 0 for a missing key, so a fresh install starts with music and sound on;
        // only a stored 1 mutes.
        if (PlayerPrefs.GetInt(Tags.audio_offmusic) == 1)
        {
            OffMusic();
        }
        if (PlayerPrefs.GetInt(Tags.audio_offsound) == 1)
        {
            OffSound();
        }
    }
    /// <summary>
    /// Runs the first branch whose key matches; an unknown key does nothing, and a null key throws
    /// on CompareTo. It does not read bOnSound: muted sources still start playing, just silently.
    /// </summary>
    public static void Play(string key)
    {

      

        if(key.CompareTo(Tags.audio_missile) == 0)
        {
            missile.Play();
        }
        else if (key.CompareTo(Tags.audio_shoot) == 0)
        {
            normalshoot.Play();
        }
        else if (key.CompareTo(Tags.audio_shoot2) == 0)
        {
            normalshoot2_.Play();
        }
        else if (key.CompareTo(Tags.audio_startgame) == 0)
        {  
            // startgame and gameplay_music are the two sources this method allows to be
            // unassigned.
            if(startgame != null)
                startgame.Play();
        }
        else if (key.CompareTo(Tags.audio_click) == 0)
        {
            clickeffect.Play();
        }
        else if (key.CompareTo(Tags.audio_heartbeat) == 0)
        {
            heartbeat.Play();
        }
        else if (key.CompareTo(Tags.audio_explosionboss) == 0)
        {
            explosionboss.Play();
        }
        else if (key.CompareTo(Tags.audio_explosionenemy) == 0)
        {
            explosionenemy.Play();
        }
        else if (key.CompareTo(Tags.audio_getcoin) == 0)
        {
            getcoin.Play();
        }
        else if (key.CompareTo(Tags.audio_laser) == 0)
        {
            lasereffect.Play();
        }
        else if (key.CompareTo(Tags.audio_buycoin) == 0)
        {
            buycoin.Play();
        }
        else if (key.CompareTo(Tags.audio_eatitem) == 0)
        {
            eatitem.Play();
        }
        else if (key.CompareTo(Tags.audio_win) == 0)
        {
            win_default.Play();
        }
        else if (key.CompareTo(Tags.audio_gameplay) == 0)
        {
            if (gameplay_music != null)
                gameplay_music.Play();
            
        }
        else if (key.CompareTo(Tags.audio_main) == 0)
        {
            mainmusic.Play();
        }
        else if (key.CompareTo(Tags.audio_gameover) == 0)
        {
            gameover_default.Play();
        }
        else if (key.CompareTo(Tags.audio_coineffect) == 0)
        {
            coin_effect.Play();
        }
        else if (key.CompareTo(Tags.audio_machinegun) == 0)
        {
            machine_gun.Play();
        }
        else if (key.CompareTo(Tags.audio_power_charge) == 0)
        {
            power_charge.Play();
        }
        else if (key.CompareTo(Tags.audio_impact_laser) == 0)
        {
            impact_laser.Play();
        }
        else if (key.CompareTo(Tags.audio_weap_apear) == 0)
        {
            weap_apear.Play();
        }
        else if (key.CompareTo(Tags.audio_warning_boss) == 0)
        {
            warning_boss.Play();
        }
        else if (key.CompareTo(Tags.audio_boss_shooting) == 0)
        {
            boss_shooting.Play();
        }
        else if (key.CompareTo(Tags.audio_main2) == 0)
        {
            bgmusic2.Play();
        }
        else if (key.CompareTo(Tags.audio_gameplay2) == 0)
        {
            gameplay_level11.Play();
        }
        else if (key.CompareTo(Tags.audio_changecolor) == 0)
        {
            changecolor.Play();
        }
        else if (key.CompareTo(Tags.audio_changeship) == 0)
        {
            changeship.Play();
        }
        else if (key.CompareTo(Tags.audio_electric) == 0)
        {
            electric_effect.Play();
        }
        else if (key.CompareTo(Tags.audio_ultra_heavy_laser) == 0)
        {
            ultra_heavy_laser.Play();
        }
    }

    /// <summary>
    /// Covers a subset of the keys Play accepts; a key not listed here, such as the missile or
    /// explosion keys, passes through without effect.
    /// </summary>
    public static void Stop(string key)
    {

        if (key.CompareTo(Tags.audio_heartbeat) == 0)
        {
            heartbeat.Stop();
        }
        else if (key.CompareTo(Tags.audio_laser) == 0)
        {
            lasereffect.Stop();
        }
        else if (key.CompareTo(Tags.audio_gameplay) == 0)
        {
            gameplay_music.Stop();
        }
        else if (key.CompareTo(Tags.audio_main) == 0)
        {
            mainmusic.Stop();
        }
        else if (key.CompareTo(Tags.audio_coineffect) == 0)
        {
            coin_effect.Stop();
        }

            else if (key.CompareTo(Tags.audio_machinegun) == 0)
        {
            machine_gun.Stop();
        }
        else if (key.CompareTo(Tags.audio_power_charge) == 0)
        {
            power_charge.Stop();
        }
        else if (key.CompareTo(Tags.audio_weap_apear) == 0)
        {
            weap_apear.Stop();
        }
        else if (key.CompareTo(Tags.audio_main2) == 0)
        {
            bgmusic2.Stop();
        }
        else if (key.CompareTo(Tags.audio_gameplay2) == 0)
        {
            gameplay_level11.Stop();
        }
        else if (key.CompareTo(Tags.audio_changecolor) == 0)
        {
            changecolor.Stop();
        }
        else if (key.CompareTo(Tags.audio_changeship) == 0)
        {
            changeship.Stop();
        }
        else if (key.CompareTo(Tags.audio_electric) == 0)
        {
            electric_effect.Stop();
        }
        else if (key.CompareTo(Tags.audio_ultra_heavy_laser) == 0)
        {
            ultra_heavy_laser.Stop();
        }

    }
    /// <summary>
    /// Spawns at the world origin with no rotation; with sound off no instance is spawned at all,
    /// because muting the AudioSources does not reach these prefabs.
    /// </summary>
    public void PlayEnemyShot1()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_shoot_effect, Vector3.zero, Quaternion.identity);
        }
        
    }
    /// <summary>
    /// Same gate as PlayEnemyShot1, for the second prefab.
    /// </summary>
    public void PlayEnemyShot2()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_shoot_effect2, Vector3.zero, Quaternion.identity);
        }

    }
    public void PlayEnemyShot3()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_shoot_effect3, Vector3.zero, Quaternion.identity);
        }

    }

    public void PlayEnemyShot4()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_shoot_effect4, Vector3.zero, Quaternion.identity);
        }

    }

    public void PlayEnemyShot5()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_shoot_effect5, Vector3.zero, Quaternion.identity);
        }

    }

    /// <summary>
    /// Same bOnSound gate, for the enemy laser impact prefab.
    /// </summary>
    public void PlayEnemyImpactLaser()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_laser_effect, Vector3.zero, Quaternion.identity);
        }
    }

    /// <summary>
    /// Same bOnSound gate, for the missile launch prefab.
    /// </summary>
    public void PlayEnemyMissileLaunch()
    {
        if (bOnSound)
        {
            SimplePool.Spawn(enemy_missile_launch_effect, Vector3.zero, Quaternion.identity);
        }

    }
    
    // CHECK SOUNDS
    public static bool isPlay(string key)
    {
        // Only the main music key is tracked; any other key returns false even while its source is
        // playing.
        if (key.CompareTo(Tags.audio_main) == 0)
        {
            return mainmusic.isPlaying;
        }
        else
            return false;
    }
    public static void ChangeSoundVolume(float value)
    {
        
    }
    public static void ChangeMusicVolume(float value)
    {
      
    }

    /// <summary>
    /// Unmutes the effects group and sets bOnSound so the enemy prefabs spawn again. Music sources
    /// such as win_default and gameover_default belong to OnMusic. PlayerPrefs is not written here,
    /// so the next Start applies whatever is stored.
    /// </summary>
    public static void OnSound ()
    {
        normalshoot2_.mute = false;
        normalshoot.mute = false;
        missile.mute = false;
        if (startgame != null)
            startgame.mute = false;
        clickeffect.mute = false;
        heartbeat.mute = false;
        explosionboss.mute = false;
        explosionenemy.mute = false;
        getcoin.mute = false;
        lasereffect.mute = false;
        buycoin.mute = false;
        eatitem.mute = false;
        coin_effect.mute = false;
        machine_gun.mute = false;
        power_charge.mute = false;
        impact_laser.mute = false;
        weap_apear.mute = false;
        warning_boss.mute = false;
        boss_shooting.mute = false;
        changecolor.mute = false;
        changeship.mute = false;
        electric_effect.mute = false;
        bOnSound = true;
        ultra_heavy_laser.mute = false;
    }
    /// <summary>
    /// Mirror of OnSound; sources that are already playing keep running, only silenced.
    /// </summary>
    public static void OffSound()
    {
        normalshoot2_.mute = true;
        normalshoot.mute = true;
        missile.mute = true;
        if (startgame != null)
            startgame.mute = true;
        clickeffect.mute = true;
        heartbeat.mute = true;
        explosionboss.mute = true;
        explosionenemy.mute = true;
        getcoin.mute = true;
        lasereffect.mute = true;
        buycoin.mute = true;
        eatitem.mute = true;
        coin_effect.mute = true;
        machine_gun.mute = true;
        power_charge.mute = true;
        impact_laser.mute = true;
        weap_apear.mute = true;
        warning_boss.mute = true;
        boss_shooting.mute = true;
        changecolor.mute = true;
        changeship.mute = true;
        electric_effect.mute = true;
        bOnSound = false;
        ultra_heavy_laser.mute = true;
    }
    /// <summary>
    /// Unmutes the music group, which includes the win and game-over sources; gameplay_music is the
    /// only one checked for null.
    /// </summary>
    public static void OnMusic()
    {
        mainmusic.mute = false;
        win_default.mute = false;
        if (gameplay_music != null)
            gameplay_music.mute = false;
        gameover_default.mute = false;
        bgmusic2.mute = false;
        gameplay_level11.mute = false;
        bOnMusic = true;
    }
    /// <summary>
    /// Mirror of OnMusic; does not stop playback, so music resumes at its current position when
    /// unmuted.
    /// </summary>
    public static void OffMusic()
    {
        mainmusic.mute = true;
        win_default.mute = true;
        if (gameplay_music != null)
            gameplay_music.mute = true;
        gameover_default.mute = true;
        bgmusic2.mute = true;
        gameplay_level11.mute = true;
        bOnMusic = false;
    }
   
}
