/*
 * Animator.StringToHash turns each name into the int id that Animator calls such as Play take, and
 * the static readonly fields compute it once, when the class is first used.
 */
using UnityEngine;

/// <summary>
/// Animator state and parameter hashes, each taken from the name it is stored under.
/// </summary>
public static class Hashes
{
    public static readonly int fadein = Animator.StringToHash("fadein");
    public static readonly int fadeout = Animator.StringToHash("fadeout");
    public static readonly int idleState = Animator.StringToHash("idleState");
    public static readonly int leftState = Animator.StringToHash("leftState");
    public static readonly int rightState = Animator.StringToHash("rightState");
    public static readonly int turnLeftState = Animator.StringToHash("turnLeftState");
    public static readonly int turnRightState = Animator.StringToHash("turnRightState");
    public static readonly int turnLeftBackState = Animator.StringToHash("turnLeftBackState");
    public static readonly int turnRightBackState = Animator.StringToHash("turnRightBackState");
    /// <summary>
    /// The hash depends only on the name, so one value serves every Animator whose controller has a
    /// state or parameter of that name.
    /// </summary>
    public static readonly int win_button_show = Animator.StringToHash("win_button_show");
    public static readonly int shake_x2 = Animator.StringToHash("shake_x2");
}
