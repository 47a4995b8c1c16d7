/*
 * Checks the game's and the SDK bridge's rules through Session. Each test starts with Start, Menu
 * or Game, which reset the static engine and SDK state and write the given saved settings. Menu
 * adds SDK code 802 to Start, and Game adds btnPlay to Menu. The test then feeds typed host lines
 * through Run and asserts on the text printed since that call, on PlayerPrefs values, on active
 * objects and on fields of UnityCallSDK.Instance. A test that calls Start alone sees the first
 * scene before code 802 has arrived.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Session;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void SdkReplyAsks103OnlyWhenEnabledAnd802SkipsTheBanners()
    {
        Start();
        // A scripted 2,0 reply to back-string query 103 means code 801 queries 103 but never calls
        // U3dCallIOS(103), and bannerid stays null.
        string o = Run("answer U3dCallIOSBackString 103 2,0", "UnityCallSDK SDKCallU3D 801");
        Assert.Contains("U3dCallIOSBackString(103, 103, strNull)", o);
        Assert.DoesNotContain("U3dCallIOS(103", o);
        Assert.Null(UnityCallSDK.bannerid);
        // Restart so that code 802 is seen without the earlier 801. It sends U3dCallIOS(500),
        // makes no back-string query and leaves finishInitialize false.
        Start();
        o = Run("UnityCallSDK SDKCallU3D 802");
        Assert.Contains("plug-in: U3dCallIOS(500, strNull, strNull)", o);
        Assert.DoesNotContain("U3dCallIOSBackString", o);
        Assert.False(UnityCallSDK.finishInitialize);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ThreadGetStateShowsEnabledBannersAndKeepsANonPositiveInterval()
    {
        Start();
        // Traced: id 128 with state 3 is shown and sets bannerTime30 to 7, id 104 with interval 0
        // is shown but keeps the 7, and id 126 with state 2 is not shown and its 9 is ignored.
        Assert.Contains("plug-in: U3dCallIOS(128, 128, strNull)", Run("UnityCallSDK ThreadGetState {\"id\":\"128\",\"state\":\"3\",\"timeInterval\":\"7\",\"act\":\"0\"}"));
        Assert.Equal(7, Sdk.bannerTime30);
        Assert.Contains("plug-in: U3dCallIOS(104, 104, strNull)", Run("UnityCallSDK ThreadGetState {\"id\":\"104\",\"state\":\"1\",\"timeInterval\":\"0\",\"act\":\"0\"}"));
        Assert.Equal(7, Sdk.bannerTime30);
        Assert.DoesNotContain("U3dCallIOS(126", Run("UnityCallSDK ThreadGetState {\"id\":\"126\",\"state\":\"2\",\"timeInterval\":\"9\",\"act\":\"0\"}"));
        Assert.Equal(7, Sdk.bannerTime30);
    }

    [Fact]
    public void AdsMuteOnlyFrom51AndShowOnlyWhenAvailable()
    {
        Start();
        // Action 50 must leave the volume at 1.
        Run("UnityCallSDK U3dCallSDKAction 50");
        Assert.Equal(1, AudioListener.volume);
        // A 2,0 reply blocks ad 109 and a 1,0 reply shows it. SDK code 102 also triggers the
        // U3dCallIOS(109) call on its own.
        Assert.DoesNotContain("U3dCallIOS(109", Run("answer U3dCallIOSBackString 109 2,0", "UnityCallSDK U3dCallSDKForAD 109"));
        Assert.Contains("plug-in: U3dCallIOS(109, 109, strNull)", Run("answer U3dCallIOSBackString 109 1,0", "UnityCallSDK U3dCallSDKForAD 109"));
        Assert.Contains("plug-in: U3dCallIOS(109, 109, strNull)", Run("UnityCallSDK SDKCallU3D 102"));
    }

    [Fact]
    public void SecondWeapon6CountsOnTimer3InHours()
    {
        Menu("coin", 1000);
        // Three hours twenty minutes is 12000 seconds, so the display after about 0.04 s reads
        // 03:19:59.
        Run("gameManageMain btnSecondWqPrevious", "gameManageMain btnBuy_Secondwq", "wait 0.04");
        Assert.Equal(1, Pref("wq3timing"));
        Assert.Equal("03:19:59", Text("reduceTime_Text"));
        // Shrinking the live timer lets the next frames finish it without waiting three hours.
        Sdk.timer_wq3 = 0.01f;
        Run("wait 0.06");
        Assert.Equal(1, Pref("secondwq6"));
        Assert.True(Active("btnwpUse_2"));
    }

    [Fact]
    public void LaunchTakesTheTimeAwayOffTheCountdowns()
    {
        // Timestamps use the yyyy-MM-dd HH:mm:ss format that launch reads back.
        Start("wq0timing", 1, "wq0timer", 1200f, "wq0T", DateTime.Now.AddSeconds(-300).ToString("yyyy-MM-dd HH:mm:ss"),
              "wq4timing", 1, "wq4timer", 6000f, "wq4T", DateTime.Now.AddHours(-3).ToString("yyyy-MM-dd HH:mm:ss"),
              "wq1timing", 1, "wq1timer", 700f);
        // 1200 s minus 300 s away gives 900. The range allows for clock drift, and the value is
        // saved back to the pref.
        Assert.InRange(Sdk.timer_wq0, 895, 901);
        Assert.Equal(Sdk.timer_wq0, PlayerPrefs.GetFloat("wq0timer"));
        // The 6000 s timer has been away 10800 s, so it finishes: timing goes to 2 and the weapon
        // is owned.
        Assert.Equal(2, Pref("wq4timing"));
        Assert.Equal(1, Pref("secondwq4"));
        // With no wq1T stamp the 700 is left untouched.
        Assert.Equal(700, Sdk.timer_wq1);
    }

    [Fact]
    public void ReduceTimeTakes1200OffOrFinishes()
    {
        Menu("coin", 1000);
        Run("gameManageMain btnSecondWqNext", "gameManageMain btnBuy_Secondwq");
        // The first reduce leaves 1200 s and shows the tip. The second, with only 1200 s left,
        // finishes the weapon, and the two ads bring watchAD to 2.
        Assert.Contains("plug-in: U3dCallIOS(51, 51, strNull)", Run("gameManageMain ReduceTimeAD", "UnityCallSDK SDKCallU3D 51"));
        Assert.Equal(1200, Sdk.timer_wq1);
        Assert.Equal(1200, PlayerPrefs.GetFloat("wq1timer"));
        Assert.True(Active("reduceTip"));
        Assert.Contains("getGameProgress(weapon, secondwq1,", Run("gameManageMain ReduceTimeAD", "UnityCallSDK SDKCallU3D 51"));
        Assert.Equal(0, Sdk.timer_wq1);
        Assert.Equal(1, Pref("secondwq1"));
        Assert.Equal(1, Pref("secondwqGet"));
        Assert.Equal(2, Pref("watchAD"));
    }

    [Fact]
    public void TooFewCoinsShowNoMoneyAndBuyNothing()
    {
        Menu("coin", 50);
        // With 50 coins this first buy is asserted not to open the popup.
        Run("gameManageMain btnSecondWqNext", "gameManageMain btnSecondWqNext", "gameManageMain btnSecondWqNext", "gameManageMain btnBuy_Secondwq");
        Assert.False(Active("noMoneyUI"));
        foreach ((string next, string buy) in new[] { ("btnSecondWqNext", "btnBuy_Secondwq"), ("btnFirstWqNext", "btnBuy_Firstwq"), ("btnBodyPrevious", "btnBuy_body") })
        {
            // The popup is hidden before each try, so the assertion proves that this particular
            // buy opened it.
            Find("noMoneyUI").SetActive(false);
            Run("gameManageMain " + next, "gameManageMain " + buy);
            Assert.True(Active("noMoneyUI"));
        }
        // Coins stay at 50 and none of the three items is bought.
        Assert.Equal(50, Pref("coin"));
        Assert.Equal(0, Pref("wq4timing") + Pref("firstwq1") + Pref("body2"));
    }

    [Fact]
    public void TenAndTwentyAdsMakeWeapon3sReceivable()
    {
        // ReduceTime raises watchAD from 9 to 10, which marks weapon 3 receivable and shows 10/10.
        // Receiving it moves the flag from 1 to 2.
        Menu("watchAD", 9);
        Run("gameManageMain ReduceTime");
        Assert.Equal(1, Pref("firstwq3receive"));
        Assert.Equal("10/10", Text("tipwq1_Text"));
        Run("gameManageMain Receivefirstwq3");
        Assert.Equal(1, Pref("firstwq3"));
        Assert.Equal(2, Pref("firstwq3receive"));
        PlayerPrefs.SetInt("watchAD", 19);
        Run("gameManageMain ReduceTime");
        Assert.Equal(1, Pref("secondwq3receive"));
        Assert.Contains("getGameProgress(weapon, secondwq3,", Run("gameManageMain Receivesecondwq3"));
        Assert.Equal(1, Pref("secondwq3"));
    }

    [Fact]
    public void LockStaysBelowLevel6AndIsGoneOnceUnlocked()
    {
        // Below level 6 the lock stays shown and no tutorial starts within 5 s.
        Menu("level", 5);
        Assert.DoesNotContain("tutorial_begin", Run("wait 5"));
        Assert.True(Active("lockwq"));
        Assert.Equal(0, Pref("lockwq"));
        Menu("level", 6, "lockwq", 1);
        Assert.False(Active("lockwq"));
        Assert.DoesNotContain("tutorial_begin", Run("wait 1.1"));
    }

    [Fact]
    public void DrawWeaponEndsUnlockAndPlayTheWaitingSecondBox()
    {
        Menu("openbox2", 2);
        // Box2Click with openbox2 at 2, followed by a 1.1 s wait, leaves tipwq1_Box showing.
        Run("gameManageMain btnFirstWqPrevious", "gameManageMain Box2Click", "wait 1.1");
        Assert.True(Active("tipwq1_Box"));
        // Ending the first draw grants firstwq6, restarts the box tweens and shows the second box
        // animation.
        string o = Run("draw OnWQ1End");
        Assert.Equal(1, Pref("firstwq6"));
        Assert.Contains("getGameProgress(weapon, firstwq6,", o);
        Assert.Contains("tween: all with id box restarted", o);
        Assert.True(Active("box2Anim"));
        Assert.False(Active("draw"));
        Assert.True(Active("btnwpUse_1"));
        // After a second click the counter reaches 0, and the second draw's end grants secondwq6.
        Run("gameManageMain Box2Click", "wait 1.1");
        Assert.Equal(0, Pref("openbox2"));
        Run("draw OnWQ2End");
        Assert.Equal(1, Pref("secondwq6"));
        Assert.False(Active("draw"));
    }

    [Fact]
    public void PressOffThePlaneKeepsTheOldOrigin()
    {
        Game();
        Transform player = Find("Player").transform;
        // The second press at y 700 is followed by a drag to 712,360. The player must end near x
        // 3, y 0, compared after rounding to one decimal place.
        Run("mouse down 640 360", "wait 0.02", "mouse up", "wait 0.02", "mouse down 640 700", "wait 0.02", "mouse move 712 360", "wait 2");
        Assert.Equal(3, player.position.x, 1);
        Assert.Equal(0, player.position.y, 1);
    }

    [Fact]
    public void FirstFailureIsSentOnceALevel()
    {
        Game();
        // The first failure prints first_level_field. Replaying after SDK code 802 and btnPlay
        // prints only the level_field progress.
        Assert.Contains("first_level_field", Run("Player HPdown 100"));
        string o = Run("UnityCallSDK SDKCallU3D 802", "gameManageMain btnPlay", "wait 0.04", "Player HPdown 100");
        Assert.Contains("getGameProgress(level_field, 1,", o);
        Assert.DoesNotContain("first_level_field", o);
    }

    [Fact]
    public void WavesStartAtLevel1AndCapTheLevelToTheTable()
    {
        Game();
        Assert.Equal(1, Pref("level"));
        Assert.Equal(2, Get<gameManage>("gameManage").enemyCount);
        // Level 9 is capped to create.level 3, and that level gives an enemy count of 4.
        Game("level", 9);
        Assert.Equal(3, Get<create>("create").level);
        Assert.Equal(4, Get<gameManage>("gameManage").enemyCount);
    }
}
