/*
 * Makes sure the TwoCityScene level is present exactly once: an existing object of that name
 * counts as loaded, otherwise the level is loaded additively.
 */
using UnityEngine;

public class CityScene : MonoBehaviour
{
    public bool dontDestoy;
    public string sceneName = "scene1";
    /// <summary>
    /// Static, so the check holds across all instances and scene loads for the whole run.
    /// </summary>
    public static bool hasLoadCity;

    // Use this for initialization
    void Start()
    {
        if (dontDestoy)
            DontDestroyOnLoad(gameObject);
        CheckCityScene();
    }

    public static void CheckCityScene()
    {
       
         if (!hasLoadCity && GameObject.Find("TwoCityScene") != null)
        {
            hasLoadCity = true;
        }
        if (!hasLoadCity)
        {
            Application.LoadLevelAdditive("TwoCityScene");
            hasLoadCity = true;
        }
    }
}
