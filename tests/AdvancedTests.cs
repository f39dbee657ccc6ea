/*
 * Tests Advance mode on its three board sizes: Easy, Medium and Hard give 7×7, 8×8 and 9×9. They
 * cover the empty board with its cages and clues, digit entry, erase, undo, marks and hints, and
 * red marking of row, column and cage conflicts. They also check winning under the per-size keys
 * and resuming from per-size save files. The tests read answers, cages and clues from
 * InitNumManager and compare them with cell text and colour, PlayerPrefs and the text dump from
 * Show. Target and Cage recompute a cage's clue, so a test can choose a digit that really breaks
 * it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdvancedTests
{
    /// <summary>
    /// Index k stands for board size 7 + k throughout.
    /// </summary>
    static readonly string[] Sizes = { "Easy", "Medium", "Hard" };

    static List<int> Answers { get { return InitNumManager.Instance.answerList; } }

    static GameObject Cell(int id) { return GridCenter.Instance.gridNumList[id]; }

    /// <summary>
    /// Child 0 of a cell carries the digit; trimming lets an empty cell compare equal to "".
    /// </summary>
    static string Digit(int id) { return Cell(id).transform.GetChild(0).GetComponent<TextMesh>().text.Trim(); }

    static bool Red(int id) { return Cell(id).transform.GetChild(0).GetComponent<TextMesh>().color == Color.red; }

    static void Enter(Game g, int id, int digit) { g.Do("tap " + id, "click ButtonManager Click" + digit + "Button"); }

    /// <summary>
    /// Pairs a group's operator symbol with its cell list through the shared key; multiplication
    /// uses the full-width "ｘ", not a Latin x.
    /// </summary>
    static List<List<int>> Cages(string op)
    {
        InitNumManager init = InitNumManager.Instance;
        return init.opeSymbolGroupDictionary.Where(p => p.Value == op).Select(p => init.squareDictionary[p.Key]).ToList();
    }

    [Fact]
    public void EachSizeShowsAnEmptyBoardWithCagesCluesAndItsNumberPad()
    {
        using var g = new Game();
        for (int k = 0; k < 3; k++)
        {
            if (k > 0) g.Restart();
            g.Start("Advance", Sizes[k]);
            int size = 7 + k;
            string show = g.Show();
            Assert.StartsWith("board: AdvanceMode " + size + "x" + size + "\n", show);
            Assert.All(Enumerable.Range(0, size * size), i => Assert.Equal("", Digit(i)));
            Assert.Equal(size + "×" + size, Game.Text("Difficulty"));
            // Only the number pad at index k may be active, one pad per size.
            for (int pad = 0; pad < 3; pad++) Assert.Equal(pad == k, ButtonManagerOfMain.instance.GameBtns[pad].activeSelf);

            InitNumManager init = InitNumManager.Instance;
            // The cages section has one line per row and one label character per cell; on a 7×7
            // board, cell 10 is row 1, column 3.
            string[] cages = show.Split("cages:\n")[1].Split('\n');
            foreach (List<int> cage in init.squareDictionary.Values)
            {
                // A cage's label must mark exactly its own cells, so no two cages may share a
                // label.
                char label = cages[cage[0] / size][cage[0] % size];
                for (int i = 0; i < size * size; i++)
                    Assert.Equal(cage.Contains(i), cages[i / size][i % size] == label);
                // Exactly one cell per cage has a result other than −1, and its clue must appear
                // as " id=clue".
                int clueCell = cage.Single(i => init.resultList[i] != -1);
                Assert.Contains(" " + clueCell + "=" + init.opeSymbolGridDictionary[clueCell], show);
            }
            // The clues line begins with a space, so Split gives an empty first item: " a b"
            // splits into three parts, minus one gives two clues.
            Assert.Equal(init.squareDictionary.Count, show.Split("clues:")[1].Split('\n')[0].Split(' ').Length - 1);
        }
    }

    [Fact]
    public void DigitsEraseMarksUndoAndHintWorkAsOnTheClassicBoard()
    {
        using var g = new Game();
        g.Start("Advance", "Hard");
        Enter(g, 0, Answers[0]);
        Assert.Equal(Answers[0].ToString(), Digit(0));
        g.Do("click ButtonManager ClickDeleteButton");
        Assert.Equal("", Digit(0));
        g.Do("click ButtonManager ClickRevokeButton");
        Assert.Equal(Answers[0].ToString(), Digit(0));

        // Mark mode is toggled on, 7 and 9 are noted in cell 1, and mark mode is toggled off.
        // Child 3 holds the marks, which sit at ±0.225 on the 9×9 board and start at −0.15 on the
        // 7×7 one below.
        g.Do("tap 1", "click ButtonManager ClickTryButton", "click ButtonManager Click7Button", "click ButtonManager Click9Button");
        Transform marks = Cell(1).transform.GetChild(3);
        Assert.True(new Vector3(-0.225f, 0, 0) == marks.GetChild(0).localPosition);
        Assert.True(new Vector3(0.225f, 0, 0) == marks.GetChild(1).localPosition);
        Assert.Contains(" 1=79\n", g.Show());
        g.Do("click ButtonManager ClickTryButton");

        // With exactly one hint in stock, the hint must fill the answer, tag the cell showNum and
        // leave the count at 0.
        PlayerPrefs.SetInt("TipsCount", 1);
        g.Do("tap 2", "click ButtonManager ClickTipsBtn");
        Assert.Equal(Answers[2].ToString(), Digit(2));
        Assert.Equal("showNum", Cell(2).tag);
        Assert.Equal("0", Game.Text("TipsCount"));

        g.Restart();
        g.Start("Advance", "Easy");
        g.Do("tap 3", "click ButtonManager ClickTryButton", "click ButtonManager Click6Button");
        Assert.True(new Vector3(-0.15f, 0, 0) == Cell(3).transform.GetChild(3).GetChild(0).localPosition);
    }

    [Fact]
    public void RepeatedDigitInRowOrColumnTurnsRed()
    {
        using var g = new Game();
        g.Start("Advance", "Easy");
        // On a 7×7 board, cells 0 and 6 share row 0 and cells 0 and 42 share column 0. The second
        // entry of 1 into cell 6 is expected to clear the repeat.
        Enter(g, 0, 1);
        Enter(g, 6, 1);
        Assert.True(Red(0) && Red(6));
        Enter(g, 6, 1);
        Assert.False(Red(0));
        Enter(g, 42, 1);
        Assert.True(Red(0) && Red(42));
    }

    [Fact]
    public void CageTurnsRedWhenItsFilledCellsBreakTheClue()
    {
        // Seed 6 must produce a Hard board with a cage for each of the four operators and the
        // division and sum cages searched for below; First throws otherwise.
        using var g = new Game(seed: 6);
        g.Start("Advance", "Hard");
        foreach (string op in new[] { "+", "-", "ｘ", "÷" })
        {
            List<int> cage = Cages(op).First();
            foreach (int id in cage) Enter(g, id, Answers[id]);
            Assert.All(cage, id => Assert.False(Red(id)));
            int first = cage[0];
            // Picks the lowest digit that differs from the answer, is not another cage cell's
            // answer and changes the cage value. For a "+" cage with answers 3 and 5 (target 8), 1
            // is picked: 1 + 5 = 6.
            int wrong = Enumerable.Range(1, 9).First(v => v != Answers[first] && cage.All(i => i == first || Answers[i] != v)
                && Cage(op, cage.Select(i => i == first ? v : Answers[i]).ToList()) != Target(first));
            Enter(g, first, wrong);
            Assert.All(cage, id => Assert.True(Red(id), op));
            foreach (int id in cage) g.Do("tap " + id, "click ButtonManager ClickDeleteButton");
        }

        // Answers between 2 and 8 keep big + 1 a legal digit. Since big is a multiple of small and
        // small > 1, big + 1 cannot be a multiple of small: with 2 and 4, 5 ÷ 2 is not whole.
        List<int> division = Cages("÷").First(c => c.Min(i => Answers[i]) > 1 && c.Max(i => Answers[i]) < 9);
        int small = division.OrderBy(i => Answers[i]).First(), big = division.OrderBy(i => Answers[i]).Last();
        int notWhole = Answers[big] + 1;
        Enter(g, small, Answers[small]);
        Enter(g, big, notWhole);
        Assert.True(Red(big) && Red(small));

        foreach (int id in division) g.Do("tap " + id, "click ButtonManager ClickDeleteButton");
        // With a target from 10 to 16, entering 9 alone stays legal, but 9 + 8 = 17 already passes
        // the target before the cage is full.
        List<int> sum = Cages("+").First(c => c.Count > 2 && Target(c[0]) > 9 && Target(c[0]) < 17);
        Enter(g, sum[0], 9);
        Assert.False(Red(sum[0]));
        Enter(g, sum[1], 8);
        Assert.True(Red(sum[0]) && Red(sum[1]));
    }

    /// <summary>
    /// Finds the cell's group through GetGroupId and returns the target stored for that group.
    /// </summary>
    static int Target(int id)
    {
        return InitNumManager.Instance.resultGroupDictionary[GameController.instance.GetGroupId(id, InitNumManager.Instance.squareDictionary)];
    }

    /// <summary>
    /// For − and ÷ only the largest and smallest values count, and division truncates, so 7 and 2
    /// give 3.
    /// </summary>
    static int Cage(string op, List<int> values)
    {
        int big = values.Max(), small = values.Min();
        if (op == "+") return values.Sum();
        if (op == "ｘ") return values.Aggregate(1, (a, b) => a * b);
        return op == "-" ? big - small : big / small;
    }

    [Fact]
    public void SolvedBoardOfEachSizeWinsUnderTheAdvancedKeys()
    {
        using var g = new Game();
        string[] names = { "Easy", "Medium", "Hard" };
        for (int k = 0; k < 3; k++)
        {
            if (k > 0) g.Restart();
            g.Start("Advance", Sizes[k]);
            int size = 7 + k;
            for (int id = 0; id < size * size; id++) Enter(g, id, Answers[id]);
            // Read right after the last entry; the stored best time must equal it exactly.
            float time = TimeController.instance._second;
            Assert.Equal(1, PlayerPrefs.GetInt(names[k] + "ModeOfAdvCount"));
            Assert.Equal(time, PlayerPrefs.GetFloat(names[k] + "ModeOfAdvBestTime"));
            // The classic key for the same size must stay untouched at 0.
            Assert.Equal(0, PlayerPrefs.GetInt(names[k] + "ModeCount"));
            g.Do("wait 1");
            Assert.Equal(size + "×" + size, Game.Text("OverDifficulty"));
            Assert.Equal(LevelManager.instance.GetTimeFormat(time), Game.Text("OverBestTime"));
            Assert.Null(GameObject.Find("AdvanceMode"));
        }
    }

    [Fact]
    public void EachSizeResumesFromItsOwnFilesAndKeys()
    {
        using var g = new Game();
        string[] files = { "EasyDataOfAdv.json", "MediumDataOfAdv.json", "HardDataOfAdv.json" };
        int[] levels = new int[3];
        for (int k = 0; k < 3; k++)
        {
            // The second loop restarts with seeds 10 to 12, so a matching level and matching
            // digits can only come from the saved files, not from the same board generated again.
            if (k > 0) g.Restart(seed: k);
            g.Start("Advance", Sizes[k]);
            levels[k] = GlobalValue.currentLevelCount;
            // Each size gets a different digit in a different cell, plus a mark of 2 in cell 5, so
            // one size's file cannot satisfy another's checks.
            Enter(g, k, 1 + k);
            g.Do("tap 5", "click ButtonManager ClickTryButton", "click ButtonManager Click2Button", "click ButtonManager ClickTryButton");
            Assert.True(File.Exists(Path.Combine(g.Data, files[k])));
        }
        for (int k = 0; k < 3; k++)
        {
            g.Restart(seed: 10 + k);
            g.Start("Advance", Sizes[k]);
            Assert.Equal(levels[k], GlobalValue.currentLevelCount);
            Assert.Equal((1 + k).ToString(), Digit(k));
            Assert.Contains(" 5=2\n", g.Show());
        }
    }
}
