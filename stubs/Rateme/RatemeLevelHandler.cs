// Stand-in for the Rateme rating plug-in's level handler, plain: counts played levels, shows no dialog.
using UnityEngine;
using UnityEngine.Events;

public class RatemeLevelHandler
{
    const string CountKey = "Rateme_PlayedLevelCount";
    static RatemeLevelHandler _instance;

    public static RatemeLevelHandler GetInstance()
    {
        return _instance ?? (_instance = new RatemeLevelHandler());
    }

    public static int PlayedLevelCount()
    {
        return PlayerPrefs.GetInt(CountKey);
    }

    public void CompleteLevel(string level, UnityAction callback)
    {
        PlayerPrefs.SetInt(CountKey, PlayedLevelCount() + 1);
        Debug.Log("Rateme: level " + level + " completed, " + PlayedLevelCount() + " played");
        if (callback != null)
        {
            callback();
        }
    }
}
