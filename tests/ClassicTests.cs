/*
 * Drives Classic 9×9 mode through the Game host with scripted taps, button clicks and waits, then
 * checks the board two ways: through the GridCenter cell objects and through the text printed by
 * the host's show command. Cell ids run 0 to 80 in row order, so id / 9 is the row and id % 9 the
 * column. The solution list in InitNumManager is indexed the same way. Each test opens its own
 * Game on a new data folder and uses the shared helpers at the top.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ClassicTests
{
    /// <summary>
    /// Solution digit for each cell, indexed by cell id.
    /// </summary>
    static List<int> Answers { get { return InitNumManager.Instance.answerList; } }

    static GameObject Cell(int id) { return GridCenter.Instance.gridNumList[id]; }

    /// <summary>
    /// Text of the digit child (child 0), trimmed; an empty cell reads as the empty string.
    /// </summary>
    static string Digit(int id) { return Cell(id).transform.GetChild(0).GetComponent<TextMesh>().text.Trim(); }

    /// <summary>
    /// A cell counts as conflicting only when its digit is drawn in exactly Color.red.
    /// </summary>
    static bool Red(int id) { return Cell(id).transform.GetChild(0).GetComponent<TextMesh>().color == Color.red; }

    /// <summary>
    /// Ids of the cells the player may fill, in ascending order.
    /// </summary>
    static List<int> Hidden() { return Enumerable.Range(0, 81).Where(i => Cell(i).tag != "showNum").ToList(); }

    /// <summary>
    /// First given cell; First throws if the board has none.
    /// </summary>
    static int Given() { return Enumerable.Range(0, 81).First(i => Cell(i).tag == "showNum"); }

    /// <summary>
    /// Taps the cell, then presses the digit's button; every entry in these tests uses this order.
    /// </summary>
    static void Enter(Game g, int id, int digit) { g.Do("tap " + id, "click ButtonManager Click" + digit + "Button"); }

    /// <summary>
    /// A digit that is never the answer: answer % 9 + 1 turns 4 into 5 and 9 into 1.
    /// </summary>
    static int Wrong(int id) { return Answers[id] % 9 + 1; }

    static string Row(string show, int row) { return show.Split('\n')[row + 1]; }

    [Fact]
    public void TouchSelectsCellWithItsRowColumnBoxAndSameDigits()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        int given = Given();
        g.Do("tap " + given);
        string show = g.Show();
        int row = given / 9, col = given % 9;
        Assert.Equal('*', Row(show, row)[col * 4]);
        string[] lines = show.Split('\n');
        for (int i = 0; i < 81; i++)
        {
            if (i == given) continue;
            char mark = lines[i / 9 + 1][i % 9 * 4];
            // Same-box test: i / 27 == given / 27 means the same band of three rows, and i % 9 / 3
            // == col / 3 means the same band of three columns. For example, given 40 (row 4,
            // column 4) matches 30..32, 39..41 and 48..50.
            bool related = i / 9 == row || i % 9 == col || (i / 27 == given / 27 && i % 9 / 3 == col / 3);
            bool same = Digit(i) == Digit(given);
            // Marks: '-' related, '=' related with the same digit, '~' same digit elsewhere, blank
            // otherwise.
            if (related && !same) Assert.Equal('-', mark);
            if (same) Assert.Equal(related ? '=' : '~', mark);
            if (!related && !same) Assert.Equal(' ', mark);
        }
    }

    [Fact]
    public void DigitsEnterClearAndGivenCellsRefuse()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        int id = Hidden()[0];
        // Step history length before any entry; an accepted entry or clearing adds one, and
        // refused input adds none.
        int steps = GameController.instance.chessdata.saveShowGridNumList.Count;
        Enter(g, id, Answers[id]);
        Assert.Equal(Answers[id].ToString(), Digit(id));
        // Player-entered digits are drawn in this fixed colour.
        Assert.Equal(new Color(0.57f, 0.34f, 0f, 1f), Cell(id).transform.GetChild(0).GetComponent<TextMesh>().color);
        Assert.Equal(steps + 1, GameController.instance.chessdata.saveShowGridNumList.Count);
        // The entry also flags a game in progress and writes the board to the save file in the
        // data folder.
        Assert.Equal(1, PlayerPrefs.GetInt("isStartGameA"));
        Assert.Contains(Answers[id].ToString(), File.ReadAllText(Path.Combine(g.Data, "EasyDataOfClas.json")));
        // The same digit pressed again on the same cell clears it, as a step of its own.
        g.Do("click ButtonManager Click" + Answers[id] + "Button");
        Assert.Equal("", Digit(id));
        Assert.Equal(steps + 2, GameController.instance.chessdata.saveShowGridNumList.Count);

        int given = Given();
        string before = Digit(given);
        // Checked first, so the later true can only come from the refused entry.
        Assert.False(SoundManager.Instance.falseClickSource.isPlaying);
        Enter(g, given, before == "1" ? 2 : 1);
        Assert.Equal(before, Digit(given));
        Assert.True(SoundManager.Instance.falseClickSource.isPlaying);
        Assert.Equal(steps + 2, GameController.instance.chessdata.saveShowGridNumList.Count);
    }

    [Fact]
    public void RepeatedDigitTurnsRedInRowColumnAndBoxUntilMended()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        List<int> hidden = Hidden();
        int a = hidden[0];
        // Another empty cell in a's row, so the conflict comes from the shared row.
        int sameRow = hidden.First(i => i != a && i / 9 == a / 9);
        Enter(g, a, Answers[a]);
        Enter(g, sameRow, Answers[a]);
        Assert.True(Red(a) && Red(sameRow));
        // The printed board wraps a conflicting digit in '!' on both sides.
        Assert.Contains("!" + Answers[a] + "!", g.Show());
        // A solved row holds each digit once, so this cell's own answer differs from a's and
        // removes the repeat.
        Enter(g, sameRow, Answers[sameRow]);
        Assert.False(Red(a) || Red(sameRow));

        int sameColumn = hidden.First(i => i != a && i % 9 == a % 9 && Answers[i] != Answers[a]);
        Enter(g, sameColumn, Answers[a]);
        Assert.True(Red(sameColumn));
        // Entering the same digit again clears the cell, and with it the conflict.
        Enter(g, sameColumn, Answers[a]);
        Assert.False(Red(sameColumn));

        // Same box but a different row and column, so only the box rule can flag it; a turns red
        // again too.
        int sameBox = hidden.First(i => i / 27 == a / 27 && i % 9 / 3 == a % 9 / 3 && i / 9 != a / 9 && i % 9 != a % 9);
        Enter(g, sameBox, Answers[a]);
        Assert.True(Red(sameBox) && Red(a));
    }

    [Fact]
    public void CompletedRowFlashes()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        int row = Hidden()[0] / 9;
        List<int> cells = Hidden().Where(i => i / 9 == row).ToList();
        // Fills every empty cell of that row except the last one.
        foreach (int id in cells.Take(cells.Count - 1)) Enter(g, id, Answers[id]);
        g.Do("wait 1");
        // An incomplete row does not flash: after a second all nine backgrounds are still white.
        Assert.All(Enumerable.Range(row * 9, 9), i => Assert.Equal(Color.white, Cell(i).GetComponent<SpriteRenderer>().color));
        Enter(g, cells.Last(), Answers[cells.Last()]);
        g.Do("wait 0.1");
        // Completing the row makes at least one of its cells leave white within a tenth of a
        // second.
        Assert.Contains(Enumerable.Range(row * 9, 9), i => Cell(i).GetComponent<SpriteRenderer>().color != Color.white);
    }

    [Fact]
    public void PencilMarksToggleAndGiveWayToDigits()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        int id = Hidden()[0];
        // Try toggles pencil mode; the selected cell is then marked '+' instead of '*'.
        g.Do("tap " + id, "click ButtonManager ClickTryButton");
        Assert.Equal("On", Game.Text("TryBtnLabel"));
        Assert.Equal('+', Row(g.Show(), id / 9)[id % 9 * 4]);
        // Pressing 5 twice toggles that mark off, leaving 1 and 9, printed as 19.
        g.Do("click ButtonManager Click1Button", "click ButtonManager Click9Button", "click ButtonManager Click5Button", "click ButtonManager Click5Button");
        Assert.Contains(" " + id + "=19\n", g.Show());
        // Mark objects sit under child 3: child 0 at the top-left corner and child 1 at the
        // bottom-right.
        Transform marks = Cell(id).transform.GetChild(3);
        Assert.True(new Vector3(-0.4f, 0.4f, 0) == marks.GetChild(0).localPosition);
        Assert.True(new Vector3(0.4f, -0.4f, 0) == marks.GetChild(1).localPosition);

        // With pencil mode off, a real digit replaces the marks and the marks section prints no
        // entries.
        g.Do("click ButtonManager ClickTryButton", "click ButtonManager Click3Button");
        Assert.Equal("Off", Game.Text("TryBtnLabel"));
        Assert.Equal("3", Digit(id));
        Assert.Contains("marks:\n", g.Show());

        // A mark on a cell that holds a digit clears the digit and keeps only the new mark.
        g.Do("click ButtonManager ClickTryButton", "click ButtonManager Click2Button");
        Assert.Equal("", Digit(id));
        Assert.Contains(" " + id + "=2\n", g.Show());
    }

    [Fact]
    public void EraseClearsDigitAndMarks()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        List<int> hidden = Hidden();
        Enter(g, hidden[0], 6);
        g.Do("tap " + hidden[1], "click ButtonManager ClickTryButton", "click ButtonManager Click2Button", "click ButtonManager Click8Button", "click ButtonManager ClickTryButton");
        // The first Delete acts on the still-selected marked cell; the second acts on the digit
        // cell after it is tapped.
        g.Do("click ButtonManager ClickDeleteButton", "tap " + hidden[0], "click ButtonManager ClickDeleteButton");
        Assert.Equal("", Digit(hidden[0]));
        Assert.Contains("marks:\n", g.Show());
        // The controller's board map stores -1 for an empty cell.
        Assert.Equal(-1, GameController.instance._showGridNumDic[hidden[0]]);
    }

    [Fact]
    public void UndoGoesBackOneStepAndReselects()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        List<int> hidden = Hidden();
        Assert.False(SoundManager.Instance.revokeSource.isPlaying);
        // Undo with an empty history is refused: the refusal sound plays, not the undo sound.
        g.Do("click ButtonManager ClickRevokeButton");
        Assert.False(SoundManager.Instance.revokeSource.isPlaying);
        Assert.True(SoundManager.Instance.falseClickSource.isPlaying);

        // Three steps follow: digit 6, pencil mark 2, digit 7.
        Enter(g, hidden[0], 6);
        g.Do("tap " + hidden[1], "click ButtonManager ClickTryButton", "click ButtonManager Click2Button", "click ButtonManager ClickTryButton");
        Enter(g, hidden[2], 7);
        // One undo takes back only the last step and moves the selection to the cell it touched.
        g.Do("click ButtonManager ClickRevokeButton");
        Assert.Equal("", Digit(hidden[2]));
        Assert.Contains(" " + hidden[1] + "=2\n", g.Show());
        Assert.Same(Cell(hidden[2]), GameController.instance.currentClickedGrid);
        // The second undo removes the mark and leaves the first digit.
        g.Do("click ButtonManager ClickRevokeButton");
        Assert.Contains("marks:\n", g.Show());
        Assert.Equal("6", Digit(hidden[0]));
        Assert.True(SoundManager.Instance.revokeSource.isPlaying);
    }

    [Fact]
    public void HintWritesTheAnswerAsFixedOrOpensThePurchasePanel()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        int id = Hidden()[0];
        // With no TipsCount set, the hint button opens the purchase panel and pauses the clock.
        g.Do("tap " + id, "click ButtonManager ClickTipsBtn");
        Assert.True(GameHost.Find("PurchaseUI").activeSelf);
        Assert.True(TimeController.instance.isPauseTime);
        g.Do("click ButtonManager ClickCloseBtnInPurchaseUI");

        PlayerPrefs.SetInt("TipsCount", 3);
        // A wrong digit first, so the hint must overwrite it.
        Enter(g, id, Wrong(id));
        g.Do("click ButtonManager ClickTipsBtn");
        // The three digit characters after the mark read [d], the printed form of a fixed cell.
        Assert.Equal("[" + Answers[id] + "]", g.Show().Split('\n')[id / 9 + 1].Substring(id % 9 * 4 + 1, 3));
        Assert.Equal("2", Game.Text("TipsCount"));
        // Two undos do not take the hinted answer back.
        g.Do("click ButtonManager ClickRevokeButton", "click ButtonManager ClickRevokeButton");
        Assert.Equal(Answers[id].ToString(), Digit(id));
    }

    [Fact]
    public void UndoAfterHintOnCellOnceErasedKeepsOtherSteps()
    {
        using var g = new Game();
        g.Start("Classic", "Easy");
        PlayerPrefs.SetInt("TipsCount", 1);
        List<int> hidden = Hidden();
        g.Do("tap " + hidden[0], "click ButtonManager ClickDeleteButton");
        Enter(g, hidden[1], 1);
        Enter(g, hidden[2], 2);
        // The undo after the hint takes back only the entry in hidden[2], leaving hidden[1].
        g.Do("tap " + hidden[0], "click ButtonManager ClickTipsBtn", "click ButtonManager ClickRevokeButton");
        Assert.Equal("1", Digit(hidden[1]));
        Assert.Equal("", Digit(hidden[2]));
    }

    [Fact]
    public void GameResumesOnNextStartWithDigitsMarksFixedCellsAndTime()
    {
        using var g = new Game();
        g.Start("Classic", "Medium");
        int level = GlobalValue.currentLevelCount;
        PlayerPrefs.SetInt("TipsCount", 1);
        List<int> hidden = Hidden();
        Enter(g, hidden[0], 3);
        g.Do("tap " + hidden[1], "click ButtonManager ClickTryButton", "click ButtonManager Click4Button", "click ButtonManager Click6Button", "click ButtonManager ClickTryButton");
        g.Do("tap " + hidden[2], "click ButtonManager ClickTipsBtn", "wait 12");
        // Board lines only, cut before the marks section.
        string board = g.Show().Split("marks:")[0];
        float time = TimeController.instance._second;

        // A new boot with a different seed on the same data folder; the level and board must still
        // come back the same.
        g.Restart(seed: 7);
        g.Start("Classic", "Medium");
        Assert.Equal(level, GlobalValue.currentLevelCount);
        string resumed = g.Show();
        // Highlights depend on the current selection, so both sides are blanked before comparing.
        Assert.Equal(Strip(board), Strip(resumed.Split("marks:")[0]));
        Assert.Contains(" " + hidden[1] + "=46\n", resumed);
        // The hinted cell returns as a given cell.
        Assert.Equal("showNum", Cell(hidden[2]).tag);
        // The clock resumes within 2.5 s below and 1.5 s above the saved value.
        Assert.InRange(TimeController.instance._second, time - 2.5f, time + 1.5f);
    }

    static string Strip(string board)
    {
        // Replaces each of * + - = ~ with a space and keeps every other character.
        return new string(board.Select(c => "*+-=~".IndexOf(c) < 0 ? c : ' ').ToArray());
    }

    [Fact]
    public void LastCorrectDigitWinsAndRecordsTheResult()
    {
        using var g = new Game();
        g.Start("Classic", "Hard");
        List<int> hidden = Hidden();
        // Entering every answer in id order ends the game on the last one.
        foreach (int id in hidden) Enter(g, id, Answers[id]);
        Assert.True(TimeController.instance.isPauseTime);
        Assert.False(ButtonManagerOfMain.instance.startGame);
        float time = TimeController.instance._second;
        // First Hard win: count 1, and the best and recorded times both equal the clock at the
        // win.
        Assert.Equal(1, PlayerPrefs.GetInt("HardModeCount"));
        Assert.Equal(time, PlayerPrefs.GetFloat("HardModeBestTime"));
        Assert.Equal(time, PlayerPrefs.GetFloat("HardModeTime"));
        g.Do("wait 1");
        Assert.True(GameHost.Find("GameOverUI").activeSelf);
        Assert.Equal("Hard", Game.Text("OverDifficulty"));
        Assert.Equal(LevelManager.instance.GetTimeFormat(time), Game.Text("OverTime"));
        Assert.Equal(Game.Text("OverTime"), Game.Text("OverBestTime"));
        // The in-progress flag is cleared and the ClassicMode object is gone from the scene.
        Assert.Equal(0, PlayerPrefs.GetInt("isStartGameC"));
        Assert.Null(GameObject.Find("ClassicMode"));
    }
}
