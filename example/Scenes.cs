/*
 * Builds in code every scene the game loads and registers a builder for each under its scene name.
 * These are the selector, three maps "scene1" to "scene3", the in-game scene "ingame 3" and a
 * persistent empty "TwoCityScene". Apart from that last one, each builder makes its objects under
 * an inactive root, fills the components' fields and listeners, and activates the root last. Awake
 * and Start therefore meet a complete hierarchy. Obj places objects, Add puts a component on a new
 * object, and Label and Press build on Add.
 */
using System.Collections.Generic;
using eeGames.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

// The scenes the game loads, built in code as a scene file would hold them: objects with the
// project's components, their fields and button listeners wired. No art: nothing is drawn.
public static class Scenes
{
    /// <summary>
    /// Stops in road order. The count, four, sets both the stops per map and the button positions
    /// per map in the station map.
    /// </summary>
    public static readonly string[] StopNames = { "Harbour", "Market", "School", "Park" };
    /// <summary>
    /// Distance along z between stops, so the stops sit at z 0, 120, 240 and 360.
    /// </summary>
    public const float StopSpacing = 120;

    public static void Register()
    {
        EngineHost.RegisterScene("SceneSelect_Test", SceneSelect);
        for (int i = 1; i <= 3; i++)
        {
            // Declared inside the loop, so each registered lambda keeps its own name rather than
            // the last one.
            string map = "scene" + i;
            EngineHost.RegisterScene(map, () => Map(map));
        }
        EngineHost.RegisterScene("ingame 3", InGame);
        // This builder only makes one empty object that survives later scene loads.
        EngineHost.RegisterScene("TwoCityScene", () => Object.DontDestroyOnLoad(new GameObject("TwoCityScene")));
    }

    // Objects are built under an inactive root and woken together, as a loaded scene is.
    static GameObject Root(string name)
    {
        var root = new GameObject(name);
        root.SetActive(false);
        return root;
    }

