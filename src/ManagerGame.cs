/*
 * Holds static fields any code can read or set without an instance; the class has no behavior.
 */
using UnityEngine;

public class ManagerGame : MonoBehaviour
{
    public static int BUTTON_HOME_SELECTED;

    public static int COIN;

    public static string SCENE_NAME;

    public static string BACK_SCENE_NAME;

    public static bool UI_SHOWING;

    public static bool TouchMore;
}
