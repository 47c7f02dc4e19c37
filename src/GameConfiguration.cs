/*
 * Reads the mode unlock state and the unlocked star count from PlayerPrefs; both count as 0 when
 * never saved.
 */
using UnityEngine;

public static class GameConfiguration
{
    /// <summary>
    /// Number of stars the unlock needs.
    /// </summary>
    public const int NeedUnlockStar = 20;

    public static bool GetModeUnlockState()
    {
        return PlayerPrefs.GetInt("ModeUnlockState", 0) == 1;
    }

    public static int GetNowUnLockStar()
    {
        return PlayerPrefs.GetInt("NowUnLockStar", 0);
    }
}
