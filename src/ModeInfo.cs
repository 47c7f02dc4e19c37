/*
 * One shared instance; free mode counts as unlocked only when PlayerPrefs "UnlockFreeMode" is 1.
 */
using UnityEngine;

public class ModeInfo
{
    static readonly ModeInfo single = new ModeInfo();

    public static ModeInfo GetSington()
    {
        return single;
    }

    public bool UnlockFreeMode()
    {
        return PlayerPrefs.GetInt("UnlockFreeMode", 0) == 1;
    }
}
