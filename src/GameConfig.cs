/*
 * Holds compile-time constants: feature flags, starting wave and weapon values, a level number and
 * two Android ad unit strings.
 */
using UnityEngine;

public class GameConfig {
    public const bool HAS_HEALTH_GIFT = false;
    public const bool IS_TEST_TOUCH = false;
    public const int BEGIN_WAVE = 0;
    public const int DEFAULT_WEAPON = 1;
    public const bool ClearDotween = true;
    public const int LevelComingSoon = 30;
    public const string InterstitialID_android = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public const string RewardID_android = "YOUR_REWARDED_AD_UNIT_ID";
}
