/*
 * Runs the game from a text script. It sets the prefs file, registers the scenes built in code,
 * loads the scene selector and lets 0.1 seconds pass. It then reads one command per line until
 * input ends. Each command acts on the live scene: it invokes a button's listeners, holds the
 * drive axes for a given time, or just advances time. "show" prints every text and the saved map
 * state.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

// The host: does the engine's part for the game's scripts. It registers the scene builders, loads
// the first scene and reads commands from standard input until it ends.
public static class Program
{
    public static void Main()
    {
        PlayerPrefs.FilePath = "game.prefs";
        Scenes.Register();
        Application.LoadLevel("SceneSelect_Test");
        EngineHost.Run(0.1f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines starting with # are skipped and are not echoed.
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            switch (words[0])
            {
                case "click":
                    Click(string.Join(" ", words, 1, words.Length - 1));
                    break;
                case "drive":
                    // "drive V H T" holds the vertical and horizontal axes for T seconds. It then
                    // sets both back to 0, which CarMachineCtrl reads as released, so the bus
                    // stops.
                    CrossPlatformInputManager.SetAxis("Vertical", Number(words[1]));
                    CrossPlatformInputManager.SetAxis("Horizontal", Number(words[2]));
                    EngineHost.Run(Number(words[3]));
                    CrossPlatformInputManager.SetAxis("Vertical", 0);
                    CrossPlatformInputManager.SetAxis("Horizontal", 0);
                    break;
                case "wait":
                    EngineHost.Run(Number(words[1]));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
    }

    static float Number(string text)
    {
        // Invariant culture makes "0.5" parse the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    public static void Click(string name)
    {
        // Only active buttons are found; the first one whose object name matches exactly is used,
        // e.g. "Scene2" or "Play".
        var button = Array.Find(Object.FindObjectsOfType<Button>(), b => b.gameObject.name == name);
        if (button == null)
        {
            Console.WriteLine("no active button " + name);
            return;
        }
        button.onClick.Invoke();
        // One 0.02 second frame runs after the listeners, so their effects reach the scene before
        // the next command.
        EngineHost.Frame(0.02f);
    }

    static void Show()
    {
        foreach (var text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine(text.gameObject.name + ": " + text.text);
        }
        var scene = MultiSceneManage.GetSingle().nowScene;
        Console.WriteLine("money " + global::Main.Sington().GetUserData().money);
        // The current scene is null until a map has been chosen, so the map line is then left out.
        if (scene != null)
        {
            Console.WriteLine("map " + scene.sceneName + ", saved stop " + scene.nowMissionIndex + ", next stop "
                + scene.nextMissionIndex + ", passengers " + scene.nowPeopleNumber);
        }
    }
}
