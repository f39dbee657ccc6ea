/*
 * Covers the screens around a board: pause and new-game panels, game over, sound switches, the
 * clock, the idle hint, statistics, the guide pager, locale and small pop-up animations. Each test
 * boots its own Game and drives it with host commands. It reads state back through GameHost
 * lookups, UI Text labels and the printed board. Solve fills every non-given cell with its answer
 * and expects the game-over panel after a second. Clock checks read the Time label as
 * hours:minutes:seconds.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreensTests
{
    /// <summary>
    /// Givens joins the 81 cells' given digits, empty for other cells, so two levels can be told
    /// apart.
    /// </summary>
    static GameObject F(string name) { return GameHost.Find(name); }
    static bool On(string name) { return F(name).activeInHierarchy; }
    static float X(string name) { return F(name).transform.localPosition.x; }
    static string Givens() { return string.Join(",", GridCenter.Instance.gridNumList.Select(c => c.tag == "showNum" ? c.transform.GetChild(0).GetComponent<TextMesh>().text : "")); }

    /// <summary>
    /// First cell the player can fill.
    /// </summary>
    static int Free() { return GridCenter.Instance.gridNumList.FindIndex(c => c.tag != "showNum"); }

    static void Solve(Game g)
    {
        var cells = GridCenter.Instance.gridNumList;
        for (int i = 0; i < cells.Count; i++)
            if (cells[i].tag != "showNum") g.Do("tap " + i, "click ButtonManager Click" + InitNumManager.Instance.answerList[i] + "Button");
        g.Do("wait 1");
        Assert.True(On("GameOverUI"));
    }

    [Fact]
    public void PauseNewGamePanelAndHomeDriveTheBoardAndClock()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        string level = Givens();
        // The clock still shows zero after three paused seconds.
        g.Do("tap " + Free(), "click ButtonManager Click1Button", "click ButtonManager ClickPauseBtnInGameUI", "wait 3");
        Assert.Equal("00:00:00", Game.Text("Time"));
        g.Do("click ButtonManager ClickResumeBtnInPauseUI", "wait 2");
        // Two running seconds after resuming.
        Assert.Equal("00:00:02", Game.Text("Time"));
        Assert.False(On("PauseUI"));
        // The new-game panel stops the clock too: its three seconds add nothing, and only the
        // second after Exit counts, taking 2 to 3.
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "wait 3", "click ButtonManager ClickExitBtnInNewGameUI", "wait 1");
        Assert.Equal("00:00:03", Game.Text("Time"));
        // Restart keeps the same givens and drops the entered 1.
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "click ButtonManager ClickRestartBtnInNewGameUI", "wait 1.1");
        Assert.Equal(level, Givens());
        Assert.DoesNotContain(" 1 ", g.Show());
        // Hard from the panel loads another level, still on the 9×9 board.
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "click ButtonManager ClickHardBtnInNewGameUI", "wait 1.1");
        Assert.Equal("Hard", Game.Text("Difficulty"));
        Assert.StartsWith("board: ClassicMode 9x9", g.Show());
        Assert.NotEqual(level, Givens());
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "click ButtonManager ClickMediumBtnInNewGameUI", "wait 1.1");
        Assert.Equal("Medium", Game.Text("Difficulty"));
        g.Do("click ButtonManager ClickPauseBtnInGameUI", "click ButtonManager ClickHomeBtnInPauseUI", "wait 0.1");
        Assert.StartsWith("board: none", g.Show());
        Assert.True(On("StartUI") && !On("GameUI") && !On("PauseUI"));
        // Advanced Easy uses a 7×7 board.
        g.Start("Advance", "Easy");
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "click ButtonManager ClickEasyBtnInNewGameUI", "wait 0.5");
        Assert.StartsWith("board: AdvanceMode 7x7", g.Show());
        g.Do("click ButtonManager ClickNewGameBtnInGameUI", "click ButtonManager ClickHomeBtnInNewGameUI", "wait 0.1");
        Assert.StartsWith("board: none", g.Show());
        Assert.True(On("StartUI") && !On("NewGameUI"));
    }

    [Fact]
    public void GameOverRestartAndNewGameStartTheNextBoard()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        string level = Givens();
        Solve(g);
        // Restart from game over replays the same level; New Game loads another.
        g.Do("click ButtonManager ClickRestartBtnInGameoverUI", "wait 1.1");
        Assert.True(On("GameUI") && !On("GameOverUI"));
        Assert.Equal(level, Givens());
        Solve(g);
        g.Do("click ButtonManager ClickNewGameBtnInGameOverUI", "wait 1.1");
        Assert.True(On("GameUI") && !On("GameOverUI"));
        Assert.NotEqual(level, Givens());
    }

    [Fact]
    public void SoundButtonsMuteAndUnmuteEverySource()
    {
        using var g = new Game();
        var sources = F("SoundManager").GetComponentsInChildren<AudioSource>();
        // Nine sources under the sound manager, switched together.
        Assert.Equal(9, sources.Length);
        // The muting click makes no button sound; the unmuting click does.
        g.Do("click ButtonManager ClickSoundOnBtn");
        Assert.All(sources, s => Assert.True(s.mute));
        Assert.True(!On("SoundOnBtn") && On("SoundOffBtn"));
        Assert.False(SoundManager.Instance.buttonSource.isPlaying);
        g.Do("click ButtonManager ClickSoundOffBtn");
        Assert.All(sources, s => Assert.False(s.mute));
        Assert.True(SoundManager.Instance.buttonSource.isPlaying);
        Assert.True(On("SoundOnBtn") && !On("SoundOffBtn"));
        // The start-screen pair is hidden during play, so its state is checked with activeSelf
        // rather than activeInHierarchy.
        g.Start("Classic", "Easy");
        g.Do("click ButtonManager ClickSoundOnBtn");
        Assert.True(!On("SoundOnInGame") && On("SoundOffInGame"));
        g.Do("click ButtonManager ClickSoundOffBtn");
        Assert.True(On("SoundOnInGame") && !On("SoundOffInGame"));
        Assert.True(F("SoundOnBtn").activeSelf && !F("SoundOffBtn").activeSelf);
    }

    [Fact]
    public void ClockWaitsForTheGuideRunsAndComesBackOnResume()
    {
        using var g = new Game();
        // With the guide left open the clock does not start.
        g.Start("Classic", "Easy", false);
        g.Do("wait 3");
        Assert.Equal("00:00:00", Game.Text("Time"));
        g.Do("click ClassicGuide BtnClose", "wait 62");
        Assert.Equal("00:01:02", Game.Text("Time"));
        // The entry saves the game; after restarting, the clock resumes from 62 s and Start's
        // waits bring it to 63.
        g.Do("tap " + Free(), "click ButtonManager Click1Button");
        g.Restart();
        g.Start("Classic", "Easy");
        Assert.Equal("00:01:03", Game.Text("Time"));
    }

    [Fact]
    public void RedHintPulsesAfter25IdleSecondsAndATouchResetsTheWait()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        // After 25 idle seconds the red hint pulses above its normal scale.
        g.Do("wait 26");
        Assert.True(F("red").transform.localScale.x > 1.05f);
        // A tap restarts the idle wait, so 5.5 s later the hint rests at scale 0.9.
        g.Do("wait 20", "tap 0", "wait 5.5");
        Assert.Equal(0.9f, F("red").transform.localScale.x, 3);
    }

    [Fact]
    public void StatisticsShowCompletionsAndResetOneDifficulty()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        Solve(g);
        g.Do("click ButtonManagerOfMain ClickStatisticsBtn", "wait 0.1");
        // One completion: count 1, and average and best both equal the finishing time.
        Assert.Equal("1", Game.Text("ClassicEasyCount"));
        Assert.Equal(Game.Text("OverTime"), Game.Text("ClassicEasyAverage"));
        Assert.Equal(Game.Text("OverTime"), Game.Text("ClassicEasyBest"));
        g.Do("click StatisticsUI ClickAdvBtn");
        Assert.True(On("AdvanceStats") && !On("ClassicStats"));
        // On the Advanced tab the reset choices are board sizes.
        Assert.Equal("7×7 8×8 9×9", string.Join(" ", Game.Text("ResetEasyBtnLabel"), Game.Text("ResetMediumBtnLabel"), Game.Text("ResetHardBtnLabel")));
        g.Do("click StatisticsUI ClickClasBtn", "click StatisticsUI ClickEasyBtn");
        Assert.Equal("Easy Medium Hard", string.Join(" ", Game.Text("ResetEasyBtnLabel"), Game.Text("ResetMediumBtnLabel"), Game.Text("ResetHardBtnLabel")));
        // The chosen difficulty button takes the reset button's colour.
        Assert.Equal(Game.Get<Image>("ResetBtn").color, Game.Get<Image>("ResetEasyBtn").color);
        g.Do("click StatisticsUI ClickResetBtn");
        Assert.Equal("0", Game.Text("ClassicEasyCount"));
        Assert.Equal("00:00:00", Game.Text("ClassicEasyAverage"));
        Assert.Equal("00:00:00", Game.Text("ClassicEasyBest"));
        Assert.False(On("ResetUI"));
        // The warning is a spawned clone that rises and fades over a second and is destroyed by
        // 1.6 s.
        Text warning = Game.Get<Text>("WarningText(Clone)");
        Assert.Equal("reset successfully!", warning.text);
        float y = warning.transform.position.y;
        g.Do("wait 1");
        Assert.True(warning.transform.position.y > y && warning.color.a < 0.5f);
        g.Do("wait 0.6");
        Assert.True(warning == null);
    }

    [Fact]
    public void StatisticsWithoutCompletionsAndAResetWithNothingChosen()
    {
        using var g = new Game();
        // Best 3725.4 s floors to 01:02:05; the average is 900 / 4 = 225 s, shown as 00:03:45.
        PlayerPrefs.SetInt("MediumModeOfAdvCount", 4);
        PlayerPrefs.SetFloat("MediumModeOfAdvTime", 900);
        PlayerPrefs.SetFloat("MediumModeOfAdvBestTime", 3725.4f);
        // Medium pressed twice is selected and then deselected.
        g.Do("click ButtonManagerOfMain ClickStatisticsBtn", "click StatisticsUI ClickAdvBtn", "click StatisticsUI ClickMediumBtn", "click StatisticsUI ClickMediumBtn");
        Assert.Equal("4 01:02:05 00:03:45", string.Join(" ", Game.Text("AdvanceMediumCount"), Game.Text("AdvanceMediumBest"), Game.Text("AdvanceMediumAverage")));
        Assert.Equal("0 00:00:00 00:00:00", string.Join(" ", Game.Text("AdvanceEasyCount"), Game.Text("AdvanceEasyBest"), Game.Text("AdvanceEasyAverage")));
        // With nothing chosen, reset only warns and keeps the data.
        Assert.NotEqual(Game.Get<Image>("ResetBtn").color, Game.Get<Image>("ResetMediumBtn").color);
        g.Do("click StatisticsUI ClickResetBtn");
        Assert.Contains("WarningText(Clone): Please choose one!", g.Show());
        Assert.True(On("ResetUI"));
        Assert.Equal("4", Game.Text("AdvanceMediumCount"));
    }

    [Fact]
    public void GuidePagesFollowTheDragAndCloseStartsTheClock()
    {
        using var g = new Game();
        g.Start("Classic", "Easy", false);
        Assert.False(On("ChangeBtn"));
        // Mid-drag the close button moves with the pages, 400 to the right of page 0, short of its
        // resting place.
        g.Do("drag ClassicGuide -200");
        Assert.Equal(X("ClassicPage0") + 400, X("CloseBtn"));
        Assert.True(X("CloseBtn") < 390);
        g.Do("wait 1");
        // A second later the pager has snapped to page 1.
        Assert.InRange(X("ClassicPage1"), -10, 10);
        Assert.InRange(X("GuideTitle"), -10, 10);
        Assert.InRange(X("CloseBtn"), 390, 410);
        g.Do("click ClassicGuide BtnClose", "wait 2");
        // Closing hides the guide, shows ChangeBtn, records the tutorial as seen and starts the
        // clock.
        Assert.False(On("GuidePanel"));
        Assert.True(F("ChangeBtn").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("ClassicTutorial"));
        Assert.Equal("00:00:02", Game.Text("Time"));
    }

    /// <summary>
    /// Pages run 0 to 2. A positive drag goes back a page, a negative one forward, and a 5-unit
    /// drag snaps back. At either end the looping guide wraps (0 to 2, 2 to 0); the other stays
    /// put.
    /// </summary>
    [Theory]
    [InlineData(true, new[] { -5, 200, 200, 200, -200, -200, -200 }, new[] { 0, 2, 1, 0, 1, 2, 0 })]
    [InlineData(false, new[] { 200, -200, -200, -200, 200 }, new[] { 0, 1, 2, 2, 1 })]
    public void GuideSnapsToTheNearestPageAndWrapsOnlyWhenLooping(bool loop, int[] drags, int[] pages)
    {
        using var g = new Game();
        // Set before Start, so the guide loops from the moment it opens.
        GameHost.Get<RoleScroll>("ClassicGuide").loop = loop;
        g.Start("Classic", "Easy", false);
        for (int i = 0; i < drags.Length; i++)
        {
            g.Do("drag ClassicGuide " + drags[i], "wait 1");
            Assert.InRange(X("ClassicPage" + pages[i]), -10, 10);
        }
    }

    [Theory]
    [InlineData("zh-CN", "TitleCn", "Title", "_ch", "进阶模式", "简单")]
    [InlineData("en-US", "Title", "TitleCn", "_en", "Advanced", "Easy")]
    public void LanguageFollowsTheLocale(string culture, string shown, string hidden, string sprites, string mode, string easy)
    {
        // Culture is set before the Game boots and restored in finally even when an assertion
        // fails.
        var before = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        try
        {
            using var g = new Game();
            Assert.True(On(shown) && !On(hidden));
            Assert.Equal("pic" + sprites + "0", Game.Get<Image>("ClassicBtn").sprite.name);
            Assert.Equal("classic" + sprites + "2", Game.Get<Image>("ClassicPage2").sprite.name);
            Assert.Equal(mode, Game.Text("ModeText"));
            g.Do("click ButtonManagerOfMain ClickStatisticsBtn", "wait 0.1");
            Assert.Equal(easy, Game.Text("ResetEasyBtnLabel"));
            g.Start("Classic", "Easy");
            Assert.Equal(easy, Game.Text("Difficulty"));
        }
        finally { CultureInfo.CurrentCulture = before; }
    }

    [Fact]
    public void PopUpsAndSmallAnimations()
    {
        using var g = new Game();
        // The reward star rises after startup and is destroyed within 0.8 s.
        Vector3 star = F("RewardStar").transform.position;
        g.Do("wait 0.3");
        Assert.True(F("RewardStar").transform.position.y > star.y);
        g.Do("wait 0.5");
        Assert.True(F("RewardStar") == null);

        float y = F("PopTip").transform.position.y;
        // The tip shows its text, rises and fades over a second, then hides and returns to its
        // start height and full alpha.
        g.Do("click BuyUICallback PopTip no video");
        Text tip = Game.Get<Text>("PopTipText");
        Assert.Equal("no video", tip.text);
        Assert.True(On("PopTip"));
        g.Do("wait 1");
        Assert.True(tip.color.a < 0.05f);
        Assert.InRange(F("PopTip").transform.position.y - y, 0.5f, 4.5f);
        g.Do("wait 1.1");
        Assert.False(On("PopTip"));
        Assert.Equal(y, F("PopTip").transform.position.y);
        Assert.Equal(1f, tip.color.a);

        g.Start("Classic", "Easy");
        // The hidden level label stays empty for four clicks and shows the Easy level count on the
        // fifth.
        for (int i = 0; i < 4; i++) g.Do("click ClassicMode ClickHiddenBtn");
        Assert.Equal("", Game.Text("HiddenLevel"));
        g.Do("click ClassicMode ClickHiddenBtn");
        Assert.Equal(GlobalValue.levelCountofEasy.ToString(), Game.Text("HiddenLevel"));
    }
}
