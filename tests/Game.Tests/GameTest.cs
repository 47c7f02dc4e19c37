using System;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine with the host's scene builders, and fails on any error
// the engine caught in a script.
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        EngineHost.Reset();
        Scenes.Register();
        MasterAudio.PlayedSounds.Clear();
        MasterAudio.StoppedSounds.Clear();
        SDKManager.Instance().SetRewardAdReady(false);
    }

    public virtual void Dispose()
    {
        CrossPlatformInputManager.SetAxis("Vertical", 0);
        CrossPlatformInputManager.SetAxis("Horizontal", 0);
        Assert.Empty(EngineHost.Errors);
    }

    // Starts the game as the host does: the map choice scene, then Play into the in-game scene,
    // until the station map is open (or, with passengers aboard, the trip goes on).
    protected static void Play(string map = "scene1")
    {
        Main.Sington().GetUserData().nowScene = map;
        Application.LoadLevel("SceneSelect_Test");
        EngineHost.Run(0.1f);
        Program.Click("Play");
        EngineHost.Run(2);
    }

    // Picks a stop on the open station map, presses Next and waits while the passengers board.
    protected static void Board(string stop)
    {
        Program.Click(stop);
        Program.Click("next");
        EngineHost.Run(3);
    }

    // An inactive root to build under, then woken together as a loaded scene is.
    protected static GameObject Root()
    {
        return Scenes.Obj("Root", null, 0, 0, 0, false);
    }

    protected static void Wake(GameObject root)
    {
        root.SetActive(true);
        EngineHost.Frame(0.02f);
    }

    protected static void Drive(float vertical, float seconds)
    {
        CrossPlatformInputManager.SetAxis("Vertical", vertical);
        EngineHost.Run(seconds);
        CrossPlatformInputManager.SetAxis("Vertical", 0);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Resources.FindObjectsOfTypeAll<T>().First(c => c.gameObject.name == name);
    }

    protected static string[] Rows()
    {
        return Object.FindObjectsOfType<BusStationMappingButton>().OrderBy(r => r.sortID).Select(r => r.gameObject.name).ToArray();
    }

    protected static SceneItem Map
    {
        get { return MultiSceneManage.GetSingle().nowScene; }
    }
}
