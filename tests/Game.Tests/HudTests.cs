/*
 * Drives the in-game HUD through a trip and checks its clock and passenger texts, its pause, win
 * and level panels with their texts and tweens, and the time and distance formats. It also checks
 * that tips and the fail screen appear only once per session.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void HudFollowsTheTripAndOpensItsPanels()
    {
        Play();
        var ctrl = CarParkUICtrl._instance;
        var gauge = Scenes.Add<HideUiSprite>("Gauge", ctrl.transform).gameObject;
        Board("Market");
        // 65.2 seconds shows as 01:05, one minute and five seconds, with the fraction dropped.
        CarParkGameRule.single.time = 65.2f;
        EngineHost.Frame(0.02f);
        Assert.Equal("01:05", Find<Text>("Clock").text);
        Assert.Equal("1", Find<Text>("Passengers").text);
        Assert.Contains(gauge, ctrl.gameUIControl);
        Program.Click("PauseButton");
        EngineHost.Run(0.4f);
        Assert.Equal(Vector3.one, ctrl.pause.transform.localScale);
        Program.Click("Resume");
        EngineHost.Run(0.6f);
        Assert.False(ctrl.pause.activeSelf);
        ctrl.OpenWin();
        // The total bonus adds the star, time and last bonuses, so 3 + 50 + 20 gives 73. Each
        // "label,detail" string is split at the comma into its two texts.
        ctrl.SetWinInfo(3, 50, "Stars,3 of 3", "Time,01:05", 20);
        ctrl.SetGoodInfo(4, "Goods,4 boxes");
        // ShowInfo fills both the Info and the OverInfo texts, so one message appears twice in the
        // list below.
        ctrl.ShowInfo("Out of fuel");
        ctrl.ShowMissionInfo("Late", false);
        EngineHost.Run(0.4f);
        Assert.True(ctrl.win.activeSelf && Find<Transform>("ShowInfo").gameObject.activeSelf);
        var names = new[] { "StarBonus", "TimeBonus", "TotalBonus", "StarInfo", "StarInfoDetail", "TimeInfo", "TimeInfoDetail", "GoodsBonus", "GoodInfo", "GoodInfoDetail", "Info", "OverInfo", "MissionInfoText" };
        Assert.Equal(new[] { "3", "50", "73", "Stars", "3 of 3", "Time", "01:05", "4", "Goods", "4 boxes", "Out of fuel", "Out of fuel", "Late" }, names.Select(n => Find<Text>(n).text));
        Assert.Equal(Color.red, Find<Text>("MissionInfoText").color);
        var panel = Scenes.Add<LevelAndScenePanelControl>("LevelPanel", ctrl.transform);
        panel.uitween = new UITween[0];
        EngineHost.Frame(0.02f);
        // With no tweens, Hide shrinks the panel to zero scale at once; with a tween, it
        // deactivates the tween's object once the tween has run.
        LevelAndScenePanelControl.instance.Hide();
        Assert.Equal(Vector3.zero, panel.transform.localScale);
        panel.uitween = new[] { Scenes.Add<UITween>("LevelList", panel.transform) };
        LevelAndScenePanelControl.instance.Hide();
        EngineHost.Run(0.4f);
        Assert.False(panel.uitween[0].gameObject.activeSelf);
        LevelAndScenePanelControl.instance.Show();
        EngineHost.Run(0.4f);
        Assert.True(panel.uitween[0].gameObject.activeSelf && panel.isShow);
    }

    [Fact]
    public void ClockAndDistanceTextsTruncate()
    {
        Play();
        Assert.Equal("02:05", CarParkUICtrl._instance.GetTimeString(125.7f));
        // Minutes are not capped: 6000 seconds gives 100:00.
        Assert.Equal("100:00", CarParkUICtrl._instance.GetTimeString(6000));
        var row = Object.FindObjectOfType<BusStationMappingButton>();
        row.setDistance(1234);
        // 1234 shows as 12.00 km, not 12.34, because the fraction is cut off before the two
        // decimals are written.
        Assert.Equal("12.00 km", row.stationDistance.text);
    }

    [Fact]
    public void FailScreenAndTipsComeOnlyOnce()
    {
        Play();
        var ctrl = CarParkUICtrl._instance;
        var startTip = ctrl.tip;
        Assert.Equal("IngameTip2(Clone)", startTip.name);
        Program.Click("Market");
        // Unity's overloaded == makes a destroyed object equal null, which Assert.Null would not
        // detect.
        Assert.True(startTip == null);
        Assert.Equal("IngameTip3(Clone)", ctrl.tip.name);
        Program.Click("Harbour");
        Program.Click("Market");
        ctrl.showtip2();
        ctrl.showtip2();
        ctrl.OpenFail();
        ctrl.fail.SetActive(false);
        ctrl.OpenFail();
        Assert.False(ctrl.fail.activeSelf);
        // Repeated clicks and showtip2 calls leave one copy of each tip, and a second Play in the
        // same session then shows none.
        var shown = Resources.FindObjectsOfTypeAll<GameObject>().Select(g => g.name).Where(n => n.Contains("Tip"));
        Assert.Equal(new[] { "IngameTip3(Clone)", "Tip2(Clone)" }, shown.OrderBy(n => n));
        Play();
        Assert.Null(CarParkUICtrl._instance.tip);
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name.Contains("Tip"));
    }
}
