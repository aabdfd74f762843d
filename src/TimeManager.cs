using System.Collections;
using UnityEngine;

/// <summary>
/// The scene object "TimeManager": slows the game while the player's finger is lifted, and briefly
/// when a boss dies. The physics step is scaled with the time so motion stays smooth.
/// </summary>
public class TimeManager : MonoBehaviour
{
    public float slowdownFactor = 0.2f;
    public float slowMotionLength = 1f;
    private bool pauseDisabled;

    public void DoSlowMotion()
    {
        if (!pauseDisabled)
        {
            SetTimeScale(slowdownFactor);
        }
    }

    public void UnDoSlowMotion()
    {
        SetTimeScale(1f);
    }

    /// <summary>
    /// Ends by itself after slowMotionLength seconds of real time.
    /// </summary>
    public void SlowMotion()
    {
        StartCoroutine(threadSlowMotion());
    }

    /// <summary>
    /// Later DoSlowMotion calls no longer slow the game, so the end of the level plays at full
    /// speed.
    /// </summary>
    public void DisablePause()
    {
        pauseDisabled = true;
        UnDoSlowMotion();
    }

    IEnumerator threadSlowMotion()
    {
        SetTimeScale(slowdownFactor);
        yield return new WaitForSecondsRealtime(slowMotionLength);
        UnDoSlowMotion();
    }

    void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
        Time.fixedDeltaTime = 0.02f * scale;
    }
}
