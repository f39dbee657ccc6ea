/*
 * Checks boot, level entry and the first-game guide through a Game harness that each test creates
 * and disposes. Boot must finish loading, read six puzzle files and refit the canvas and camera
 * when the resolution changes. Each Classic difficulty must start a 9x9 board with more hidden
 * cells than the one before, and the clock must wait until the guide closes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void BootFitsTheScreenAndReadsTheSixPuzzleFiles()
    {
        using var g = new Game();
        Assert.True(SaveManager.instance.loadDone);
        // Each puzzle file is counted by one log line with "Length", then non-digits, then 50.
        Assert.Equal(6, Regex.Matches(g.Log, @"Length\D*50\b").Count);
        Assert.Equal(1, Game.Get<CanvasScaler>("Canvas").matchWidthOrHeight);
        Assert.Equal(10, Camera.main.orthographicSize);
        Screen.SetResolution(1080, 2400, true);
        LoadManager.Instance.SetUpScreen();
        // A tall 1080x2400 screen switches the scaler to match width (0) and widens the camera to
        // about 12.5, checked to one decimal.
        Assert.Equal(0, Game.Get<CanvasScaler>("Canvas").matchWidthOrHeight);
        Assert.Equal(12.5f, Camera.main.orthographicSize, 1);
    }

    [Fact]
    public void EachClassicDifficultyStartsAPlayedLevelWithItsGivens()
    {
        using var g = new Game();
        string[] names = { "Easy", "Medium", "Hard" };
        int lastHidden = 0;
        for (int k = 0; k < 3; k++)
        {
            // Restart runs between difficulties so each Start begins from the menu.
            if (k > 0) g.Restart();
            g.Start("Classic", names[k]);
            string show = g.Show();
            Assert.StartsWith("board: ClassicMode 9x9\n", show);
            Assert.Contains("\nDifficulty: " + names[k] + "\n", show);
            Assert.DoesNotContain("TitleCn", show);
            Assert.False(GameHost.Find("StartUI").activeSelf);
            // Only text before "marks:" is searched, so " . " matches only board cells.
            int hidden = Regex.Matches(show.Split("marks:")[0], @" \. ").Count;
            int givens = Regex.Matches(show, @"\[\d\]").Count;
            // Every one of the 81 cells is either hidden or a bracketed given.
            Assert.Equal(81, hidden + givens);
            // Easy to Medium to Hard must hide strictly more cells each time.
            Assert.True(hidden > lastHidden);
            lastHidden = hidden;
            Assert.True(ButtonManagerOfMain.instance.GameBtns[2].activeSelf && !ButtonManagerOfMain.instance.GameBtns[0].activeSelf);
            Assert.Equal(1, PlayerPrefs.GetInt(names[k] + "Mode" + GlobalValue.currentLevelCount));
            Assert.InRange(GlobalValue.currentLevelCount, 0, 24);
        }
    }

    [Fact]
    public void FirstGameOfAModeHoldsTheClockUntilTheGuideCloses()
    {
        using var g = new Game();
        g.Start("Advance", "Medium", closeGuide: false);
        Assert.True(GameHost.Find("GuidePanel").activeSelf);
        Assert.True(GameHost.Find("AdvanceGuide").activeSelf && !GameHost.Find("ClassicGuide").activeSelf);
        g.Do("wait 3");
        // The clock shows zero after 3 seconds while the guide is still open.
        Assert.Equal("00:00:00", Game.Text("Time"));
        g.Do("click AdvanceGuide BtnClose", "wait 2.5");
        Assert.False(GameHost.Find("GuidePanel").activeSelf);
        // Once the guide closes, 2.5 seconds show as 00:00:02.
        Assert.Equal("00:00:02", Game.Text("Time"));

        g.Restart();
        g.Start("Advance", "Medium", closeGuide: false);
        // A second game in the same mode starts without the guide.
        Assert.False(GameHost.Find("GuidePanel").activeSelf);
    }
}
