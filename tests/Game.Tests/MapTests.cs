/*
 * Checks map switching with a saved bus position for each map, the scene3 intro camera flight, and
 * the follow camera's views, smoothing, shake, wall avoidance and fades.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Compares positions within 5 cm, since the smoothed camera only closes in on its target.
    /// </summary>
    static void Near(Vector3 want, Vector3 got)
    {
        Assert.True(Vector3.Distance(want, got) < 0.05f, want + " vs " + got);
    }

    [Fact]
    public void PlayingAnotherMapSwapsTheMapAndUsesItsOwnSave()
    {
        // The saved z of 240 belongs to scene2 alone, so scene1 ignores it and scene2 starts the
        // bus there.
        CityScene.hasLoadCity = false; // a fresh session
        PlayerPrefs.SetFloat("carPosition_Zscene2", 240);
        Play();
        Application.LoadLevel("SceneSelect_Test");
        EngineHost.Run(0.1f);
        Assert.Equal("scene1", Find<Text>("NowMap").text);
        Program.Click("Scene2");
        Program.Click("Play");
        EngineHost.Run(2);
        Assert.Equal("scene2", Object.FindObjectsOfType<SceneItem>().Single().sceneName);
        Assert.Same(Map.GetComponentInChildren<EasyTrafficSystem>(), CarParkGameRule.single.trafficSystem);
        Assert.Equal(new Vector3(0, 0, 240), CarParkGameRule.single.userCar.transform.position);
        Assert.All(Resources.FindObjectsOfTypeAll<ChangeMiniMap>(), c => Assert.Equal("map2", c.map.sprite.name));
        Assert.Equal(new Vector2(-10, 260), Find<RectTransform>("BusMarker").anchoredPosition);
        // Loading a second map leaves a single TwoCityScene object, not one per load.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "TwoCityScene");
    }

    [Fact]
    public void Scene3FliesTheIntroCameraBeforeTheStationMap()
    {
        Main.Sington().GetUserData().money = 5000;
        Play("scene3");
        var op = Find<Transform>("OpCamera");
        Assert.InRange(op.position.x, -25, 25);
        Assert.False(Find<MapSelectUIControl>("StationMap").gameObject.activeSelf);
        Assert.True(Find<Transform>("BuyCarMark").gameObject.activeSelf);
        EngineHost.Run(2.1f);
        Assert.False(op.gameObject.activeSelf);
        Assert.Equal(30, op.position.x, 2);
        Assert.Equal(Scenes.StopNames, Rows());
    }

    [Fact]
    public void FollowCameraSwitchesViewsFollowsAndKeepsClearOfWalls()
    {
        Play();
        var f = CarParkGameRule.single.followCamera;
        var anchor = f.transform.Find("AnchorPoint");
        var bus = CarParkGameRule.single.userCar.transform;
        // With false, the view is set at once, so the anchor is already at distance 3; switching
        // to Car afterwards eases in over time.
        f.ChangeCameraByName("UiCamera", false);
        Near(new Vector3(0, 0, -3), anchor.localPosition);
        f.ChangeCameraByName("Car");
        EngineHost.Run(0.1f);
        Assert.InRange(anchor.localPosition.z, -7, -3.5f);
        bus.position = new Vector3(10, 0, 20);
        EngineHost.Run(3);
        Near(bus.position, f.transform.position);
        Near(new Vector3(0, 3, -8), anchor.localPosition);
        // An override replaces the whole view, so its unset height of 0 brings the anchor down
        // from y 3 to 0.
        f.OverrideCamera(new SmoothFollowData { name = "Car", distance = 5, useShake = true });
        EngineHost.Run(3);
        Near(new Vector3(0, 0, -5), anchor.localPosition);
        var cam = anchor.GetComponentInChildren<Camera>().transform;
        // A 0.5 s shake moves the camera off its anchor and returns it to zero once the shake
        // ends.
        f.ShakeCamera(0.5f);
        EngineHost.Run(0.2f);
        Assert.NotEqual(Vector3.zero, cam.localPosition);
        EngineHost.Run(0.4f);
        Assert.Equal(Vector3.zero, cam.localPosition);
        // The active view overridden: the wall shortens the live copy, not the stored view.
        f.ChangeCameraByName("UiCamera", false);
        f.OverrideCamera(new SmoothFollowData { name = "UiCamera", distance = 5, isDetectWall = true, cullLayer = 1 << 8 });
        var wall = Scenes.Obj("Wall", null, 10, 0, 17);
        wall.layer = 8;
        wall.AddComponent<BoxCollider>().size = new Vector3(4, 4, 0.5f);
        EngineHost.Frame(0.02f);
        // With the bus at z 20 and the 0.5-thick wall centred at z 17, the wall's face nearest the
        // bus is at 17.25, which leaves 20 − 17.25 = 2.75.
        Assert.Equal(2.75f, f.nowFollowData.distance, 2);
        Assert.Equal(5, f.ReturnCamera("UiCamera").distance);
        Object.Destroy(wall);
        EngineHost.Run(0.1f);
        Assert.Equal(5, f.nowFollowData.distance);
        f.ChangeCameraByNameWithFade("Car", 0.5f);
        // The fade takes 0.5 s and the view switches only at its end, between the 0.4 s and 0.6 s
        // checks.
        EngineHost.Run(0.4f);
        Assert.Equal("UiCamera", f.nowFollowData.name);
        EngineHost.Run(0.2f);
        Assert.Equal("Car", f.nowFollowData.name);
    }
}
