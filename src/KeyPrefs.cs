/// <summary>
/// Holds the constant KEY_SELECT_SHIP, a fixed string for callers to use as a key.
/// </summary>
public class KeyPrefs {
    public const string KEY_SELECT_SHIP = "com.key.prefs.KEY_SELECT_SHIP";
}