    /// <summary>
    /// Creates an object under parent at the local position x, y, z. Passing active false leaves it
    /// dormant, as the templates stored in fields below are.
    /// </summary>
    public static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var obj = new GameObject(name);
        // worldPositionStays false makes the coordinates local to the parent, so children move
        // with it.
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = new Vector3(x, y, z);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// Every component made by the builders comes through here, each on its own new object named
    /// after its role.
    /// </summary>
    public static T Add<T>(string name, Transform parent, float x = 0, float y = 0, float z = 0) where T : Component
    {
        return Obj(name, parent, x, y, z).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// The listener is added once at build time; Program.Click finds the button by this name.
    /// </summary>
    public static Button Press(string name, Transform parent, UnityAction action)
    {
        var button = Add<Button>(name, parent);
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// A trigger box only reports overlaps, as the stop and task zones need. A solid one, like the
    /// ground or the bus's ParkCube, blocks bodies.
    /// </summary>
    static BoxCollider Box(GameObject obj, float x, float y, float z, bool trigger)
    {
        var box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    public static void SceneSelect()
    {
        var root = Root("SceneSelect_Test");
        var select = root.AddComponent<MapSelect_Test>();
        // The NowMap label starts empty; MapSelect_Test fills it.
        select.nowMap = Label("NowMap", root.transform);
        for (int i = 1; i <= 3; i++)
        {
            string map = "scene" + i;
            // The buttons are named "Scene1" to "Scene3" and each chooses the matching "scene1" to
            // "scene3".
            Press("Scene" + i, root.transform, () => select.ChoosedScene(map));
        }
        Press("Play", root.transform, select.OnPlay);
        root.SetActive(true);
    }

    // A map: stops every StopSpacing along the z axis, an errand on the way from the first stop to
    // the second, the school cutscene off the road and a traffic car on its own loop.
    public static SceneItem Map(string name)
    {
        var root = Root(name);
        var map = root.AddComponent<SceneItem>();
        map.sceneName = name;
        map.directLight = Obj("DirectLight", root.transform).transform;
        Obj("Traffic", root.transform).AddComponent<EasyTrafficSystem>();
        var ground = Obj("Ground", root.transform, 0, -0.5f, 60);
        // The 1-thick box is centred at y -0.5, so its top face lies at y 0, where the objects
        // stand.
        Box(ground, 400, 1, 400, false);
        var manage = Add<BusMissionManage>("BusMission", root.transform);
        Obj("Route", manage.transform);
        for (int i = 0; i < StopNames.Length; i++)
        {
            // The i-th stop goes to z i*120, e.g. School at z 240.
            Stop(manage.transform, StopNames[i], i * StopSpacing);
        }
        // The errand sits at z 60, halfway between the first two stops. SideTask puts its zone 30
        // back, at z 30. Its node gets a GetOffBusNode and an 8x4x14 trigger.
        var errandNode = SideTask(root.transform, "Errand", 0, StopSpacing / 2);
        errandNode.AddComponent<GetOffBusNode>();
        Box(errandNode, 8, 4, 14, true);
        // The school task sits at x 60, off the road. Its zone is at x 60, z -30, and its node
        // gets InitLevelDataNode.
        SideTask(root.transform, "SchoolRun", 60, 0).AddComponent<InitLevelDataNode>();
        var points = new RoadPoint[4];
        for (int i = 0; i < points.Length; i++)
        {
            // For i = 0 to 3: x is -60 when i%3 is 0 (i = 0 and 3) and -30 otherwise; z is 0 for i
            // < 2 and 30 otherwise. The points are (-60,0,0), (-30,0,0), (-30,0,30) and
            // (-60,0,30), a 30 by 30 square.
            points[i] = Add<RoadPoint>("RoadPoint" + i, root.transform, -60 + (i % 3 == 0 ? 0 : 30), 0, i < 2 ? 0 : 30);
        }
        for (int i = 0; i < points.Length; i++)
        {
            // The modulo links point 3 back to point 0, so the traffic car loops forever.
            points[i].next = points[(i + 1) % points.Length];
        }
        var traffic = Add<AICar>("TrafficCar", root.transform, -60, 0, -10);
        traffic.gameObject.AddComponent<Rigidbody>();
        // The car starts at z -10, just short of point 0, and heads there first.
        traffic.point = points[0];
        root.SetActive(true);
        return map;
    }

    static void Stop(Transform parent, string name, float z)
    {
        // Each stop has its own objects: a Station 5 to the side, a ParkPlace at its origin, and a
        // UIPosition 3 up.
        var stop = Add<BusMissionItem>(name, parent, 0, 0, z);
        stop.stationName = name;
        stop.nodeName = name;
        stop.busStation = Obj("Station", stop.transform, 5);
        stop.bestCarPosition = Obj("ParkPlace", stop.transform).transform;
        stop.inSceneUIPosition = Obj("UIPosition", stop.transform, 0, 3).transform;
        // Both nodes are built inactive and only stored in the stop's getOn and getOff fields.
        var on = Obj("GetOnNode", stop.transform, 0, 0, 0, false);
        on.AddComponent<GetOnBusNode>().parkAre = Obj("ParkArea", on.transform).transform;
        Passengers(on.transform, false);
        var off = Obj("GetOffNode", stop.transform, 0, 0, 0, false);
        off.AddComponent<GetOffBusNode>();
        // The get-off node's 8x4x8 trigger is what the bus's ParkCube enters.
        Box(off, 8, 4, 8, true);
        Passengers(off.transform, true);
        stop.getOnBusNodePrefab = on;
        stop.getOffBusNodePrefab = off;
    }

    // Boarding passengers wait a step from the door; alighting ones start at it.
    static void Passengers(Transform node, bool leaving)
    {
        var door = Obj("Door", node, -1.5f).transform;
        // Door sits at x -1.5. The inside point is at x 4 for leaving passengers and at (-1.5, 0,
        // 1) for boarding ones.
        var inside = Obj("Inside", node, leaving ? 4 : -1.5f, 0, leaving ? 0 : 1).transform;
        for (int i = 1; i <= 4; i++)
        {
            // Four passengers are lined up 0.3 apart in z, from 0.3 to 1.2. They stand at x -1.3
            // when leaving and -0.5 when boarding.
            var person = Add<CelePeople>("Passenger" + i, node, leaving ? -1.3f : -0.5f, 0, i * 0.3f);
            person.index = i;
            person.targetPoint = door;
            person.targetPoint2 = inside;
            person.cc = person.gameObject.AddComponent<CharacterController>();
            person.anim = person.gameObject.AddComponent<Animator>();
            person.skin = person.gameObject.AddComponent<SkinnedMeshRenderer>();
            // Leaving passengers start with their renderer off; boarding ones are visible.
            person.skin.enabled = !leaving;
        }
    }

    // A side task: its trigger zone on the way in and its inactive node prefab further on, which is
    // returned for the node's parts.
    static GameObject SideTask(Transform parent, string name, float x, float z)
    {
        var task = Add<MiddleMissionItem>(name, parent, x, 0, z);
        task.nodeName = name;
        task.compeleteEvent = new UnityEvent();
        // Completing a task only logs "<name> done", e.g. "Errand done".
        task.compeleteEvent.AddListener(() => Debug.Log(name + " done"));
        // The node template sits inactive at the task's own position.
        task.NodePrefab = Obj(name + "Node", task.transform, 0, 0, 0, false);
        var zone = Obj(name + "Zone", task.transform, 0, 0, -30);
        Box(zone, 8, 4, 14, true);
        // The zone points back at its task, so entering it reaches that task.
        zone.AddComponent<MissionTrigger>().targetMissionItem = task;
        return task.NodePrefab;
    }

    public static void InGame()
    {
        var root = Root("ingame 3");
        var t = root.transform;

        var car = Obj("Bus", t);
        car.AddComponent<Rigidbody>();
        var drive = car.AddComponent<CarMachineCtrl>();
        drive.topSpeed = 30;
        // The bus's solid ParkCube, 1 up, is the object GetOffBusNode's trigger checks by name.
        Box(Obj("ParkCube", car.transform, 0, 1), 2, 2, 4, false);
        var lights = car.AddComponent<CarLightsCtrl>();
        lights.breakLight = new[] { Obj("BrakeLight", car.transform) };
        lights.leftLight = new[] { Obj("LeftLight", car.transform) };
        lights.rightLight = new[] { Obj("RightLight", car.transform) };

        var ruleObj = Obj("GameRule", t);
        // The order matches cameraList below: "Car" first, then "UiCamera".
        ruleObj.AddComponent<CameraSpcData>().list = new[] { "Car", "UiCamera" };
        var rule = ruleObj.AddComponent<CarParkGameRule>();
        rule.userCar = drive;
        // The same CarMachineCtrl serves as both userCar and carControl.
        rule.carControl = drive;
        rule.ingameMission = ruleObj.AddComponent<IngameMission>();
        rule.busRoadInfo = ruleObj.AddComponent<BusRoadInfo>();
        Obj("CelePeople", t).AddComponent<CelePeopleControlCenter>();
        Obj("City", t).AddComponent<CityScene>();

        var follow = Add<SmoothFollow>("FollowCamera", t);
        Add<Camera>("Camera", Obj("AnchorPoint", follow.transform).transform);
        follow.updateType = SmoothFollowUpdateType.LateUpdate;
        follow.cameraList.Add(new SmoothFollowData { name = "Car", distance = 8, positionOffset = new Vector3(0, 3, 0), distanceDamping = 3, rotationVec3Damping = new Vector3(0, 3, 0) });
        follow.cameraList.Add(new SmoothFollowData { name = "UiCamera", distance = 3, distanceDamping = 3 });
        // Follow starts on the Car entry, 8 back and 3 up, aimed at the bus.
        follow.nowFollowData = follow.cameraList[0];
        follow.target = car.transform;
        rule.followCamera = follow;

        var ui = Obj("UI", t);
        var ctrl = ui.AddComponent<CarParkUICtrl>();
        ui.AddComponent<GarageRedShow>().buyCarAvailable = Obj("BuyCarMark", ui.transform);
        rule.uiCtrl = ctrl;
        // The rule and the UI controller reference each other, so either can reach the other.
        ctrl.gameRule = rule;
        ctrl.widgetManager = ui.AddComponent<WidgetManager>();
        ctrl.blurEffect = ui.AddComponent<Blur>();
        // The blur exists from the start but stays off until enabled.
        ctrl.blurEffect.enabled = false;
        ctrl.blackmask = Obj("BlackMask", ui.transform);
        ctrl.opCamera = Obj("OpCamera", t, -30, 20).transform;
        ctrl.opEnd = 60;
        ctrl.opTime = 2;

        var hud = Obj("HUD", ui.transform);
        // The HUD is registered in gameUIControl, which holds the game's UI groups.
        ctrl.gameUIControl.Add(hud);
        ctrl.gameTimeText = Label("Clock", hud.transform);
        ctrl.passenge = Label("Passengers", hud.transform);
        ctrl.infoText = Label("Info", hud.transform);
        drive.carControlUi = Obj("CarControls", ui.transform);
        var money = Label("Money", hud.transform, "0");
        // The money label starts at "0" and its moneyShow holds that same label.
        money.gameObject.AddComponent<moneyShow>().text = money;
        var mini = Obj("MiniMap", hud.transform);
        var miniMap = mini.AddComponent<MiniMap>();
        miniMap.busPoint = Obj("BusMarker", mini.transform).GetComponent<RectTransform>();
        // The mini map's images link back to their MiniMap.
        MapImages(mini.transform, true).miniMap = miniMap;

        ctrl.missionInfoUI = Add<MissionInfoUI>("MissionInfo", ui.transform);
        ctrl.missionInfoUI.infoText = Label("MissionInfoText", ctrl.missionInfoUI.transform);
        ctrl.oilShowObj = Add<OilShowPanel>("OilShow", ui.transform);
        ctrl.OverInfo = Label("OverInfo", ui.transform);
        // Pause starts hidden. Resume closes it and PauseButton on the HUD opens it.
        ctrl.pause = Obj("Pause", ui.transform, 0, 0, 0, false);
        ctrl.pause.AddComponent<UITween>();
        Press("Resume", ctrl.pause.transform, ctrl.ClosePause);
        Press("PauseButton", hud.transform, ctrl.OpenPause);
        // These panels start hidden with a UITween. ShowInfo is kept in no field.
        ctrl.win = Panel("win", ui.transform);
        ctrl.fail = Panel("Fail", ui.transform);
        Panel("ShowInfo", ui.transform);
        ctrl.starBonue = Label("StarBonus", ctrl.win.transform);
        ctrl.timeBonus = Label("TimeBonus", ctrl.win.transform);
        ctrl.goodsBonus = Label("GoodsBonus", ctrl.win.transform);
        ctrl.totalBonus = Label("TotalBonus", ctrl.win.transform);
        // StarInfo, TimeInfo and GoodInfo each come with a detail text; see Described.
        ctrl.starInfo = Described("StarInfo", ctrl.win.transform);
        ctrl.timeInfo = Described("TimeInfo", ctrl.win.transform);
        ctrl.goodInfo = Described("GoodInfo", ctrl.win.transform);
        ctrl.bestTime = Label("BestTime", ctrl.win.transform);

        ctrl.cashAnimText = Label("Cash", hud.transform);
        ctrl.cashAnim = ctrl.cashAnimText.gameObject.AddComponent<GetRewardAnim>();
        ctrl.cashAnim.targetText = ctrl.cashAnimText.transform;
        // MoneyTarget sits 100 above the HUD origin with a FinalPosition.
        Obj("MoneyTarget", hud.transform, 0, 100).AddComponent<FinalPosition>();

        // The next-stop panel starts hidden; its Map button opens the mission map panel.
        ctrl.sceneSelectPanel = Obj("ScenePanel", ui.transform, 0, 0, 0, false).transform;
        Label("ScenePanelTitle", ctrl.sceneSelectPanel, "Choose the next stop");
        Press("Map", ctrl.sceneSelectPanel, ctrl.openMissionMapPanel);

        ctrl.missionUiControl = Add<MapSelectUIControl>("StationMap", ui.transform);
        ctrl.missionUiControl.bgObj = Obj("MapBackground", ctrl.missionUiControl.transform);
        // The station map is filled in before the reward panel is built.
        StationMap(ctrl);

        ctrl.showReward = RewardPanel(ui.transform);
        Add<UIParticlesManage>("Particles", ui.transform).congratulationParticle = Add<UiAnimation>("Congratulation", ui.transform);
        // Congratulation is found again by name under UI and hidden, so it starts off.
        ui.transform.Find("Congratulation").gameObject.SetActive(false);
        // The cutscene is built while the root is still inactive, like the rest.
        School(t);
        root.SetActive(true);
    }

    static GameObject Panel(string name, Transform parent)
    {
        // Each panel starts inactive with a UITween.
        var panel = Obj(name, parent, 0, 0, 0, false);
        panel.AddComponent<UITween>();
        return panel;
    }

    // A text whose first child holds a second text, as SetWinInfo and SetGoodInfo fill them.
    static Text Described(string name, Transform parent)
    {
        var text = Label(name, parent);
        // The detail text goes under "<name>Row", so the row is the text's first child.
        Label(name + "Detail", Obj(name + "Row", text.transform).transform);
        return text;
    }

    static ChangeMiniMap MapImages(Transform parent, bool isMiniMap)
    {
        var change = Add<ChangeMiniMap>("MapImages", parent);
        change.isMiniMap = isMiniMap;
        change.maps = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            change.maps[i] = Add<Image>("Map" + (i + 1), change.transform);
            // For i = 1 the sprite is "map2", 500x400. The image takes the sprite's size, at (10,
            // -20).
            change.maps[i].sprite = new Sprite { name = "map" + (i + 1), size = new Vector2(400 + 100 * i, 400) };
            change.maps[i].rectTransform.sizeDelta = change.maps[i].sprite.size;
            change.maps[i].rectTransform.anchoredPosition = new Vector2(10 * i, -20 * i);
        }
        // "Map" is a fourth image put straight under the parent, beside MapImages.
        change.map = Add<Image>("Map", parent);
        change.mapParent = parent.GetComponent<RectTransform>();
        return change;
    }

    static void StationMap(CarParkUICtrl ctrl)
    {
        var map = ctrl.missionUiControl.transform;
        var creater = map.gameObject.AddComponent<MapSelectCreater>();
        creater.mapContent = Obj("MapContent", map).GetComponent<RectTransform>();
        MapImages(creater.mapContent, false).mapSelectCreater = creater;
        creater.rowParent = Obj("Rows", map).transform;
        // Both the row and the node template are built and then left inactive.
        var row = Obj("Row", map, 0, 0, 0, false);
        row.AddComponent<Image>();
        row.AddComponent<Button>();
        var button = row.AddComponent<BusStationMappingButton>();
        button.stationName = Label("StationName", row.transform);
        button.stationName.gameObject.AddComponent<Outline>();
        button.stationDistance = Label("Distance", row.transform);
        button.stationMoney = Label("Fare", row.transform);
        button.gou = Add<Image>("Tick", row.transform);
        button.bgspWhite = new Sprite { name = "white" };
        button.bgspBlack = new Sprite { name = "black" };
        button.bgspSelectWhite = new Sprite { name = "selectWhite" };
        button.bgspSelectBlack = new Sprite { name = "selectBlack" };
        creater.rowPrefab = button;
        var node = Add<BusStationNodeBtn>("Node", map);
        node.selectState = Obj("Selected", node.transform);
        node.noSelectState = Obj("NotSelected", node.transform);
        node.miniPointSelect = Obj("Destination", node.transform);
        Obj("MiniMapPoint", node.transform).AddComponent<MiniMapPoint>();
        node.gameObject.SetActive(false);
        creater.nodePrefab = node;
        creater.mapBtns = new List<MapBtns>();
        for (int m = 1; m <= 3; m++)
        {
            var positions = new MapBtns { mapNum = m, btns = new List<BtnPosition>() };
            for (int i = 0; i < StopNames.Length; i++)
            {
                // For map m, stop i sits at (20m, 100i, 0), e.g. map 2, stop 3 is at (40, 300, 0).
                positions.btns.Add(new BtnPosition { position = new Vector3(20 * m, 100 * i, 0) });
            }
            creater.mapBtns.Add(positions);
        }
        // The next button triggers goNextSationEvent, and its UITween is handed to the creater.
        var next = Press("next", map, ctrl.goNextSationEvent);
        creater.playUiTween = next.gameObject.AddComponent<UITween>();
    }

    static ShowRewardInfoFill RewardPanel(Transform parent)
    {
        var panel = Obj("RewardPanel", parent);
        var fill = panel.AddComponent<ShowRewardInfoFill>();
        var anim = fill.inGameRewardPanel = panel.AddComponent<InGameRewardPanel>();
        // The panel has three positions in x: start -300, show 0, hide 300.
        anim.startPosition = Obj("Start", panel.transform, -300).transform;
        anim.showPosition = Obj("Show", panel.transform).transform;
        anim.hidePosition = Obj("Hide", panel.transform, 300).transform;
        fill.totalPassengesText = Label("PassengersTotal", panel.transform);
        fill.titalFareText = Label("Fare", panel.transform);
        fill.middleStationNumberText = Label("ErrandsDone", panel.transform);
        fill.middleStationRewardText = Label("ErrandReward", panel.transform);
        // There are two reward items. The fare item shows the passenger total and pays
        // PassengeReward. The errand item shows the errand reward and pays MiddleStationReward.
        anim.RewardAnimItem = new RewardAnimItem[]
        {
            RewardItem("FareItem", panel.transform, fill.totalPassengesText, fill.PassengeReward),
            RewardItem("ErrandItem", panel.transform, fill.middleStationRewardText, fill.MiddleStationReward)
        };
        return fill;
    }

    static RewardAnimItem RewardItem(string name, Transform parent, Text value, UnityAction pay)
    {
        var item = Add<AnimWithGetAnimItem>(name, parent);
        item.valueText = value;
        item.getAnimText = Label(name + "Text", item.transform, "+");
        item.completeEvent = new UnityEvent();
        // Payment is a listener on completeEvent, so it runs when the item's animation completes.
        item.completeEvent.AddListener(pay);
        return item;
    }

    // The school cutscene: students to spawn, one place to play it with its camera path.
    static void School(Transform parent)
    {
        var school = Add<FinishSchool>("FinishSchool", parent);
        // The count of 4 students is set against two Student templates in the loader.
        school.animationStudentCount = 4;
        school.peopleload = school.gameObject.AddComponent<PeoplePrefabLoader>();
        school.peopleload.prefabs = new List<DancePeople>();
        for (int i = 0; i < 2; i++)
        {
            // The templates are placed 100 below the school, out of the way.
            var student = Add<DancePeople>("Student" + i, school.transform, 0, -100);
            student.gameObject.AddComponent<Animator>();
            school.peopleload.prefabs.Add(student);
        }
        // The gate stands at (60, 0, 10), near the SchoolRun task at x 60.
        var point = Add<FinishSchoolAnimationPoint>("SchoolGate", parent, 60, 0, 10);
        school.schoolPoints.Add(point);
        point.targetCamera = Add<Camera>("GateCamera", point.transform, 0, 5, -10);
        // The gate camera stays off until the cutscene uses it.
        point.targetCamera.enabled = false;
        point.cameraTween = point.targetCamera.gameObject.AddComponent<CameraTween>();
        // The path runs from (-5,5,-10) to (5,5,-10) relative to the gate. A 2 second duration
        // over two points gives 1 second per move.
        point.cameraTween.points = new List<Transform> { Obj("CameraFrom", point.transform, -5, 5, -10).transform, Obj("CameraTo", point.transform, 5, 5, -10).transform };
        point.cameraTween.duration = 2;
        point.studentPosition = new List<Transform>();
        for (int i = 0; i < 5; i++)
        {
            // Five spots at x -4, -2, 0, 2 and 4.
            point.studentPosition.Add(Obj("Spot" + i, point.transform, i * 2 - 4).transform);
        }
    }
}
