/*
 * Builds small inactive scenes by hand for menu, garage and reward scripts and wakes them as a
 * loaded scene is woken. The tests cover control choice and driving, garage wheels, skins and
 * prices, notifications, the daily bonus, the free-mode hint, the reward ad and promotion effects.
 */
using System.Linq;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;
using Object = UnityEngine.Object;

public class MetaTests : GameTest
{
    /// <summary>
    /// Lists child names in sibling order, used to see which wheel is fitted.
    /// </summary>
    static string[] Children(Transform t)
    {
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).name).ToArray();
    }

    [Fact]
    public void ControlsChoiceLightsAndDriving()
    {
        // Saved control type 2 is the third choice, so only Tilt shows on wake; pressing
        // ChooseButtons then saves 0.
        PlayerPrefs.SetInt("CtrlType", 2);
        Play();
        var r = Root();
        var choose = r.AddComponent<CtrlChoose>();
        choose.yess = new[] { Scenes.Obj("Buttons", r.transform), Scenes.Obj("Wheel", r.transform), Scenes.Obj("Tilt", r.transform) };
        Scenes.Press("ChooseButtons", r.transform, choose.Choose1);
        Wake(r);
        Assert.Equal(new[] { false, false, true }, choose.yess.Select(y => y.activeSelf));
        Program.Click("ChooseButtons");
        Assert.Equal(0, PlayerPrefs.GetInt("CtrlType"));
        Assert.Equal(new[] { true, false, false }, choose.yess.Select(y => y.activeSelf));
        var bus = CarParkGameRule.single.userCar.transform;
        CrossPlatformInputManager.SetAxis("Horizontal", 1);
        // Reversing with the wheel full right lights the right indicator, plays the reverse sound,
        // and moves the bus back along z while turning it.
        Drive(-1, 1);
        Assert.True(Find<Transform>("RightLight").gameObject.activeSelf);
        Assert.Contains("CarBackSound", MasterAudio.PlayedSounds);
        Assert.InRange(bus.position.z, -31, -20);
        Assert.NotEqual(0, bus.eulerAngles.y);
        // The engine is running after Play, so this call stops it and the forward input below
        // moves nothing.
        CarParkGameRule.single.userCar.KillOrStartEngine();
        var at = bus.position;
        Drive(1, 0.5f);
        Assert.Equal(at, bus.position);
    }

    [Fact]
    public void GarageFitsWheelsAndSkins()
    {
        var r = Root();
        var wheels = r.AddComponent<PartyBusWheelChanger>();
        Scenes.Obj("PlacedWheel", r.transform);
        var skin = r.AddComponent<RandomSkin>();
        var (source, a, b, glass) = (new Material(), new Material(), new Material(), new Material());
        var body = Scenes.Add<MeshRenderer>("Body", r.transform);
        // Both source slots must take the same random target while the glass slot stays. A second
        // ReplaceWheelMaterial still swaps those slots even though they no longer hold source.
        body.sharedMaterials = new[] { source, glass, source };
        skin.sourceMaterial = source;
        skin.targetMaterialList.AddRange(new[] { a, b });
        skin.GetRendererList();
        Wake(r);
        var m = body.sharedMaterials;
        Assert.Contains(m[0], new[] { a, b });
        Assert.Equal(new[] { m[0], glass, m[0] }, m);
        skin.randomMaterial = m[0] == a ? b : a;
        skin.ReplaceWheelMaterial();
        Assert.Equal(new[] { skin.randomMaterial, glass, skin.randomMaterial }, body.sharedMaterials);
        var items = Main.Sington().GetAnyData<GDEItemData>("Item");
        // Each UpdateWheel removes the fitted wheel and adds the item's own. The frame lets the
        // destroy take effect, leaving one wheel child.
        wheels.UpdateWheel(items[1]);
        EngineHost.Frame(0.02f);
        Assert.Equal(new[] { "Body", "Wheel2" }, Children(r.transform));
        wheels.UpdateWheel(items[2]);
        EngineHost.Frame(0.02f);
        Assert.Equal(new[] { "Body", "Wheel3" }, Children(r.transform));
    }

    [Fact]
    public void GarageMarksOnlyLockedAffordableCarsAndUpgradesBelowTop()
    {
        var garage = Scenes.Add<GarageRedShow>("Garage", null);
        var cars = Main.Sington().GetAnyData<GDECarData>("Car");
        Assert.False(garage.CheckBuyCar(cars, 4999));
        Assert.True(garage.CheckBuyCar(cars, 5000));
        Assert.True(garage.CheckUpgrade(cars[0], 1000));
        Assert.False(garage.CheckUpgrade(cars[0], 999));
        // At level 5, the top, no amount of money allows an upgrade.
        cars[0].nowLevel = 5;
        Assert.False(garage.CheckUpgrade(cars[0], 100000));
    }

    [Fact]
    public void NotificationsReachOnlyLiveObservers()
    {
        var live = Scenes.Add<UITween>("Live", null);
        var gone = Scenes.Add<UITween>("Gone", null);
        NotificationCenter.DefaultCenter.AddObserver(live, "Hide");
        NotificationCenter.DefaultCenter.AddObserver(gone, "Hide");
        Object.Destroy(gone.gameObject); // messaging it throws
        // The frame lets the destroy take effect before the post, so the dead observer is skipped
        // rather than messaged.
        EngineHost.Frame(0.02f);
        NotificationCenter.DefaultCenter.PostNotification(null, "Hide");
        Assert.True(live.isHide);
    }

    /// <summary>
    /// Builds a three-day bonus panel paying 10, 20 and 30, or 100, 200 and 300 after an ad, with
    /// an icon and two reward labels for each day, and wakes it.
    /// </summary>
    static DailyBonusControl Bonus()
    {
        var r = Root();
        var control = r.AddComponent<DailyBonusControl>();
        var data = r.AddComponent<DayBonusData>();
        data.datDatas = new DayBonusData.dayData[3];
        for (int i = 0; i < 3; i++)
        {
            data.datDatas[i] = new DayBonusData.dayData { money = 10 * (i + 1), aDMoney = 100 * (i + 1) };
            var item = Scenes.Add<CoinItem>("Day" + i, r.transform);
            item.icon = Scenes.Add<Image>("Icon", item.transform);
            item.nomalReward = Scenes.Label("Reward", item.transform);
            item.ADReward = Scenes.Label("ADReward", item.transform);
            control.dayList.Add(item);
        }
        Wake(r);
        return control;
    }

    [Fact]
    public void DailyBonusOpensFillsAndPaysOncePerDay()
    {
        var r = Root();
        var example = r.AddComponent<DailyBonusExample>();
        Scenes.Press("DailyBonus", r.transform, example.OnOpen);
        Wake(r);
        Program.Click("DailyBonus");
        Assert.NotNull(GameObject.Find("DailyBonusCanvas(Clone)"));
        var control = Bonus();
        // FreshData writes each day's amounts with a plus sign, the ad amounts included.
        control.GetComponent<DayBonusData>().FreshData();
        Assert.Equal(new[] { "+10", "+20", "+30" }, control.dayList.Select(d => d.nomalReward.text));
        Assert.Equal("+300", control.dayList[2].ADReward.text);
        var user = Main.Sington().GetUserData();
        control.GetReward();
        control.GetReward();
        Assert.Equal(10, user.money);
        // Each later day needs a fresh panel after OneDayLater, and the running total goes 10, 20,
        // 40.
        example.OneDayLater();
        Bonus().GetReward();
        Assert.Equal(20, user.money);
        example.OneDayLater();
        Bonus().GetReward();
        Assert.Equal(40, user.money);
    }

    [Fact]
    public void FreeModeBarShowsStarsAndHint()
    {
        PlayerPrefs.SetInt("NowUnLockStar", 5);
        var r = Root();
        var s = r.AddComponent<UnlockStarShow>();
        s.scheduleImage = Scenes.Add<Image>("Bar", r.transform);
        s.mask = Scenes.Obj("Mask", r.transform).GetComponent<RectTransform>();
        s.nowNum = Scenes.Label("Now", r.transform);
        s.needNum = Scenes.Label("Need", r.transform);
        s.ShowHintInfo = Scenes.Label("HintInfo", r.transform);
        s.Tip = Scenes.Label("Tip", r.transform);
        s.minMaskPos = new Vector2(-200, 0);
        var hit = Scenes.Add<FreeModHit>("FreeModHit", r.transform);
        hit.hitText = Scenes.Label("HitText", hit.transform);
        Scenes.Press("Hint", r.transform, s.ShowHint);
        Wake(r);
        // 5 of 20 stars puts the bar a quarter of the way from minMaskPos x -200 toward 0: -200 +
        // 0.25 × 200 = -150.
        Assert.Equal(-150, s.scheduleImage.rectTransform.anchoredPosition.x);
        Assert.Equal("5/20", s.nowNum.text + s.needNum.text);
        Program.Click("Hint");
        Assert.Equal("Free Mode won't be unlocked until you get 20 stars", hit.hitText.text);
        Assert.True(hit.hitText.gameObject.activeSelf);
        EngineHost.Run(2);
        Assert.False(hit.hitText.gameObject.activeSelf);
    }

    [Fact]
    public void RewardAdButtonOffersNoAdThenRewardsOnce()
    {
        var r = Root();
        var ad = r.AddComponent<WatchADsGetRewardNoWait>();
        ad.watchAdButton = Scenes.Add<Button>("WatchAd", r.transform);
        ad.noAdButton = Scenes.Add<Button>("NoAd", r.transform);
        int rewards = 0;
        // Counts OnReward calls to check that the reward fires exactly once.
        ad.OnReward.AddListener(() => rewards++);
        Wake(r);
        Assert.True(ad.noAdButton.gameObject.activeSelf);
        Assert.False(ad.watchAdButton.gameObject.activeSelf);
        // The buttons follow the ad's ready state frame by frame, so one Frame is needed before
        // the change shows.
        SDKManager.Instance().SetRewardAdReady(true);
        EngineHost.Frame(0.02f);
        Assert.False(ad.noAdButton.gameObject.activeSelf);
        Program.Click("WatchAd");
        ad.OnRewardAdCompleted();
        Assert.Equal(1, rewards);
        Assert.True(ad.noAdButton.gameObject.activeSelf);
    }

    [Fact]
    public void PromotionEffectsAndClickSound()
    {
        var r = Root();
        var more = r.AddComponent<MoreGameAnimation>();
        more.hasObject = Scenes.Obj("Promo", r.transform);
        // NoPromo starts inactive, so the swap after 0.58 s can be seen.
        more.noObject = Scenes.Obj("NoPromo", r.transform, 0, 0, 0, false);
        var door = Scenes.Add<MeshRenderer>("Door", r.transform);
        door.gameObject.AddComponent<ColorDoor>();
        var blink = Scenes.Add<MeshRenderer>("Blink", r.transform);
        blink.gameObject.AddComponent<MaterialColorBlink>().time = 0.6f;
        var park = Scenes.Add<MeshRenderer>("Park", r.transform);
        park.gameObject.AddComponent<ParkTextrues>().color = Color.green;
        var tips = r.AddComponent<ChangeTips>();
        tips.strs = new[] { "a", "b" };
        // There are two sprites, so after 2 s the image must show a different one than at first.
        tips.tipsSprite = new[] { new Sprite { name = "t0" }, new Sprite { name = "t1" } };
        tips.tipsImage = Scenes.Add<Image>("Tips", r.transform);
        var click = r.AddComponent<ButtonSoundOnClick>();
        click.click = new AudioClip();
        Wake(r);
        // 0.58 s sits just under the blink time of 0.6, and the park texture has scrolled about
        // 0.6 by then; both values are checked to one decimal.
        EngineHost.Run(0.58f);
        Assert.False(more.hasObject.activeSelf);
        Assert.True(more.noObject.activeSelf);
        Assert.Equal(0.5f, door.material.color.g, 1);
        Assert.Equal(0, blink.material.GetColor("_TintColor").a, 1);
        Assert.Equal(Color.green, park.material.GetColor("_TintColor"));
        Assert.Equal(0.6f, park.material.GetTextureOffset("_MainTex").x, 1);
        Assert.Equal(1, tips.tipsImage.color.a, 2);
        var first = tips.tipsImage.sprite;
        EngineHost.Run(2);
        Assert.NotSame(first, tips.tipsImage.sprite);
        Assert.Same(click.click, click.GetComponent<AudioSource>().clip);
    }
}
