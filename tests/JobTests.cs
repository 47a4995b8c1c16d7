/*
 * Runs the game's jobs end to end: each test begins with Start, Menu or Game, given saved settings
 * as key and value pairs, then drives the run with typed lines through Run and checks what Run
 * printed and the state read back afterwards. Plug-in calls show up as the lines AndroidJavaClass
 * prints, and answer lines queue its replies, looked up by method and first argument when a
 * returning call runs. Time passes in wait lines, so each timed expectation is a sum of waits;
 * some tests set static Sdk timers to shorten a countdown.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Session;

/// <summary>One test for each job in JOBS.md, through the host's scenes and typed lines.</summary>
public class JobTests
{
    [Fact]
    public void Job01_LoadingTextCyclesAndTheSdkStartsAt3s()
    {
        Start();
        // The waits add up to 0.5, 1.5 and 2.5 seconds for one, two and three dots, then 3.1
        // seconds for the plug-in start, so that call falls between 2.5 and 3.1 seconds.
        Run("wait 0.5");
        Assert.Equal("加载中.", Text("text"));
        Run("wait 1");
        Assert.Equal("加载中..", Text("text"));
        Run("wait 1");
        Assert.Equal("加载中...", Text("text"));
        Assert.True(Active("Notice"));
        Assert.Contains("plug-in: U3dCallIOS(800, 800, strNull)", Run("wait 0.6"));
        Assert.False(Active("Notice"));
        Assert.True(Active("Loading"));
        Assert.Equal("加载中.", Text("text"));
    }

    [Fact]
    public void Job02_SdkReplyReadsTheBannersAndLoadsMain()
    {
        Start();
        // The answers come before 801 because a reply is looked up only when the call is made.
        string o = Run("answer U3dCallIOSBackString 104 1,30,0,60", "answer U3dCallIOSBackString 126 3,20,0,90",
            "answer U3dCallIOSBackString 128 0,5,0,5", "answer U3dCallIOSBackString 103 3,0", "UnityCallSDK SDKCallU3D 801");
        // Of the three banner replies, 126's is taken: its second and fourth fields, 20 and 90,
        // become the two banner times.
        Assert.Equal("126", UnityCallSDK.bannerid);
        Assert.Equal(20, Sdk.bannerTime30);
        Assert.Equal(90, Sdk.bannerTime60);
        Assert.Contains("plug-in: U3dCallIOS(500, strNull, strNull)", o);
        Assert.Contains("plug-in: U3dCallIOS(103, 103, strNull)", o);
        Assert.True(UnityCallSDK.finishInitialize);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Job03_BannerShownOnceThenShortAndLongCycles()
    {
        Start();
        // By Job02's field order, reply 1,2,0,5 gives banner times of 2 and 5 seconds; 801 shows
        // banner 104 exactly once within 0.04 seconds, and 802 shows it no more.
        Assert.Equal(1, Count(Run("answer U3dCallIOSBackString 104 1,2,0,5", "UnityCallSDK SDKCallU3D 801", "wait 0.04"), "U3dCallIOS(104, 104, strNull)"));
        Assert.Equal(0, Count(Run("UnityCallSDK SDKCallU3D 802", "wait 0.04"), "U3dCallIOS(104"));
        // Past the 2-second short time, one getAndRe refresh is made.
        Assert.Equal(1, Count(Run("answer getAndRe 104 104", "wait 2.1"), "getAndRe(104, 104, strNull)"));
        // After event 150, 5.1 seconds brings one new show, matching the 5-second long time.
        Assert.Equal(1, Count(Run("UnityCallSDK SDKCallU3D 150", "wait 5.1"), "U3dCallIOS(104, 104, strNull)"));
        Assert.True(UnityCallSDK.banner30);
        Assert.False(UnityCallSDK.banner60);
    }

    [Fact]
    public void Job04_RewardedAdMutesAndItsReplyRunsTheCallback()
    {
        Start();
        // Starting rewarded ad 53 mutes all sound; its reply runs the waiting callback and sets
        // the volume back to 1.
        Assert.Contains("plug-in: U3dCallIOS(53, 53, strNull)", Run("UnityCallSDK U3dCallSDKAction 53"));
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("callback: ran", Run("UnityCallSDK SDKCallU3D 53"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void Job05_AdImageReachesItsHandler()
    {
        Start();
        // The id carries spaces and the title a trailing space, yet 120 matches the requested id
        // and the title prints trimmed.
        string o = Run("UnityCallSDK SendGetImageID 120",
            "UnityCallSDK GetImageBytes {\"id\":\" 120 \",\"title\":\"t \",\"message\":\"m\",\"image\":\"AQID\",\"adRPB\":\"r\"}");
        Assert.Contains("plug-in: U3dCallIOS(120, strNull, strNull)", o);
        Assert.Contains("image: 3 bytes, title t, message m, adRPB r", o);
        // An image for 121, which was not requested here, logs an error and never reaches the
        // handler.
        o = Run("UnityCallSDK GetImageBytes {\"id\":\"121\",\"title\":\"t\",\"message\":\"m\",\"image\":\"AQID\",\"adRPB\":\"r\"}");
        Assert.Contains("error: 接收广告图片出错", o);
        Assert.DoesNotContain("image:", o);
    }

    [Fact]
    public void Job06_OtherPluginCalls()
    {
        Start();
        // level_end passes strNull for its three extra slots even when four values are given,
        // while level_start passes its three on.
        string o = Run("UnityCallSDK OnlyMsgCallSDK 7 a b", "UnityCallSDK U3dCallSDKReturnString 9 x", "UnityCallSDK U3dCallSDKReturnid 130",
            "UnityCallSDK U3dCallFireBase level_start 3 a b c", "UnityCallSDK U3dCallFireBase level_end 3 a b c d", "answer U3dCallIOSBackString 9 yes");
        Assert.Contains("plug-in: U3dCallAdListener(7, a, b)", o);
        Assert.Contains("plug-in: U3dCallIOSBackString(9, x, strNull)", o);
        Assert.Contains("plug-in: getAndRe(130, strNull, strNull)", o);
        Assert.Contains("plug-in: getGameProgress(level_start, 3, a, b, c)", o);
        Assert.Contains("plug-in: getGameProgress(level_end, 3, strNull, strNull, strNull)", o);
        // This answer comes after the calls above, so it serves only this direct call.
        Assert.Equal("yes", UnityCallSDK.U3dCallSDKReturnString("9"));
    }

    [Fact]
    public void Job07_DailyBoxesResetOnANewDay()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        // Yesterday's boxtime resets openbox to 0 and stores today's date as yyyyMMdd; with no
        // boxtime the same happens, and only today's date keeps 5.
        Start("boxtime", DateTime.Now.AddDays(-1).ToString("yyyyMMdd"), "openbox", 5);
        Assert.Equal(0, Pref("openbox"));
        Assert.Equal(today, PlayerPrefs.GetString("boxtime"));
        Start("openbox", 5);
        Assert.Equal(0, Pref("openbox"));
        Assert.Equal(today, PlayerPrefs.GetString("boxtime"));
        Start("boxtime", today, "openbox", 5);
        Assert.Equal(5, Pref("openbox"));
    }

    [Fact]
    public void Job08_TimedSecondWeaponCountsDownToOwned()
    {
        Menu("coin", 1000);
        // Buying from 1000 coins leaves 800, so this timed weapon costs 200; wq1timing 1 marks its
        // countdown as running.
        Run("gameManageMain btnSecondWqNext", "gameManageMain btnBuy_Secondwq");
        Assert.Equal(800, Pref("coin"));
        Assert.Equal("800", Text("coinText"));
        Assert.Equal(1, Pref("wq1timing"));
        Run("wait 0.04");
        Assert.Equal("39:59", Text("reduceTime_Text"));
        // With 0.05 seconds left, the next 0.1-second wait ends the countdown: the weapon is
        // owned, wq1timing becomes 2 and the use button replaces the timer.
        Sdk.timer_wq1 = 0.05f;
        Run("wait 0.1");
        Assert.Equal(1, Pref("secondwq1"));
        Assert.Equal(2, Pref("wq1timing"));
        Assert.False(Active("reduceTime"));
        Assert.True(Active("btnwpUse_2"));
    }

    [Fact]
    public void Job09_SkinsShop()
    {
        Menu("coin", 600);
        Run("gameManageMain btnBodyNext");
        // This skin is gated on ads: 0/3 matches the three watched ads Job12 needs.
        Assert.True(Active("tipBody_Box"));
        Assert.Equal("0/3", Text("tipBody_Text"));
        Assert.False(Active("btnBodyBuy"));
        Run("gameManageMain btnBodyNext");
        // This skin costs 500 and has 200 health; buying from 600 leaves 100 and selects it as
        // bodyUse 2.
        Assert.Equal("500", Price("bodyPrice"));
        Assert.Equal("血量: 200", Text("HPbodyText"));
        Assert.Equal("body2", Get<SpriteRenderer>("menuPlayer").sprite.name);
        Assert.True(Active("btnBodyBuy"));
        Assert.Contains("getGameProgress(weapon, body2, strNull, strNull, strNull)", Run("gameManageMain btnBuy_body"));
        Assert.Equal(100, Pref("coin"));
        Assert.Equal("100", Text("coinText"));
        Assert.Equal(1, Pref("body2"));
        Assert.Equal(2, Pref("bodyUse"));
        Assert.True(Active("btnBodyUse"));
        // Paging wraps from skin 2 back to skin 0.
        Run("gameManageMain btnBodyNext");
        Assert.Equal("body0", Get<SpriteRenderer>("menuPlayer").sprite.name);
        Run("gameManageMain btnBodyPrevious");
        Assert.Equal("body2", Get<SpriteRenderer>("menuPlayer").sprite.name);
    }

    [Fact]
    public void Job10_FirstWeaponShop()
    {
        Menu("coin", 150);
        Run("gameManageMain btnFirstWqNext");
        // Weapon 1 costs 100 with attack 20; buying from 150 leaves 50.
        Assert.Equal("100", Price("firstwqPrice"));
        Assert.Equal("攻击力: 20", Text("atkFirstWqText"));
        Transform node = Find("menuWqNode").transform;
        // The preview node holds the clone, then its sprite and trail, in that order.
        Assert.Equal(new[] { "firstwq1(Clone)", "sprite", "trail" }, node.children.Select(c => c.name));
        Assert.Equal("firstwq1", node.Find("sprite").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Contains("getGameProgress(weapon, firstwq1,", Run("gameManageMain btnBuy_Firstwq"));
        Assert.Equal(50, Pref("coin"));
        Assert.Equal(1, Pref("firstwq1"));
        Assert.Equal(1, Pref("firstwqUse"));
        // Two steps back is a box-gated weapon; three more reach one gated on 10 ads.
        Run("gameManageMain btnFirstWqPrevious", "gameManageMain btnFirstWqPrevious");
        Assert.True(Active("tipwq1_Box"));
        Run("gameManageMain btnFirstWqPrevious", "gameManageMain btnFirstWqPrevious", "gameManageMain btnFirstWqPrevious");
        Assert.True(Active("tipwq1_AD"));
        Assert.Equal("0/10", Text("tipwq1_Text"));
    }

    [Fact]
    public void Job11_SecondWeaponBrowsing()
    {
        Menu("secondwq2", 1, "wq4timing", 1);
        Run("gameManageMain btnSecondWqPrevious");
        Assert.Equal("600", Price("secondwqPrice"));
        Assert.True(Active("btnwpBuy_2"));
        Run("gameManageMain btnSecondWqPrevious", "gameManageMain btnSecondWqPrevious", "wait 0.02");
        Assert.True(Active("reduceTime"));
        // The countdown for wq4 is long enough to show hours.
        Assert.Equal("01:39:59", Text("reduceTime_Text"));
        Run("gameManageMain btnSecondWqPrevious");
        Assert.True(Active("tipwq2_AD"));
        Assert.Equal("0/20", Text("tipwq2_Text"));
        Run("gameManageMain btnSecondWqPrevious");
        // Showing the owned secondwq2 selects it, setting both secondwqUse and secondwqGet to 2.
        Assert.True(Active("btnwpUse_2"));
        Assert.Equal(2, Pref("secondwqUse"));
        Assert.Equal(2, Pref("secondwqGet"));
    }

    [Fact]
    public void Job12_WatchedAdsMakeSkin1Receivable()
    {
        Menu("watchAD", 2);
        // The ad reply raises watchAD from 2 to 3, making skin 1 receivable (body1receive 1).
        Run("gameManageMain Box1AD", "UnityCallSDK SDKCallU3D 53", "gameManageMain btnBodyNext");
        Assert.Equal(3, Pref("watchAD"));
        Assert.Equal(1, Pref("body1receive"));
        Assert.True(Active("btnBodyReceive"));
        // Receiving twice reports the skin once; body1receive moves to 2.
        Assert.Equal(1, Count(Run("gameManageMain ReceiveBody1", "gameManageMain ReceiveBody1"), "getGameProgress(weapon, body1,"));
        Assert.Equal(1, Pref("body1"));
        Assert.Equal(2, Pref("body1receive"));
        Assert.True(Active("btnBodyUse"));
    }

    [Fact]
    public void Job13_FreeBoxAndSecondBox()
    {
        Menu();
        // Only the reply to ad 53 grants the free box, setting openbox and openbox2 to 1 and
        // opening the draw.
        Assert.Contains("plug-in: U3dCallIOS(53, 53, strNull)", Run("gameManageMain Box1AD"));
        Assert.Contains("getGameProgress(free_box, 1,", Run("UnityCallSDK SDKCallU3D 53"));
        Assert.Equal(1, Pref("openbox"));
        Assert.Equal(1, Pref("openbox2"));
        Assert.True(Active("draw"));
        Assert.Equal("freeBox", Get<Image>("rewardImage").sprite.name);
        Run("gameManageMain Box2Click");
        Assert.Equal(0, Pref("openbox2"));
        Assert.False(Active("box2"));
        Assert.Equal("secondBox", Get<Image>("rewardImage").sprite.name);
        // With openbox at 20, box 1 no longer asks for an ad and shows a tip.
        PlayerPrefs.SetInt("openbox", 20);
        Assert.DoesNotContain("U3dCallIOS(53", Run("gameManageMain Box1AD"));
        Assert.True(Active("boxTip"));
    }

    [Fact]
    public void Job14_SecondWeaponSlotUnlocksAtLevel6()
    {
        // At level 6 the tutorial begins about one second in; by 2.02 seconds the cover shows, and
        // by 5.22 seconds lockwq is saved as 1 and the guide shows.
        Menu("level", 6);
        Assert.Contains("plug-in: getGameProgress(tutorial_begin, , strNull, strNull, strNull)", Run("wait 1.02"));
        Run("wait 1");
        Assert.True(Active("hide"));
        Assert.False(Get<Image>("lockwq").enabled);
        Run("wait 3.2");
        Assert.Equal(1, Pref("lockwq"));
        Assert.False(Active("lockwq"));
        Assert.False(Active("hide"));
        Assert.True(Active("guide"));
        Assert.Equal("unlock", Get<Image>("lockImage").sprite.name);
        string o = Run("gameManageMain turorialClick1", "gameManageMain turorialClick2", "gameManageMain turorialClick3", "gameManageMain UnlockClick");
        Assert.Contains("getGameProgress(tutorial_first, ,", o);
        Assert.Contains("getGameProgress(tutorial_second, ,", o);
        Assert.Contains("getGameProgress(tutorial_third, ,", o);
        Assert.True(Active("unlockTip"));
    }

    [Fact]
    public void Job15_MenuButtons()
    {
        Menu("coin", 500);
        // Deleting all settings takes coin and body0 back to 0.
        Run("gameManageMain btnDeleteAll");
        Assert.Equal(0, Pref("coin"));
        Assert.Equal(0, Pref("body0"));
        Run("gameManageMain btnPlay");
        Assert.Equal("game", SceneManager.GetActiveScene().name);
        Assert.True(Active("Player"));
    }

    [Fact]
    public void Job16_MenuPlayerIsPushedBackToItsStart()
    {
        Menu();
        Transform player = Find("menuPlayer").transform;
        // Moved down and left of its place, the menu player drifts back, so both coordinates grow.
        player.position = new Vector3(-3, -2, 0);
        Run("wait 0.5");
        Assert.True(player.position.x > -3);
        Assert.True(player.position.y > -2);
    }

    [Fact]
    public void Job17_LuckyDrawStopsOnThePrizeAndPaysIt()
    {
        // Coins for each prize by its index in draw.sprites; index 4 pays no coins and gives a
        // weapon instead.
        int[] prizes = { 100, 1000, 2000, 300, 0, 500 };
        Menu("coin", 12345, "openbox2", 1);
        Run("gameManageMain Box2Click", "wait 6");
        // Six seconds after box 2 opens, the tweens with id 1 have restarted exactly once.
        Assert.Equal(1, Count(Printed, "tween: all with id 1 restarted"));
        LuckyDraw draw = Get<LuckyDraw>("draw");
        // The landed prize is the one image exactly at x 0; Single fails if none or several are.
        Image centre = draw.imageOrigins.Single(i => i.transform.position.x == 0);
        int prize = Array.IndexOf(draw.sprites, centre.sprite);
        Assert.Contains("tween: " + centre.name + " restarted", Printed);
        Run("draw Load");
        Assert.True(Active("settlement"));
        Assert.False(Active("drawMain"));
        if (prize == 4) Assert.True(Active("weaponOne"));
        else Assert.Equal(prizes[prize].ToString(), Text("coinPrize"));
        Assert.Contains("tween: path", Run("draw GetReward", "wait 1.1"));
        Assert.False(Active("settlement"));
        Assert.NotEqual("12345", Text("coinText"));
        // Afterwards saved and shown coins include the prize: index 2 turns 12345 into 14345.
        Run("draw OnCoinEnd");
        Assert.Equal(12345 + prizes[prize], Pref("coin"));
        Assert.Equal((12345 + prizes[prize]).ToString(), Text("coinText"));
        Assert.False(Active("draw"));
    }

    [Fact]
    public void Job18_GameStartBuildsTheChosenHero()
    {
        // Skin 2 gives 200 health in both controller and bar; the first weapon hangs by a hinge
        // from wqNode's rigidbody.
        Game("bodyUse", 2, "firstwqUse", 3, "lockwq", 1, "secondwqGet", 2);
        Assert.Equal(200, Get<playerControl>("Player").HP);
        Assert.Equal(200, Get<HPshow>("Player").HP);
        Assert.Equal("body2", Get<SpriteRenderer>("body").sprite.name);
        GameObject node = Find("wqNode"), first = Find("firstwq3(Clone)"), second = Find("secondwq2(Clone)");
        Assert.Same(node.transform, first.transform.parent);
        Assert.NotNull(first.GetComponent<BoxCollider>());
        Assert.Same(node.GetComponent<Rigidbody>(), first.GetComponent<HingeJoint>().connectedBody);
        // The second weapon hinges at z -0.5; the two sprites sit at z 0.5 and -0.5 in child
        // order.
        Assert.Equal(-0.5f, second.GetComponent<HingeJoint>().connectedAnchor.z);
        Assert.Equal(new[] { 0.5f, -0.5f }, node.transform.children.Where(c => c.name == "sprite").Select(c => c.position.z));
        Collider player = Get<Collider>("Player");
        // IgnoreCollision stores both orders, so either pair order is found.
        Assert.Contains((first.GetComponent<Collider>(), player), Physics.ignored);
        Assert.Contains((second.GetComponent<Collider>(), player), Physics.ignored);
        // Without lockwq 1 the slot stays locked and no second weapon is made.
        Game("secondwqGet", 2);
        Assert.DoesNotContain(Engine.objects, o => o.name == "secondwq2(Clone)");
    }

    [Fact]
    public void Job19_DragMovesThePlayerByTheOffset()
    {
        Game();
        Transform player = Find("Player").transform;
        // 72 pixels is 2 units at 36 pixels per unit, and 36 pixels is 1 unit; the expected 3 and
        // 1.5 are one and a half times those, rounded to one decimal.
        Run("mouse down 640 360", "wait 0.02", "mouse move 712 360", "wait 2");
        Assert.Equal(3, player.position.x, 1);
        Run("mouse up", "wait 0.02", "mouse down 640 360", "wait 0.02", "mouse move 640 396", "wait 2");
        // A new drag from the same point keeps x at 3, so movement follows the offset from
        // touch-down, not the touch position.
        Assert.Equal(3, player.position.x, 1);
        Assert.Equal(1.5, player.position.y, 1);
    }

    [Fact]
    public void Job20_DamageShowsTheBarAndDeathEndsTheGame()
    {
        Game();
        Run("wait 0.2");
        // After 25 damage the black bar is 100 wide and the red 75, the health left of 100.
        string o = Run("Player HPdown 25", "wait 0.02", "show");
        Assert.Matches("GUI: blood_black at .* size 100 x 10", o);
        Assert.Matches("GUI: blood_red at .* size 75 x 10", o);
        Assert.True(Get<ObjectShake>("Main Camera").shake > 0);
        Run("wait 1.5");
        Assert.Empty(GUI.drawn);
        // A further 100 damage ends the level 1 run with the fail result, hidden body and weapons,
        // a disabled collider and death effects.
        o = Run("Player HPdown 100");
        Assert.Contains("getGameProgress(level_field, 1, strNull, strNull, strNull)", o);
        Assert.Contains("getGameProgress(missionfield_1, , strNull, strNull, strNull)", o);
        Assert.Contains("getGameProgress(first_level_field, 1,", o);
        Assert.True(Active("result"));
        Assert.Equal("fail", Get<Image>("result").sprite.name);
        Assert.False(Active("body"));
        Assert.False(Active("wqNode"));
        Assert.False(Get<Collider>("Player").enabled);
        Assert.True(Active("FX_die(Clone)"));
        Assert.True(Active("jls(Clone)"));
    }

    [Fact]
    public void Job21_EdgesPutThePlayerBackInside()
    {
        Game();
        Transform player = Find("Player").transform;
        foreach ((Vector3 at, Vector3 back) in new[] {
            (new Vector3(0, 9.5f, 0), new Vector3(0, 8, 0)), (new Vector3(0, -9.5f, 0), new Vector3(0, -8, 0)),
            (new Vector3(-17.5f, 0, 0), new Vector3(-16, 0, 0)), (new Vector3(17.5f, 0, 0), new Vector3(16, 0, 0)) })
        {
            player.position = at;
            Run("wait 0.02");
            // Each point is 1.5 past an edge; one frame later the player sits exactly at y 8 or x
            // 16, moved only on the crossed axis.
            Assert.Equal(back, player.position);
        }
    }

    [Fact]
    public void Job22_EnemyWavesEndWithTheBoss()
    {
        Game("level", 3);
        // Level 3 has 4 enemies; after 12.1 seconds all have spawned, the boss last in
        // Engine.objects order.
        Assert.Equal(4, Get<gameManage>("gameManage").enemyCount);
        Run("wait 12.1");
        GameObject[] enemies = Engine.objects.Where(o => o.name.StartsWith("enemy") && o.name.EndsWith("(Clone)") || o.name == "boss(Clone)").ToArray();
        Assert.Equal(4, enemies.Length);
        Assert.Equal("boss(Clone)", enemies.Last().name);
        Assert.True(Active("enemyTip"));
        // Every enemy is at |y| 10 and |x| 20, since |x/y| is 2.
        Assert.All(enemies, e => Assert.Equal(2, Math.Abs(e.transform.position.x / e.transform.position.y)));
        Assert.All(enemies, e => Assert.Equal(10, Math.Abs(e.transform.position.y)));
    }

    [Fact]
    public void Job23_PauseStopsScaledTimeOnlyInTheGame()
    {
        Start("wq0timing", 1, "wq0timer", 500f);
        // Pause event 151 leaves the time scale at 1 outside the game scene but sets it to 0 in
        // the game.
        Run("answer U3dCallIOSBackString 104 1,30,0,60", "UnityCallSDK SDKCallU3D 801", "wait 0.04", "UnityCallSDK SDKCallU3D 151");
        Assert.Equal(1, Time.timeScale);
        Run("gameManageMain btnPlay", "wait 0.04", "UnityCallSDK SDKCallU3D 151");
        Assert.Equal(0, Time.timeScale);
        float countdown = Sdk.timer_wq0, banner = Sdk.bannerTimer30;
        // During a paused second the weapon countdown holds while the banner timer gains 1, to two
        // decimals.
        Run("wait 1");
        Assert.Equal(countdown, Sdk.timer_wq0);
        Assert.Equal(banner + 1, Sdk.bannerTimer30, 2);
    }

    [Fact]
    public void Job24_CameraShakesThenReturns()
    {
        Game();
        Transform cam = Find("Main Camera").transform;
        // The shake moves the camera off (0, 0, -10) by more than 0 and at most 0.7; 0.5 seconds
        // later it is back exactly.
        Get<ObjectShake>("Main Camera").shake = 0.5f;
        Run("wait 0.1");
        Vector3 d = cam.position - new Vector3(0, 0, -10);
        float distance = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        Assert.InRange(distance, 1e-6f, 0.7f);
        Run("wait 0.5");
        Assert.Equal(new Vector3(0, 0, -10), cam.position);
    }

    [Fact]
    public void Job25_RotateMeMovesAlongX()
    {
        Menu();
        Transform cloud = Find("cloud").transform;
        float x = cloud.position.x;
        Run("wait 1");
        // The cloud moves 1 unit along x per second.
        Assert.Equal(x + 1, cloud.position.x, 2);
    }

    [Fact]
    public void Job26_SoundsPlayOnOneSource()
    {
        Game();
        // Two plays of hit print two lines from a single AudioSource on the sound object.
        Assert.Equal(2, Count(Run("sound play hit", "sound play hit"), "audio: sound plays hit"));
        Assert.Single(Find("sound").components.OfType<AudioSource>());
        // An unknown clip logs error 1 and plays nothing.
        string o = Run("sound play nothing");
        Assert.Contains("error: 1", o);
        Assert.DoesNotContain("plays", o);
    }
}
