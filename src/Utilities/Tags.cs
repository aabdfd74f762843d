/*
 * Holds string constants in three groups: GameObject tags, SoundManager sound keys and PlayerPrefs
 * keys. Scripts name these strings only through this class, so a tag, sound or saved value keeps
 * one spelling across all of them. A tag value must match a tag defined in the project exactly,
 * since Unity's CompareTag raises an error for a tag that is not defined.
 */
namespace Utilities
{
    /// <summary>
    /// The names shared between scripts and scenes; each value is the constant's own name, but for
    /// Unity's own "Player" tag and the "selectedship" key that MapManager also reads as a literal.
    /// </summary>
    public static class Tags
    {
        // GameObject tags.
        public const string Boss = "Boss";
        public const string BossPoint = "BossPoint";
        public const string Enemy = "Enemy";
        /// <summary>
        /// The value is matched letter for letter against the scene's tag, so any change here must
        /// be made to the tag in the project as well.
        /// </summary>
        public const string asteriod = "asteriod";
        public const string blackhole = "blackhole";
        public const string bullet_ice_player = "bullet_ice_player";
        public const string bullet_player = "bullet_player";
        public const string bullet_sin_player = "bullet_sin_player";
        public const string bullet_torque_enemy = "bullet_torque_enemy";
        public const string bulletenemy = "bulletenemy";
        public const string bulletenemy2 = "bulletenemy2";
        public const string chicken = "chicken";
        public const string coin = "coin";
        public const string item = "item";
        public const string laser_boss = "laser_boss";
        public const string laser_player = "laser_player";
        public const string lineEnemy = "lineEnemy";
        /// <summary>
        /// Pet1Controller finds the ship with FindWithTag and BulletEnemy detects it with
        /// CompareTag, both through this constant, so the ship object must carry this tag for
        /// either to work.
        /// </summary>
        public const string player = "Player";
        public const string rocket_enemy = "rocket_enemy";
        public const string rocket_player = "rocket_player";
        public const string ultra_laser_boss = "ultra_laser_boss";

        // SoundManager keys; each must differ from the others.
        public const string audio_boss_shooting = "audio_boss_shooting";
        public const string audio_buycoin = "audio_buycoin";
        public const string audio_changecolor = "audio_changecolor";
        public const string audio_changeship = "audio_changeship";
        public const string audio_click = "audio_click";
        public const string audio_coineffect = "audio_coineffect";
        public const string audio_eatitem = "audio_eatitem";
        /// <summary>
        /// ThunderWeaponController plays this through SoundManager.Play when it is enabled and
        /// stops it through SoundManager.Stop when it is disabled, so the same key must reach both
        /// calls.
        /// </summary>
        public const string audio_electric = "audio_electric";
        public const string audio_explosionboss = "audio_explosionboss";
        public const string audio_explosionenemy = "audio_explosionenemy";
        public const string audio_gameover = "audio_gameover";
        public const string audio_gameplay = "audio_gameplay";
        public const string audio_gameplay2 = "audio_gameplay2";
        public const string audio_getcoin = "audio_getcoin";
        public const string audio_heartbeat = "audio_heartbeat";
        public const string audio_impact_laser = "audio_impact_laser";
        /// <summary>
        /// PlayerWeapon_Laser starts this sound in OnEnable and stops it in OnDisable, pairing the
        /// two calls on this key.
        /// </summary>
        public const string audio_laser = "audio_laser";
        public const string audio_machinegun = "audio_machinegun";
        public const string audio_main = "audio_main";
        public const string audio_main2 = "audio_main2";
        public const string audio_missile = "audio_missile";
        public const string audio_power_charge = "audio_power_charge";
        public const string audio_shoot = "audio_shoot";
        public const string audio_shoot2 = "audio_shoot2";
        public const string audio_startgame = "audio_startgame";
        public const string audio_ultra_heavy_laser = "audio_ultra_heavy_laser";
        public const string audio_warning_boss = "audio_warning_boss";
        public const string audio_weap_apear = "audio_weap_apear";
        public const string audio_win = "audio_win";

        // PlayerPrefs keys. The *_ship keys are prefixes that take the ship's index.
        public const string prefs_total_coin = "prefs_total_coin";
        public const string prefs_high_score = "prefs_high_score";
        /// <summary>
        /// Saved values are looked up by the exact key, so a new value here would leave a choice
        /// already saved under "selectedship" unread.
        /// </summary>
        public const string prefs_selected_ship = "selectedship";
        /// <summary>
        /// Though named audio_, this and the next constant are PlayerPrefs keys for the saved sound
        /// settings, not SoundManager keys.
        /// </summary>
        public const string audio_offmusic = "audio_offmusic";
        public const string audio_offsound = "audio_offsound";
        public const string prefs_color_ship = "prefs_color_ship";
        public const string prefs_currentupgrade_ship = "prefs_currentupgrade_ship";
        public const string prefs_start_trial_ship = "prefs_start_trial_ship";
        public const string prefs_total_trial_ship = "prefs_total_trial_ship";
        public const string prefs_unlock_ship = "prefs_unlock_ship";
    }
}
