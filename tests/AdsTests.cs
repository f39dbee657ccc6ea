/*
 * Checks the hint panel, rewarded video, in-app purchases and ad display by driving a scripted
 * game with click, tap and wait commands. Each test then reads back UI text, whether objects are
 * active, PlayerPrefs and the ad log. A rewarded video must add two hints and start a 180-second
 * wait. A video with no fill, or one closed early, must add none. A purchase succeeds only after
 * UnityPurchasing.ApproveNextPurchase is called. The static Chartboost flags are reset in finally
 * blocks, so later tests see a normal ad network.
 */
using System;
using System.Text.RegularExpressions;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class AdsTests
{
    /// <summary>
    /// Reads activeSelf rather than activeInHierarchy, so an object switched on under an inactive
    /// parent still counts as shown.
    /// </summary>
    static bool Active(string name) { return GameHost.Find(name).activeSelf; }

    static bool MovieEnabled { get { return Game.Get<Button>("MovieBtn").interactable; } }

    /// <summary>
    /// The line is used as a regex pattern, so "interstitial shown" also matches every "AdMob
    /// interstitial shown" line.
    /// </summary>
    static int Count(string log, string line) { return Regex.Matches(log, line).Count; }

    /// <summary>
    /// Opens the hint panel in an easy classic game; from here the tests expect TipsCount to read
    /// 0, so a reward of two shows as "2" and a purchase as "10".
    /// </summary>
    static Game Panel(int seed = 1)
    {
        Game g = new Game(seed);
        g.Start("Classic", "Easy");
        g.Do("click ButtonManager ClickTipsBtn");
        Assert.True(Active("PurchaseUI"));
        return g;
    }

    [Fact]
    public void VideoAddsTwoHintsThenCountsDown()
    {
        using Game g = Panel();
        g.Do("click ButtonManager ClickWatchVideoBtn", "wait 0.1");
        Assert.Equal("2", Game.Text("TipsCount"));
        Assert.False(Active("PurchaseUI") || Active("Loading") || TimeController.instance.isPauseTime);
        // Either text passes because the clock may tick one second between the reward and the
        // read.
        Assert.Contains(Game.Text("VideoTime"), new[] { "03:00", "02:59" });
        Assert.False(MovieEnabled || Active("MovieBG"));
    }

    [Fact]
    public void VideoButtonWaits180Seconds()
    {
        using Game g = new Game(1);
        // The test writes videoTime as whole seconds since the start of 2015; now − 179 leaves
        // 00:01 of the 180-second wait (00:00 if a second ticks), and now − 181 puts it past the
        // wait.
        int now = (int)(DateTime.Now - new DateTime(2015, 1, 1)).TotalSeconds;
        PlayerPrefs.SetInt("videoTime", now - 179);
        g.Do("wait 0.1");
        Assert.Contains(Game.Text("VideoTime"), new[] { "00:01", "00:00" });
        Assert.False(MovieEnabled || Active("MovieBG"));
        PlayerPrefs.SetInt("videoTime", now - 181);
        g.Do("wait 0.1");
        Assert.True(MovieEnabled && Active("MovieBG"));
        Assert.False(Active("VideoTime"));
    }

    [Fact]
    public void NoVideoPopsTip()
    {
        // The flag is static and shared by every test, so the finally block must clear it even
        // when an assertion fails.
        Chartboost.noFill = true;
        try
        {
            using Game g = Panel();
            g.Do("click ButtonManager ClickWatchVideoBtn", "wait 0.1");
            Assert.Equal("没有视频资源", Game.Text("PopTipText"));
            Assert.False(Active("Loading"));
            Assert.Equal("0", Game.Text("TipsCount"));
        }
        finally
        {
            Chartboost.noFill = false;
        }
    }

    [Fact]
    public void VideoClosedBeforeItEndsGivesNoHints()
    {
        Chartboost.closedEarly = true;
        try
        {
            using Game g = Panel();
            g.Do("click ButtonManager ClickWatchVideoBtn", "wait 0.1");
            Assert.Equal("0", Game.Text("TipsCount"));
            Assert.False(Active("Loading"));
        }
        finally
        {
            Chartboost.closedEarly = false;
        }
    }

    [Fact]
    public void UnpaidBuysNothing()
    {
        using Game g = Panel();
        g.Do("click ButtonManager ClickPurchaseBtn");
        Assert.Equal("fail", Game.Text("PopTipText"));
        Assert.Equal("0", Game.Text("TipsCount"));
        // No approval is queued for the second attempt either, so it must fail the same way and
        // leave the panel and both buttons up.
        g.Do("wait 3", "click IAP Remove_Ads");
        Assert.Equal("fail", Game.Text("PopTipText"));
        Assert.True(Active("PurchaseUI") && Active("RemoveAdBtn") && Active("RestoreBtn"));
        Assert.False(Active("Loading"));
        Assert.Equal(0, PlayerPrefs.GetInt("AdRemoved"));
        Assert.DoesNotContain("banner hidden", g.Log);
    }

    [Fact]
    public void ApprovedPurchaseAddsTenHints()
    {
        using Game g = Panel();
        UnityPurchasing.ApproveNextPurchase();
        g.Do("click ButtonManager ClickPurchaseBtn");
        Assert.Equal("10", Game.Text("TipsCount"));
        Assert.False(Active("PurchaseUI") || Active("Loading") || TimeController.instance.isPauseTime);
    }

    [Fact]
    public void PurchaseAfterSceneReloadReachesTheNewScene()
    {
        using Game g = new Game(1);
        // The purchase comes after Main is rebuilt, so the result must reach the buttons of the
        // new scene, not those of the unloaded one.
        g.Do("click CommonUI LoadNextScene Main", "wait 0.1");
        UnityPurchasing.ApproveNextPurchase();
        g.Do("click IAP Remove_Ads");
        Assert.False(Active("RemoveAdBtn") || Active("RestoreBtn"));
    }

    [Fact]
    public void RemovedAdsStayRemovedOnNextStart()
    {
        using Game g = Panel();
        UnityPurchasing.ApproveNextPurchase();
        g.Do("click IAP Remove_Ads");
        // EndsWith pins these as the last two log lines, trailing space included, so nothing may
        // be logged after the banner is hidden.
        Assert.EndsWith("AdMob banner hidden\nIAP remove button \n", g.Log);
        Assert.Equal(1, PlayerPrefs.GetInt("AdRemoved"));
        Assert.False(Active("RemoveAdBtn") || Active("RestoreBtn"));
        // After a restart the pause screen would normally show an interstitial; with AdRemoved at
        // 1, neither that nor the banner may appear.
        g.Restart();
        g.Start("Classic", "Easy");
        g.Do("click ButtonManager ClickPauseBtnInGameUI", "click IAP Restore_IAP");
        Assert.DoesNotContain("AdMob banner shown", g.Log);
        Assert.DoesNotContain("interstitial shown", g.Log);
        Assert.False(Active("RemoveAdBtn") || Active("RestoreBtn"));
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", g.Log);
    }

    [Fact]
    public void BannerOnStartInterstitialOnPauseNewGameAndEnd()
    {
        using Game g = new Game(2);
        Assert.Contains("AdMob banner shown at Bottom", g.Log);
        g.Start("Classic", "Easy");
        g.Do("click ButtonManager ClickPauseBtnInGameUI", "click ButtonManager ClickResumeBtnInPauseUI");
        Assert.Equal(1, Count(g.Log, "interstitial shown"));
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "click ButtonManager ClickExitBtnInNewGameUI");
        Assert.Equal(2, Count(g.Log, "interstitial shown"));
        // Fills every cell not tagged showNum with its answer, which solves the board; the wait
        // lets GameOverUI appear. The three interstitials are from pause, new game and game over,
        // and only one of them goes through AdMob.
        for (int i = 0; i < 81; i++)
            if (GridCenter.Instance.gridNumList[i].tag != "showNum")
                g.Do("tap " + i, "click ButtonManager Click" + InitNumManager.Instance.answerList[i] + "Button");
        g.Do("wait 2");
        Assert.True(Active("GameOverUI"));
        Assert.Equal(3, Count(g.Log, "interstitial shown"));
        Assert.Equal(1, Count(g.Log, "AdMob interstitial shown"));
    }

    [Fact]
    public void DebugPanelBringsAdsBackAndTogglesBuildDate()
    {
        using Game g = new Game(1);
        UnityPurchasing.ApproveNextPurchase();
        g.Do("click IAP Remove_Ads", "click DebugPanel ResetRemoveAd");
        Assert.True(Active("RemoveAdBtn") && Active("RestoreBtn"));
        Assert.EndsWith("AdMob banner shown at Bottom\n", g.Log);
        g.Do("click DebugPanel AdLogSwitch");
        // The build date must parse and fall within the last day before the test runs.
        Assert.InRange(DateTime.Parse(Game.Text("BuildDate")), DateTime.Now.AddDays(-1), DateTime.Now);
        g.Do("click DebugPanel AdLogSwitch");
        Assert.Equal("", Game.Text("BuildDate"));
    }
}
