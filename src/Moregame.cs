/*
 * Maps a numeric choice to one of two stored package names and hands that name to
 * AppRate.openAppstore.
 */
using UnityEngine;

public class Moregame : MonoBehaviour
{
    string packageGame1 = "com.example.game1";
    string packageGame2 = "com.example.game2";
    /// <summary>
    /// Index 1 selects packageGame1 and 2 selects packageGame2; any other index does nothing.
    /// </summary>
    public void OpenMoreGame(int index)
    {
        if(index == 1)
        {
            UnityAndroid.UtilLib.AppRate.openAppstore(packageGame1);
        }
        else if (index == 2)
        {
            UnityAndroid.UtilLib.AppRate.openAppstore(packageGame2);
        }

    }
}
