/*
 * Checks reward payouts and the UI animations that show them. The mission reward panel pays its
 * shown items in turn and then calls back, and the money counter counts toward UserData.money.
 * Reward text copies either fly to a marker or fade in place, and TextChangeAnimation counts up
 * and down. State comes from Play or from small hierarchies built under Root and woken with Wake,
 * and EngineHost.Run advances time so that values can be sampled mid-animation and at the end.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void RewardPanelPaysShownItemsThenCallsBackAndCashPaysAfterItsFlight()
    {
        Play();
        var ctrl = CarParkUICtrl._instance;
        var fill = ctrl.showReward;
        var user = Main.Sington().GetUserData();
        // Two middle items and three passengers become the texts 3, fare 1, 2 and 200.
        BusMissionManage.single.completedMiddleItemsCount = 2;
        BusMissionManage.single.getOffpassengeNumber = 3;
        int done = 0;
        fill.ShowInfo(() => done++);
        Assert.Equal(new[] { "3", "1", "2", "200" }, new[] { fill.totalPassengesText.text, fill.titalFareText.text, fill.middleStationNumberText.text, fill.middleStationRewardText.text });
        // The fare of 1 is paid by 1.2 s and the 200 item reward by 2.5 s, and only then does the
        // callback fire.
        EngineHost.Run(1.2f);
        Assert.Equal(1, user.money);
        EngineHost.Run(1.3f);
        Assert.Equal(201, user.money);
        Assert.Equal(1, done);
        // The counters were cleared: both items read "0" and are skipped.
        fill.ShowInfo(() => done++);
        EngineHost.Frame(0.02f);
        Assert.Equal(2, done);
        ctrl.ShowGameUI();
        // A ShowReward(50) payment lands only after its Cash copy has flown to MoneyTarget: money
        // is still 201 at 1.5 s and 251 by 2.1 s.
        ctrl.ShowReward(50);
        EngineHost.Run(1.5f);
        Assert.Equal("MoneyTarget", Find<Text>("Cash(Clone)").transform.parent.name);
        Assert.Equal(201, user.money);
        EngineHost.Run(0.6f);
        Assert.Equal(251, user.money);
    }

    [Fact]
    public void MoneyCounterCountsUpToTheNewBalance()
    {
        var root = Root();
        var label = Scenes.Label("Money", root.transform, "0");
        label.gameObject.AddComponent<moneyShow>().text = label;
        var user = Main.Sington().GetUserData();
        user.money = 40;
        // On waking, the counter shows the current balance at once; later rises count up over
        // about two seconds.
        Wake(root);
        Assert.Equal("40", label.text);
        user.money = 240;
        EngineHost.Run(1);
        // Halfway through, the label lies strictly between the old and new balances.
        Assert.InRange(int.Parse(label.text), 41, 239);
        EngineHost.Run(1);
        Assert.Equal("240", label.text);
        Assert.Contains("GetReward", MasterAudio.PlayedSounds);
        // Hidden mid-count, the counter takes the next balance once shown again.
        user.money = 300;
        EngineHost.Run(1);
        root.SetActive(false);
        user.money = 350;
        root.SetActive(true);
        EngineHost.Run(2);
        Assert.Equal("350", label.text);
    }

    [Fact]
    public void RewardCopiesFlyToTheMarkerOrFadeInPlaceAndItemsPopWithParticles()
    {
        var root = Root().transform;
        var marker = Scenes.Add<FinalPosition>("MoneyTarget", root, 0, 100);
        var flying = Scenes.Label("Cash", root, "+5").gameObject.AddComponent<FlyingMoney>();
        flying.targetText = flying.transform;
        var inPlace = Scenes.Label("Bonus", root, "+9").gameObject.AddComponent<GetRewardAnim>();
        inPlace.targetText = inPlace.transform;
        // With playAnim2 false, the Bonus copy fades in place and ends at (0, 40, 0) with alpha
        // below 1.
        inPlace.playAnim2 = false;
        var particles = Scenes.Add<UIParticlesManage>("Particles", root);
        particles.congratulationParticle = Scenes.Add<UiAnimation>("Congratulation", root);
        particles.congratulationParticle.gameObject.SetActive(false);
        var item = Scenes.Add<AnimWithGetAnimItem>("Item", root);
        item.getAnimText = Scenes.Label("ItemText", item.transform, "+");
        item.completeEvent = new UnityEvent();
        int paid = 0;
        item.completeEvent.AddListener(() => paid++);
        var show = Scenes.Obj("Show", root, 50).transform;
        Wake(root.gameObject);
        flying.PlayAnim();
        inPlace.PlayAnim();
        // Within 0.35 s the item moves to Show's position, fires completeEvent once and places the
        // Congratulation particle under ItemText.
        item.Show(show, 0.35f);
        EngineHost.Run(1.1f);
        Assert.Equal(new Vector3(0, 40, 0), Find<Text>("Bonus(Clone)").transform.position);
        Assert.True(Find<Text>("Bonus(Clone)").GetComponent<CanvasGroup>().alpha < 1);
        Assert.Equal(show.position, item.transform.position);
        Assert.Equal(1, paid);
        Assert.Equal("ItemText", Find<UiAnimation>("Congratulation(Clone)").transform.parent.name);
        // The Cash copy reaches the marker by 1.85 s, and 0.25 s later no cloned text is left.
        EngineHost.Run(0.75f);
        var copy = Find<Text>("Cash(Clone)").transform;
        Assert.Equal(marker.transform, copy.parent);
        Assert.Equal(marker.transform.position, copy.position);
        EngineHost.Run(0.25f);
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<Text>(), t => t.name.EndsWith("(Clone)"));
    }

    [Fact]
    public void TextCountsUpAndDownInBothModesAndEnds()
    {
        var root = Root();
        var text = Scenes.Label("Score", root.transform, "0");
        var anim = text.gameObject.AddComponent<TextChangeAnimation>();
        anim.speed = 10;
        Wake(root);
        var ends = new List<string>();
        // With speed 10 and a span of 1 s, the count from 0 to 100 reads about 50 at half time,
        // with the "$" prefix kept.
        anim.ChangeNum("$", 100, () => ends.Add(text.text), false, 1);
        EngineHost.Run(0.5f);
        Assert.InRange(int.Parse(text.text.TrimStart('$')), 40, 60);
        EngineHost.Run(0.6f);
        // The overload without a prefix counts down from 100 to 40, so about 70 is expected
        // halfway.
        anim.ChangeNum(40, () => ends.Add(text.text), false, 1);
        EngineHost.Run(0.5f);
        Assert.InRange(int.Parse(text.text), 60, 80);
        EngineHost.Run(0.6f);
        // With true and no duration, the count only has to lie strictly between 40 and 300 at 0.5
        // s, and it ends within 5 s.
        anim.ChangeNum(300, () => ends.Add(text.text), true);
        EngineHost.Run(0.5f);
        Assert.InRange(int.Parse(text.text), 41, 299);
        EngineHost.Run(5);
        anim.ChangeNum(0, () => ends.Add(text.text), true);
        EngineHost.Run(5);
        // Each callback records the final text, so a count that overshoots or ends early would
        // show here.
        Assert.Equal(new[] { "$100", "40", "300", "0" }, ends);
    }
}
