/*
 * Runs mission scenarios end to end through the shared GameTest helpers. PlayerPrefs keys are
 * seeded before Play or Scenes.Map so that the loaded map starts from saved progress. Drive,
 * Program.Click and EngineHost.Run then advance the game. The assertions read the static Map
 * counters, the BusMissionManage and CarParkGameRule singletons and objects found in the
 * hierarchy. Two private helpers are shared: TestScreen builds a standalone test screen over
 * scene1, and Walkers collects the seated passengers under a stop's node.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MissionTests : GameTest
{
    [Fact]
    public void SavedPassengersResumeTheTripToTheSavedStop()
    {
        // Saved progress with one passenger aboard and stop 2 as the next stop, so the game opens
        // on the HUD instead of the station map.
        PlayerPrefs.SetInt("scene1_nowPeopleNumber", 1);
        PlayerPrefs.SetInt("scene1_NextMission", 2);
        PlayerPrefs.SetInt("oncarindex", 5);
        Play();
        Assert.False(Find<MapSelectUIControl>("StationMap").gameObject.activeSelf);
        Assert.True(Find<Transform>("HUD").gameObject.activeSelf);
        // Forward for 7.9 s, about twice the 3.9 s that reaches stop 1 in the route tests, brings
        // the bus to stop 2; the 8 s run then lets the passengers get off.
        Drive(1, 7.9f);
        EngineHost.Run(8);
        Assert.Equal(0, Map.nowPeopleNumber);
        Assert.Equal(2, Map.nowMissionIndex);
        // These three indices, sorted by Walkers, must stand under School's get-off node once the
        // trip ends.
        Assert.Equal(new[] { 1, 2, 4 }, Walkers("School", "GetOffNode(Clone)").Select(p => p.index));
        Assert.Equal(1, RatemeLevelHandler.PlayedLevelCount());
        Assert.True(Find<Transform>("ScenePanel").gameObject.activeInHierarchy);
    }

    [Fact]
    public void TestScreenChoosesAStopAndRunsTheTrip()
    {
        // bus is the CarMachineCtrl that TestScreen builds; this test moves it by setting its
        // position rather than by driving.
        var ui = TestScreen(out var bus);
        // The button starts a trip to newMissionID 2, and the black overlay must hide at once.
        Program.Click("NewMission");
        Assert.False(ui.black.activeSelf);
        EngineHost.Run(3);
        Assert.Equal(1, Map.nowPeopleNumber);
        Assert.Equal(2, Map.nextMissionIndex);
        Assert.True(Find<Transform>("School--StartGetOff...").Find("GetOffNode(Clone)").gameObject.activeSelf);
        // Two stop spacings along z is where stop 2 lies, the stop chosen above.
        bus.transform.position = new Vector3(0, 0, 2 * Scenes.StopSpacing);
        EngineHost.Run(8);
        Assert.Equal(2, Map.nowMissionIndex);
        // After arrival the overlay and the button return, so another stop can be picked.
        Assert.True(ui.black.activeSelf && ui.newMissionButton.gameObject.activeSelf);
    }

    [Fact]
    public void TestScreenBoardsAtTheStopAResumedTripReached()
    {
        // A saved trip to stop 2 makes the test screen open mid-trip, with the overlay already
        // hidden.
        PlayerPrefs.SetInt("scene1_nowPeopleNumber", 1);
        PlayerPrefs.SetInt("scene1_NextMission", 2);
        var ui = TestScreen(out var bus);
        Assert.False(ui.black.activeSelf);
        EngineHost.Run(1);
        bus.transform.position = new Vector3(0, 0, 2 * Scenes.StopSpacing);
        EngineHost.Run(8);
        Assert.True(ui.black.activeSelf);
        // Choosing stop 3 after reaching stop 2 must board at stop 2, and Park's get-off node
        // confirms that the next stop is 3.
        ui.newMissionID = 3;
        Program.Click("NewMission");
        EngineHost.Run(3);
        Assert.Equal(1, Map.nowPeopleNumber);
        Assert.True(Find<Transform>("Park--StartGetOff...").Find("GetOffNode(Clone)").gameObject.activeSelf);
    }

    // The test screen over a map: its button sends the bus to stop 2.
    static TestUI TestScreen(out CarMachineCtrl bus)
    {
        // The root starts inactive, and SetActive(true) comes only after every field below is
        // wired, so no component wakes with a missing reference.
        var root = Scenes.Obj("TestScreen", null, 0, 0, 0, false).transform;
        bus = Scenes.Add<CarMachineCtrl>("Bus", root);
        bus.gameObject.AddComponent<Rigidbody>();
        // ParkCube sits 1 unit up under the bus and gives it a 2 by 2 by 4 box collider.
        Scenes.Obj("ParkCube", bus.transform, 0, 1).AddComponent<BoxCollider>().size = new Vector3(2, 2, 4);
        var rule = Scenes.Add<CarParkGameRule>("GameRule", root);
        // The one bus serves as both the user car and the controlled car.
        rule.userCar = rule.carControl = bus;
        rule.ingameMission = rule.gameObject.AddComponent<IngameMission>();
        Scenes.Add<CelePeopleControlCenter>("CelePeople", root);
        var ui = Scenes.Add<TestUI>("TestUI", root);
        ui.newMissionButton = Scenes.Add<Button>("NewMission", root);
        ui.black = Scenes.Obj("Black", root);
        ui.newMissionID = 2;
        Scenes.Map("scene1");
        root.gameObject.SetActive(true);
        // A little over one second lets the start-up work finish before a test acts.
        EngineHost.Run(1.1f);
        return ui;
    }

    [Fact]
    public void ErrandIsShownHiddenDoneAndResetOnArrival()
    {
        Play();
        Board("Market");
        var errand = Find<MiddleMissionItem>("Errand");
        int fired = 0;
        // Counts completion events; the errand must fire exactly once.
        errand.compeleteEvent.AddListener(() => fired++);
        // One second forward enters the errand zone, which spawns ErrandNode under the item and
        // marks it active.
        Drive(1, 1);
        var node = errand.transform.Find("ErrandNode(Clone)").gameObject;
        Assert.True(node.activeSelf && errand.isActive);
        // Out of the zone, short of the errand node: hidden 10 s later, shown again on coming back.
        Drive(1, 0.4f);
        EngineHost.Run(10.2f);
        Assert.False(node.activeSelf);
        Drive(-1, 0.4f);
        Assert.True(node.activeSelf);
        // Three seconds forward reaches the node and completes the errand; the later 8 s run
        // handles the arrival at stop 1, which clears isComplete and destroys the node.
        Drive(1, 3);
        Assert.Equal(1, fired);
        Assert.Equal(1, BusMissionManage.single.completedMiddleItemsCount);
        Assert.True(errand.isComplete);
        EngineHost.Run(8);
        Assert.Equal(1, Map.nowMissionIndex);
        Assert.False(errand.isComplete);
        // Unity's overloaded == reports a destroyed object as null, so this checks that the node
        // was destroyed.
        Assert.True(node == null);
        // A task set up without its bus station hides it, and its node prefab, as it starts.
        var root = Root();
        var task = Scenes.Add<MiddleMissionItem>("Task", root.transform);
        task.NodePrefab = Scenes.Obj("TaskNode", task.transform);
        task.busStation = Scenes.Obj("TaskStation", task.transform);
        task.haveBusStation = false;
        Wake(root);
        Assert.False(task.NodePrefab.activeSelf || task.busStation.activeSelf);
    }

    [Fact]
    public void SchoolRunPlaysTheCutsceneAndCompletes()
    {
        Play();
        Board("Market");
        var rule = CarParkGameRule.single;
        // More students than the 5 spots: each spot is taken before one is shared.
        FinishSchool.single.animationStudentCount = 7;
        // Putting the car at (60, 0, -30) starts the school finish, and the students gather around
        // x 60, within 55 to 65.
        rule.userCar.transform.position = new Vector3(60, 0, -30);
        EngineHost.Run(0.8f);
        var students = FinishSchool.single.nowStudents.ToArray();
        Assert.False(rule.CarControl);
        Assert.Equal(7, students.Length);
        // Rounded x positions give 5 distinct spots for 7 students.
        Assert.Equal(5, students.Select(s => Mathf.RoundToInt(s.transform.position.x)).Distinct().Count());
        Assert.All(students, s => Assert.InRange(s.transform.position.x, 55, 65));
        Assert.False(Find<Transform>("HUD").gameObject.activeSelf);
        Assert.Null(MasterAudio.NowPlaylist);
        Assert.True(Find<Camera>("GateCamera").enabled);
        // While the cutscene runs, the timer must stay where it was half a second earlier.
        float time = rule.time;
        EngineHost.Run(0.5f);
        Assert.Equal(time, rule.time);
        Assert.Contains("FinishSound2", MasterAudio.PlayedSounds);
        // After 2.1 s more, the students are destroyed and the HUD, the InGame playlist and car
        // control return; rule.time stays within 0 to 1 because the clock has only just resumed.
        EngineHost.Run(2.1f);
        Assert.All(students, s => Assert.True(s == null));
        Assert.True(Find<Transform>("HUD").gameObject.activeSelf);
        Assert.Equal("InGame", MasterAudio.NowPlaylist);
        Assert.True(rule.CarControl);
        Assert.InRange(rule.time, 0, 1);
        Assert.Equal(Find<Transform>("CameraTo").position, Find<Transform>("GateCamera").position);
        Assert.True(Find<MiddleMissionItem>("SchoolRun--Done").isComplete);
        Assert.Equal(1, BusMissionManage.single.completedMiddleItemsCount);
    }

    [Fact]
    public void TrafficCarFollowsItsRoadPointLoop()
    {
        // 700 frames of 0.02 s simulate 14 s. A point name is recorded only when it differs from
        // the last one, so the list shows the visiting order and the wrap back to RoadPoint0.
        Scenes.Map("scene1");
        var car = Find<AICar>("TrafficCar");
        var passed = new List<string>();
        for (int i = 0; i < 700; i++)
        {
            EngineHost.Frame(0.02f);
            if (passed.LastOrDefault() != car.point.name)
            {
                passed.Add(car.point.name);
            }
        }
        Assert.Equal(new[] { "RoadPoint0", "RoadPoint1", "RoadPoint2", "RoadPoint3", "RoadPoint0", "RoadPoint1" }, passed);
    }

    [Fact]
    public void PassengersBoardAndLeaveAsTheirGroupAndPartyGuestsThinOut()
    {
        // The Root object stands in for the party bus, which must be destroyed once no guest is
        // left active.
        var bus = Root();
        var party = Scenes.Obj("Party", bus.transform);
        var guests = Enumerable.Range(0, 5).Select(i => Scenes.Add<DancePeople>("Guest" + i, party.transform)).ToArray();
        var mission = party.AddComponent<BusParkMission>();
        mission.list = guests.ToList();
        // On waking, the mission keeps one or two of the five guests and destroys the rest, so
        // kept plus destroyed makes 5.
        Wake(bus);
        Assert.InRange(mission.list.Count, 1, 2);
        Assert.Equal(5 - mission.list.Count, guests.Count(g => g == null));
        // Once every guest left is aboard (hidden), the party bus goes.
        mission.list.Skip(1).ToList().ForEach(g => g.gameObject.SetActive(false));
        EngineHost.Frame(0.02f);
        Assert.True(bus != null);
        mission.list[0].gameObject.SetActive(false);
        EngineHost.Frame(0.02f);
        Assert.True(bus == null);
        // Second scenario: boarding at Harbour for a trip to Market.
        Play();
        Board("Market");
        var on = Walkers("Harbour", "GetOnNode(Clone)");
        Assert.Equal(new[] { 1, 2, 3 }, on.Select(p => p.index));
        Assert.All(on, p => Assert.Equal(p.scaleRate, p.transform.localScale));
        // After passengers 1 to 3 board, oncarindex is saved as 4, one past the highest index.
        Assert.Equal(4, PlayerPrefs.GetInt("oncarindex"));
        Drive(1, 3.9f);
        EngineHost.Run(8);
        var off = Walkers("Market", "GetOffNode(Clone)");
        Assert.Equal(new[] { 1, 2, 3 }, off.Select(p => p.index));
        // Passengers who got off are visible and stand beyond x 1 under the get-off node.
        Assert.All(off, p => Assert.True(p.skin.enabled && p.transform.localPosition.x > 1));
    }

    [Fact]
    public void StopIdsFollowSiblingOrderAndNextStopAdvances()
    {
        // Saved current stop and next stop are both 1.
        PlayerPrefs.SetInt("scene1_NowMission", 1);
        PlayerPrefs.SetInt("scene1_NextMission", 1);
        Scenes.Map("scene1");
        EngineHost.Frame(0.02f);
        var manage = BusMissionManage.single;
        Assert.Equal(new[] { 0, 1, 2, 3 }, manage.missionItems.Select(m => m.ID));
        // From stop 1, FillNextMission(1) gives (1, 2); FillNextMission(0) then gives (2, 0), so
        // the previous next stop becomes the current one.
        manage.FillNextMission(1);
        Assert.Equal((1, 2), (manage.nowMissionID, manage.nextMissionID));
        manage.FillNextMission(0);
        Assert.Equal((2, 0), (manage.nowMissionID, manage.nextMissionID));
        Assert.Equal(BusMissionManage.MissionState.chooseMission, manage.nowMissionState);
        // The state follows the passenger count: chooseMission while no one is aboard, inMission
        // once Map.nowPeopleNumber is 3.
        Map.nowPeopleNumber = 3;
        Assert.Equal(BusMissionManage.MissionState.inMission, manage.nowMissionState);
    }

    [Fact]
    public void ProgressAndBusPoseAreKeptPerMap()
    {
        // scene1 keys are seeded too, so the test can show that loading scene2 ignores them and
        // saving in scene2 leaves them as they were.
        PlayerPrefs.SetInt("scene1_nowPeopleNumber", 1);
        PlayerPrefs.SetInt("scene1_NowMission", 2);
        PlayerPrefs.SetInt("scene1_NextMission", 2);
        PlayerPrefs.SetInt("scene2_NowMission", 1);
        PlayerPrefs.SetFloat("carPosition_Zscene1", 120);
        PlayerPrefs.SetFloat("carPosition_Xscene2", 5);
        PlayerPrefs.SetFloat("carPosition_Zscene2", 240);
        PlayerPrefs.SetFloat("carAngle_Yscene2", 180);
        Play("scene2");
        var bus = CarParkGameRule.single.userCar.transform;
        Assert.Equal(BusMissionManage.MissionState.chooseMission, BusMissionManage.single.nowMissionState);
        // scene2 has NowMission 1 and no NextMission key, which reads as (1, 0).
        Assert.Equal((1, 0), (BusMissionManage.single.nowMissionID, BusMissionManage.single.nextMissionID));
        Assert.Equal(new Vector3(5, 0, 240), bus.position);
        Assert.Equal(180, Mathf.RoundToInt(bus.eulerAngles.y));
        // StoreCarPosition writes six keys, each suffixed with the current map name, here scene2.
        Map.StoreCarPosition(new Vector3(1, 2, 3), new Vector3(4, 90, 6));
        var keys = new[] { "carPosition_X", "carPosition_Y", "carPosition_Z", "carAngle_X", "carAngle_Y", "carAngle_Z" };
        Assert.Equal(new[] { 1f, 2, 3, 4, 90, 6 }, keys.Select(k => PlayerPrefs.GetFloat(k + "scene2")));
        Assert.Equal(120, PlayerPrefs.GetFloat("carPosition_Zscene1"));
    }

    static CelePeople[] Walkers(string stop, string node)
    {
        // Keeps the passengers flagged hasInCar whose parent is the named node and whose
        // grandparent's name starts with the stop, e.g. "School--StartGetOff...";
        // FindObjectsOfTypeAll also returns inactive objects, and sorting by index lets tests
        // compare order.
        return Resources.FindObjectsOfTypeAll<CelePeople>().Where(p => p.hasInCar && p.transform.parent.name == node && p.transform.parent.parent.name.StartsWith(stop)).OrderBy(p => p.index).ToArray();
    }
}
