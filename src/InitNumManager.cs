/*
 * Builds the puzzle data for one game when the scene starts, in either classic or advance mode.
 * Awake picks a level for the chosen difficulty in one of three ways: it resumes the stored level,
 * keeps the current one on restart, or draws a random unplayed one. It then turns that level's
 * data into parallel integer lists and dictionaries that the rest of the game reads through the
 * static Instance. PlayerPrefs keys built from the difficulty name plus a level index record which
 * levels were played. GetLevelCount, MarkPlayedLevel and the GetRandomLevel overloads all read and
 * write these keys, and GetLevelCount runs before any draw so that a fully played set is cleared
 * first.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// Singleton component: Awake stores itself in mInstance, so other scripts must not read Instance
/// before this object has woken.
/// </summary>
public class InitNumManager : MonoBehaviour
{
    /// <summary>
    /// Becomes true at the end of either mode's setup in Awake; Awake skips the whole setup while
    /// it is true, so the lists are filled at most once per instance.
    /// </summary>
    public bool InitNumDone = false;
    /// <summary>
    /// Number of -1 placeholders Awake puts into showNumList in advance mode: 49 for easy, 64 for
    /// medium, 81 for hard.
    /// </summary>
    private int listcount;

    #region opeData
    /// <summary>
    /// Operator text of each box of an advance level, in box order; an empty string means the box
    /// carries no operator. It is parallel by index with _gridGroupList and _resultList.
    /// </summary>
    private List<string> _opeSymbolList = new List<string>();
    #endregion

    #region gridGroup
    /// <summary>
    /// Group number, as text, of each box of an advance level; boxes sharing a number form one cage
    /// in squareDictionary.
    /// </summary>
    private List<string> _gridGroupList = new List<string>();
    #endregion

    #region resultData
    /// <summary>
    /// Target result, as text, of each box of an advance level; empty for boxes without one.
    /// </summary>
    private List<string> _resultList = new List<string>();
    #endregion
    public bool resetGuideUI = false;

    /// <summary>
    /// 数独数字
    /// </summary>
    private List<string> numList = new List<string>();

    /// <summary>
    /// Characters of the chosen classic puzzle string, scanned once in Awake to fill answerList,
    /// allNumList and showNumList.
    /// </summary>
    private char[] chars;

    /// <summary>
    /// 关卡数
    /// </summary>
    private int level;

    private List<string> gridIDForOpeSymbolList= new List<string>();
    /// <summary>
    /// Advance mode: box index to its label, which is the result text followed by the operator
    /// sign, e.g. result "12" with "/" gives "12÷".
    /// </summary>
    public Dictionary<int, string> opeSymbolGridDictionary= new Dictionary<int, string>();
    /// <summary>
    /// Advance mode: group number to its operator sign ("+", "-", "÷" or the full-width "ｘ").
    /// </summary>
    public Dictionary<int, string> opeSymbolGroupDictionary = new Dictionary<int, string>();
    /// <summary>
    /// Advance mode: group number to its parsed target result.
    /// </summary>
    public Dictionary<int, int> resultGroupDictionary = new Dictionary<int, int>();
    /// <summary>
    /// Cell lists per key. In classic mode keys 0-8 are the nine 3x3 boxes with cell ids
    /// row*9+column. In advance mode the keys are group numbers and the values are box indices.
    /// </summary>
    public Dictionary<int, List<int>> squareDictionary = new Dictionary<int, List<int>>();
    /// <summary>
    /// Save file name for the current mode and difficulty, e.g. "EasyDataOfClas.json"; set in
    /// Awake.
    /// </summary>
    public string currentSavedPathName;
    /// <summary>
    /// Key passed to LoadManager.NeedToGetSavedData to ask whether a saved game of this mode and
    /// difficulty should be resumed.
    /// </summary>
    public string currentGameType;

    /// <summary>
    /// 单例
    /// </summary>
    private static InitNumManager mInstance;
    /// <summary>
    /// Null until Awake has run on the scene's instance.
    /// </summary>
    public static InitNumManager Instance
    {
        get
        {
            return mInstance;
        }
    }
    /// <summary>
    /// 当前保存的数据
    /// </summary>
    public ClassicNumData CurrentNumData= new ClassicNumData();
    public ClassicNumData CurrentTipsNumData = new ClassicNumData();
    /// <summary>
    /// Saved try-number records for the current mode and difficulty, taken from SaveManager in
    /// Awake.
    /// </summary>
    public ClassicTryNumData[] CurrentTryNumData;
    /// <summary>
    /// Advance mode: one entry per box, -1 where the box has no result text, otherwise the parsed
    /// result.
    /// </summary>
    public List<int> resultList = new List<int>();
    /// <summary>
    /// Classic mode only: each cell's digit, plus 100 when the puzzle marks the cell as hidden,
    /// e.g. a hidden 3 is stored as 103.
    /// </summary>
    public List<int> allNumList = new List<int>();
    /// <summary>
    /// Starting board: the given digit, or -1 for a cell the player must fill. In advance mode
    /// every entry is -1.
    /// </summary>
    public List<int> showNumList = new List<int>();
    /// <summary>
    /// Solution digit of every cell or box, in the same order as showNumList.
    /// </summary>
    public List<int> answerList = new List<int>();
    /// <summary>
    /// Decoded from the saved tips data when a saved game is resumed: -1 where the stored digit is
    /// '0'.
    /// </summary>
    public List<int> tipsNumList = new List<int>();
    /// <summary>
    /// Decoded from the saved board when a saved game is resumed; stays empty for new or restarted
    /// games.
    /// </summary>
    public List<int> savedShowNumList = new List<int>();
    public List<int> initedShowNumList = new List<int>();
    /// <summary>
    /// 需要读取tryNum的GridID
    /// </summary>
    public Dictionary<int,List<int>> savedShowGridTryNumDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Filled by GetSavedShowGridTryNumDicList when resuming: record index to its decoded try
    /// digits.
    /// </summary>
    public Dictionary<int, List<int>> initedShowGridTryNumDic = new Dictionary<int, List<int>>();

    #region ClassicAnalyse
    /// <summary>
    /// Counts how many of levels 0-49 are flagged played under diffcultyName. When all 50 are
    /// played it clears every flag so random selection can start over. For example, with keys
    /// "EasyMode0".."EasyMode49" all equal to 1, the count is 50 and all fifty are reset to 0. Only
    /// easy, medium and hard do anything, and the three branches run the same steps.
    /// </summary>
    public void GetLevelCount(GlobalValue.GameMode gamemode, GlobalValue.GameDiffculty diffculty, string diffcultyName)
    {
        int playedCount = 0;
        if (diffculty == GlobalValue.GameDiffculty.easy)
        {
            // An unset PlayerPrefs key reads as 0, so levels never marked count as unplayed.
            for (int i = 0; i < 50; i++)
            {
                if (PlayerPrefs.GetInt(diffcultyName + i) == 1)
                {
                    playedCount++;
                }
            }
            // The reset happens only at exactly 50. Below that the flags stay, and GetRandomLevel
            // keeps skipping played levels.
            if (playedCount == 50)
            {
                for (int i = 0; i < 50; i++)
                {
                    PlayerPrefs.SetInt(diffcultyName + i, 0);
                }
            }
            print("当前玩过得关卡总数为: " + playedCount);
        }
        if (diffculty == GlobalValue.GameDiffculty.medium)
        {
            for (int i = 0; i < 50; i++)
            {
                if (PlayerPrefs.GetInt(diffcultyName + i) == 1)
                {
                    playedCount++;
                }
            }
            if (playedCount == 50)
            {
                for (int i = 0; i < 50; i++)
                {
                    PlayerPrefs.SetInt(diffcultyName + i, 0);
                }
            }
            print("当前玩过得关卡总数为: " + playedCount);

        }
        if (diffculty == GlobalValue.GameDiffculty.hard)
        {
            for (int i = 0; i < 50; i++)
            {
                if (PlayerPrefs.GetInt(diffcultyName + i) == 1)
                {
                    playedCount++;
                }
            }
            if (playedCount == 50)
            {
                for (int i = 0; i < 50; i++)
                {
                    PlayerPrefs.SetInt(diffcultyName + i, 0);
                }
            }
            print("当前玩过得关卡总数为: " + playedCount);

        }

    }

    /// <summary>
    /// Maps mode and difficulty to the prefix of the played-level keys: "EasyMode", "MediumMode" or
    /// "HardMode" for classic, with "OfAdv" appended for any other mode. The same prefixes are
    /// passed to GetRandomLevel in Awake, so marking and drawing use the same keys.
    /// </summary>
    public static string GetDiffcultyName(GlobalValue.GameMode gamemode,GlobalValue.GameDiffculty diffculty)
    {
        if (gamemode==GlobalValue.GameMode.classic)
        {
            if (diffculty == GlobalValue.GameDiffculty.easy)
            {
                return "EasyMode";
            }
            if (diffculty == GlobalValue.GameDiffculty.medium)
            {
                return "MediumMode";
            }
            if (diffculty == GlobalValue.GameDiffculty.hard)
            {
                return "HardMode";
            }
        }
        else
        {
            if (diffculty == GlobalValue.GameDiffculty.easy)
            {
                return "EasyModeOfAdv";
            }
            if (diffculty == GlobalValue.GameDiffculty.medium)
            {
                return "MediumModeOfAdv";
            }
            if (diffculty == GlobalValue.GameDiffculty.hard)
            {
                return "HardModeOfAdv";
            }
        }
      
        // Reached only for a difficulty other than easy, medium or hard.
        return "error ";
    }
    /// <summary>
    /// 获取存档数据项
    /// </summary>
    /// <param name="middlename">存档数据中间名</param>
    /// <returns></returns>
    public static string GetSavePathName(GlobalValue.GameMode gamemode, GlobalValue.GameDiffculty diffculty,string middlename)
    {
        // Builds a save entry name from mode, difficulty and the middle name, e.g. (classic, easy,
        // "Data") gives "EasyDataOfClas". That matches the file names Awake sets, without the
        // ".json" extension. Any non-classic mode gets the "OfAdv" suffix, and an unknown
        // difficulty returns "error ".
        if (gamemode == GlobalValue.GameMode.classic)
        {
            if (diffculty == GlobalValue.GameDiffculty.easy)
            {
                return "Easy"+middlename+"OfClas";
            }
            if (diffculty == GlobalValue.GameDiffculty.medium)
            {
                return "Medium" + middlename + "OfClas";
            }
            if (diffculty == GlobalValue.GameDiffculty.hard)
            {
                return "Hard"+middlename+"OfClas";
            }
        }
        else
        {
            if (diffculty == GlobalValue.GameDiffculty.easy)
            {
                return "Easy" + middlename + "OfAdv";
            }
            if (diffculty == GlobalValue.GameDiffculty.medium)
            {
                return "Medium" + middlename + "OfAdv";
            }
            if (diffculty == GlobalValue.GameDiffculty.hard)
            {
                return "Hard" + middlename + "OfAdv";
            }
        }
     
        return "error ";

    }

    /// <summary>
    /// Sets the key prefix+levelcount to 1, e.g. "HardMode7". GetRandomLevel then treats that level
    /// as taken, and GetLevelCount counts it toward the reset at 50.
    /// </summary>
    public void MarkPlayedLevel(GlobalValue.GameMode gamemode,GlobalValue.GameDiffculty gamediffculty,int levelcount)
    {
        PlayerPrefs.SetInt(GetDiffcultyName(gamemode, gamediffculty) + levelcount, 1);
        print("当前简单模式的关卡数为: " + levelcount);
    }
    /// <summary>
    /// 传进ClassicNumData,返回数独数字
    /// </summary>
    /// <param name="classicnumdata"></param>
    /// <returns></returns>
    public char[] GetChars(ClassicNumData classicnumdata)
    {
        // Splits the stored allNum string into single characters, one per cell.
        return classicnumdata.allNum.ToCharArray();
    }

    /// <summary>
    /// 返回Showlist
    /// </summary>
    /// <param name="classicnumdata"></param>
    /// <returns></returns>
    public List<int> GetShowNumList(ClassicNumData classicnumdata)
    {
        // Decodes a stored board string one character per cell: '0' becomes -1 (empty) and any
        // other digit becomes its value, e.g. "5003" gives [5,-1,-1,3]. A character that is not a
        // digit makes int.Parse throw. The local list shadows the field of the same name; callers
        // assign the result themselves.
        List<int> savedShowNumList = new List<int>();
        char[] _chars = GetChars(classicnumdata);
        print("_chars.Length is : " + _chars.Length);
        for (int i = 0; i < _chars.Length; i++)
        {
            if (_chars[i] == '0')
            {
                savedShowNumList.Add(-1);
            }
            else
            {
                savedShowNumList.Add(int.Parse(Convert.ToString(_chars[i])));
            }
        }
        return savedShowNumList;
    }


    /// <summary>
    /// 获取之前展示过的GridTry
    /// </summary>
    public Dictionary<int,List<int>> GetSavedShowGridTryNumDicList(ClassicTryNumData[] classictrynumdata)
    {
        // Decodes each try-number record the same way as GetShowNumList and keys it by its
        // position in the array, so record 0 becomes key 0. For example, a tryNum of "120" becomes
        // [1,2,-1]. An empty array gives an empty dictionary.
        Dictionary<int, List<int>> savedShowGridTryNumDic = new Dictionary<int, List<int>>();
        for (int i = 0; i < classictrynumdata.Length; i++)
        {
            List<int> showNumList = new List<int>();
            char[] _chars = classictrynumdata[i].tryNum.ToCharArray();
            for (int j = 0; j < _chars.Length; j++)
            {
                if (_chars[j] == '0')
                {
                    showNumList.Add(-1);
                }
                else
                {
                    showNumList.Add(int.Parse(Convert.ToString(_chars[j])));
                }
            }
            savedShowGridTryNumDic.Add(i,showNumList);
        }
        return savedShowGridTryNumDic;
    }
    #endregion

    /// <summary>
    /// Sets the singleton and resets the main button manager's level text and flags. It then clears
    /// a fully played level set through GetLevelCount before any level is drawn. Puzzle data is
    /// built only after SaveManager reports loadDone, and only once per instance.
    /// </summary>
    private void Awake()
    {
        mInstance = this;

        ButtonManagerOfMain.instance.hiddenLevelText.text = string.Empty;
        ButtonManagerOfMain.instance.startGame = true;
        ButtonManagerOfMain.instance.stopSetLevelText = false;
        GetLevelCount(GlobalValue.gameMode, GlobalValue.gameDiffculty, GetDiffcultyName(GlobalValue.gameMode, GlobalValue.gameDiffculty));

        // If SaveManager has not finished loading, nothing below runs and InitNumDone stays false,
        // leaving every list empty.
        if (SaveManager.instance.loadDone == true && InitNumDone == false)
        {
            #region ClassicInit

            if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
            {
                // The tutorial flag reads 0 until it is set elsewhere, so the guide panel shows in
                // classic form with its fourth child hidden.
                if (PlayerPrefs.GetInt("ClassicTutorial") == 0)
                { 
                    ButtonManagerOfMain.instance.gameGuidePanel.SetActive(true);
                    ButtonManagerOfMain.instance.advance.SetActive(false);
                    ButtonManagerOfMain.instance.classic.SetActive(true);
                    ButtonManagerOfMain.instance.gameGuidePanel.transform.GetChild(3).gameObject.SetActive(false);
                }
               
                #region 计算每一个九宫格
                // Builds the nine 3x3 boxes of the 9x9 board, where i is the column, j the row and
                // the cell id is j*9+i. For k = 4, boxRow and boxColumn are both 1, so the box
                // holds columns 3-5 of rows 3-5, e.g. ids 30, 39, 48, 31, and so on. Because the
                // column is the outer loop, each box list runs column by column.
                for (int k = 0; k < 9; k++)
                {
                    List<int> gridIDForSquareList = new List<int>();
                    for (int i = 0; i < 9; i++)
                    {
                        for (int j = 0; j < 9; j++)
                        {
                            int boxColumn = i / 3;
                            int boxRow = j / 3;
                            if (3 * boxRow + boxColumn == k)
                            {
                                int squareId = j * 9 + i;
                                gridIDForSquareList.Add(squareId);
                            }
                        }
                    }
                    squareDictionary.Add(k, gridIDForSquareList);
                }
                #endregion

                #region 每一局
                if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
                {
                    currentSavedPathName = "EasyDataOfClas.json";
                    currentGameType = "isStartGameA";
                    CurrentNumData = SaveManager.instance.classicEasySavedData;
                    CurrentTipsNumData = SaveManager.instance.classicEasySavedTipsData;
                    CurrentTryNumData = SaveManager.instance.classicEasySavedTryNumData;
                    // On restart the level number already in GlobalValue is kept and the flag is
                    // cleared, so the same puzzle is rebuilt without saved progress or a new draw.
                    if (!GlobalValue.isReStart)
                    {
                        // Resuming: the level comes back from PlayerPrefs, along with the saved
                        // board, tips and try numbers. New game: a level is drawn, stored under
                        // "levelCountofEasy" for a later resume, and marked played.
                        if (LoadManager.Instance.NeedToGetSavedData(currentGameType))
                        {
                                GlobalValue.levelCountofEasy = PlayerPrefs.GetInt("levelCountofEasy");
                                savedShowNumList = GetShowNumList(SaveManager.instance.classicEasySavedData);
                                tipsNumList= GetShowNumList(SaveManager.instance.classicEasySavedTipsData);
                                savedShowGridTryNumDic = GetSavedShowGridTryNumDicList(SaveManager.instance.classicEasySavedTryNumData);
                        }
                        else{
                            GlobalValue.levelCountofEasy = GetRandomLevel("EasyMode","ChosenEasyCount");
                            PlayerPrefs.SetInt("levelCountofEasy", GlobalValue.levelCountofEasy);
                            MarkPlayedLevel(GlobalValue.gameMode, GlobalValue.gameDiffculty, GlobalValue.levelCountofEasy);


                        }
                    }
                    else
                    {
                        GlobalValue.isReStart = false;
                    }
                    
                    // Collects every easy puzzle string so the chosen level number can index it
                    // directly; the level number must be below the number of puzzles.
                    for (int i = 0; i < SaveManager.instance.classicNumDataOfEasy.Length; i++)
                    {
                        numList.Add(SaveManager.instance.classicNumDataOfEasy[i].allNum);
                    }
                    // LINQ ToArray on the string yields its characters, the same as ToCharArray on
                    // the hard branch.
                    chars = numList[GlobalValue.levelCountofEasy].ToArray();
                    GlobalValue.currentLevelCount = GlobalValue.levelCountofEasy;
                }
                else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
                {
                    currentSavedPathName = "MediumDataOfClas.json";
                    currentGameType = "isStartGameB";
                    CurrentNumData = SaveManager.instance.classicMediumSavedData;
                    CurrentTipsNumData = SaveManager.instance.classicMediumSavedTipsData;
                    CurrentTryNumData = SaveManager.instance.classicMediumSavedTryNumData;
                    if (!GlobalValue.isReStart)
                    {
                        // Same resume, new-game and restart choice as the easy branch, with medium
                        // keys and data.
                        if (LoadManager.Instance.NeedToGetSavedData(currentGameType))
                        {
                            GlobalValue.levelCountofMedium = PlayerPrefs.GetInt("levelCountofMedium");
                            savedShowNumList = GetShowNumList(SaveManager.instance.classicMediumSavedData);
                            tipsNumList= GetShowNumList(SaveManager.instance.classicMediumSavedTipsData);
                            savedShowGridTryNumDic = GetSavedShowGridTryNumDicList(SaveManager.instance.classicMediumSavedTryNumData);
                        }
                        else{
                            GlobalValue.levelCountofMedium = GetRandomLevel("MediumMode","ChosenMediumCount");
                            PlayerPrefs.SetInt("levelCountofMedium", GlobalValue.levelCountofMedium);
                            MarkPlayedLevel(GlobalValue.gameMode, GlobalValue.gameDiffculty, GlobalValue.levelCountofMedium);
                        }
                    }
                    else
                    {
                        GlobalValue.isReStart = false;
                    }

                    for (int i = 0; i < SaveManager.instance.classicNumDataOfMedium.Length; i++)
                    {
                        numList.Add(SaveManager.instance.classicNumDataOfMedium[i].allNum);
                    }
                    // Picks the medium puzzle string for the chosen level and records the level as
                    // the current one.
                    chars = numList[GlobalValue.levelCountofMedium].ToArray();
                    GlobalValue.currentLevelCount = GlobalValue.levelCountofMedium;
                }

                else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
                {
                    currentSavedPathName = "HardDataOfClas.json";
                    currentGameType = "isStartGameC";
                    CurrentNumData = SaveManager.instance.classicHardSavedData;
                    CurrentTipsNumData = SaveManager.instance.classicHardSavedTipsData;
                    CurrentTryNumData = SaveManager.instance.classicHardSavedTryNumData;
                    if (!GlobalValue.isReStart)
                    {
                        // Same resume, new-game and restart choice as the easy branch, with hard
                        // keys and data.
                        if (LoadManager.Instance.NeedToGetSavedData(currentGameType))
                        {
                            GlobalValue.levelCountofHard = PlayerPrefs.GetInt("levelCountofHard");
                            savedShowNumList = GetShowNumList(SaveManager.instance.classicHardSavedData);
                            tipsNumList= GetShowNumList(SaveManager.instance.classicHardSavedTipsData);
                            savedShowGridTryNumDic = GetSavedShowGridTryNumDicList(SaveManager.instance.classicHardSavedTryNumData);
                        }
                        else{
                            GlobalValue.levelCountofHard = GetRandomLevel("HardMode","ChosenHardCount");
                            PlayerPrefs.SetInt("levelCountofHard", GlobalValue.levelCountofHard);
                            MarkPlayedLevel(GlobalValue.gameMode, GlobalValue.gameDiffculty, GlobalValue.levelCountofHard);
                        }
                    }
                    else
                    {
                        GlobalValue.isReStart = false;
                    }
                    
                    for (int i = 0; i < SaveManager.instance.classicNumDataOfHard.Length; i++)
                    {
                        numList.Add(SaveManager.instance.classicNumDataOfHard[i].allNum);
                    }

                    chars = numList[GlobalValue.levelCountofHard].ToCharArray();
                    GlobalValue.currentLevelCount = GlobalValue.levelCountofHard;

                }
                #endregion

                #region 在私有方法之前将数据初始化
                // Decodes the puzzle string, where '+' marks that the next digit is hidden from
                // the player. For "5+3", the '5' gives answerList 5, allNumList 5 and showNumList
                // 5. The "+3" gives answerList 3, allNumList 103 and showNumList -1, and i++ skips
                // the digit already used. A '+' as the last character would read past the end.
                for (int i = 0; i < chars.Length; i++)
                    {
                        if (chars[i] == '+')
                        {
                            answerList.Add(int.Parse(Convert.ToString(chars[i + 1])));
                            allNumList.Add(int.Parse(Convert.ToString(chars[i + 1])) + 100);
                            showNumList.Add(-1);
                            i++;
                        }
                        else if (chars[i] != '+')
                        {
                            answerList.Add(int.Parse(Convert.ToString(chars[i])));
                            allNumList.Add(int.Parse(Convert.ToString(chars[i])));
                            showNumList.Add(int.Parse(Convert.ToString(chars[i])));

                        }
                    }
                // Set only after all three lists are filled, so a second Awake on this instance
                // cannot append duplicate cells.
                InitNumDone = true;
                #endregion
            }
            #endregion


            #region AdvanceInit
            else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
            { 
      
                // Same first-run guide as classic, but with the advance page shown instead of the
                // classic one.
                if (PlayerPrefs.GetInt("AdvanceTutorial") == 0)
                {
                    ButtonManagerOfMain.instance.gameGuidePanel.SetActive(true);
                    ButtonManagerOfMain.instance.advance.SetActive(true);
                    ButtonManagerOfMain.instance.classic.SetActive(false);
                    ButtonManagerOfMain.instance.gameGuidePanel.transform.GetChild(3).gameObject.SetActive(false);
                }

                #region 每一局
                if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
                {
                    currentSavedPathName = "EasyDataOfAdv.json";
                    currentGameType = "isStartGameD";
                    CurrentNumData = SaveManager.instance.advanceEasySavedData;
                    CurrentTipsNumData = SaveManager.instance.advanceEasySavedTipsData;
                    CurrentTryNumData = SaveManager.instance.advanceEasySavedTryNumData;
                    // Placeholder count for showNumList, applied after the boxes are read.
                    listcount = 49;
                    if (!GlobalValue.isReStart)
                    {
                        // Resuming reads the level from the "OfAdv" key; a new game draws from
                        // 0-49 with no 25-level phase and marks the level under "EasyModeOfAdv".
                        if (LoadManager.Instance.NeedToGetSavedData(currentGameType))
                        {
                            GlobalValue.levelCountofEasy = PlayerPrefs.GetInt("levelCountofEasyOfAdv");
                            savedShowNumList = GetShowNumList(SaveManager.instance.advanceEasySavedData);
                            tipsNumList = GetShowNumList(SaveManager.instance.advanceEasySavedTipsData);
                            savedShowGridTryNumDic = GetSavedShowGridTryNumDicList(SaveManager.instance.advanceEasySavedTryNumData);
                            print("savedShowGridTryNumDic.Count is : " + savedShowGridTryNumDic.Count);
                        }
                        else
                        {
                            GlobalValue.levelCountofEasy = GetRandomLevel("EasyModeOfAdv");
                            PlayerPrefs.SetInt("levelCountofEasyOfAdv", GlobalValue.levelCountofEasy);
                            MarkPlayedLevel(GlobalValue.gameMode, GlobalValue.gameDiffculty, GlobalValue.levelCountofEasy);
                        }
                    }
                    else
                    {
                        GlobalValue.isReStart = false;
                    }
          
                    // Copies each box of the chosen easy level into four parallel lists, so that
                    // index i refers to the same box in answerList, _opeSymbolList, _gridGroupList
                    // and _resultList. An answer that is not an integer makes int.Parse throw.
                    for (int i = 0; i < BoxSaveManager.instance.BoxSavesDataOfEasy[GlobalValue.levelCountofEasy].boxList.Count; i++)
                    {
                        answerList.Add(int.Parse(BoxSaveManager.instance.BoxSavesDataOfEasy[GlobalValue.levelCountofEasy].boxList[i].answer));
                        _opeSymbolList.Add(BoxSaveManager.instance.BoxSavesDataOfEasy[GlobalValue.levelCountofEasy].boxList[i].oper);
                        _gridGroupList.Add(BoxSaveManager.instance.BoxSavesDataOfEasy[GlobalValue.levelCountofEasy].boxList[i].group);
                        _resultList.Add(BoxSaveManager.instance.BoxSavesDataOfEasy[GlobalValue.levelCountofEasy].boxList[i].result);
                    }

             
                    GlobalValue.currentLevelCount = GlobalValue.levelCountofEasy;
                }
                else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
                {
                    currentSavedPathName = "MediumDataOfAdv.json";
                    currentGameType = "isStartGameE";
                    CurrentNumData = SaveManager.instance.advanceMediumSavedData;
                    CurrentTipsNumData = SaveManager.instance.advanceMediumSavedTipsData;
                    CurrentTryNumData = SaveManager.instance.advanceMediumSavedTryNumData;
                    // Placeholder count for showNumList in advance medium.
                    listcount = 64;
                    if (!GlobalValue.isReStart)
                    {
                        // Same resume, new-game and restart choice as advance easy, with medium
                        // keys and data.
                        if (LoadManager.Instance.NeedToGetSavedData(currentGameType))
                        {
                            GlobalValue.levelCountofMedium = PlayerPrefs.GetInt("levelCountofMediumOfAdv");
                            savedShowNumList = GetShowNumList(SaveManager.instance.advanceMediumSavedData);
                            tipsNumList = GetShowNumList(SaveManager.instance.advanceMediumSavedTipsData);
                            savedShowGridTryNumDic = GetSavedShowGridTryNumDicList(SaveManager.instance.advanceMediumSavedTryNumData);
                            print("savedShowGridTryNumDic.Count is : " + savedShowGridTryNumDic.Count);
                        }
                        else
                        {
                            GlobalValue.levelCountofMedium = GetRandomLevel("MediumModeOfAdv");
                            PlayerPrefs.SetInt("levelCountofMediumOfAdv", GlobalValue.levelCountofMedium);
                            MarkPlayedLevel(GlobalValue.gameMode, GlobalValue.gameDiffculty, GlobalValue.levelCountofMedium);
                        }
                    }
                    else
                    {
                        GlobalValue.isReStart = false;
                    }

                    // Fills the same four parallel lists from the chosen medium level's boxes.
                    for (int i = 0; i < BoxSaveManager.instance.BoxSavesDataOfMedium[GlobalValue.levelCountofMedium].boxList.Count; i++)
                    {
                        answerList.Add(int.Parse(BoxSaveManager.instance.BoxSavesDataOfMedium[GlobalValue.levelCountofMedium].boxList[i].answer));
                        _opeSymbolList.Add(BoxSaveManager.instance.BoxSavesDataOfMedium[GlobalValue.levelCountofMedium].boxList[i].oper);
                        _gridGroupList.Add(BoxSaveManager.instance.BoxSavesDataOfMedium[GlobalValue.levelCountofMedium].boxList[i].group);
                        _resultList.Add(BoxSaveManager.instance.BoxSavesDataOfMedium[GlobalValue.levelCountofMedium].boxList[i].result);
                    }

             
                    GlobalValue.currentLevelCount = GlobalValue.levelCountofMedium;
                }

                else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
                {
                    currentSavedPathName = "HardDataOfAdv.json";
                    currentGameType = "isStartGameF";
                    // Placeholder count for showNumList in advance hard.
                    listcount = 81;
                    CurrentNumData = SaveManager.instance.advanceHardSavedData;
                    CurrentTipsNumData = SaveManager.instance.advanceHardSavedTipsData;
                    CurrentTryNumData = SaveManager.instance.advanceHardSavedTryNumData;

                    if (!GlobalValue.isReStart)
                    {
                        // Same resume, new-game and restart choice as advance easy, with hard keys
                        // and data.
                        if (LoadManager.Instance.NeedToGetSavedData(currentGameType))
                        {
                            GlobalValue.levelCountofHard = PlayerPrefs.GetInt("levelCountofHardOfAdv");
                            savedShowNumList = GetShowNumList(SaveManager.instance.advanceHardSavedData);
                            tipsNumList = GetShowNumList(SaveManager.instance.advanceHardSavedTipsData);
                            savedShowGridTryNumDic = GetSavedShowGridTryNumDicList(SaveManager.instance.advanceHardSavedTryNumData);
                            print("savedShowGridTryNumDic.Count is : " + savedShowGridTryNumDic.Count);
                        }
                        else
                        {
                            GlobalValue.levelCountofHard = GetRandomLevel("HardModeOfAdv");
                            PlayerPrefs.SetInt("levelCountofHardOfAdv", GlobalValue.levelCountofHard);
                            MarkPlayedLevel(GlobalValue.gameMode, GlobalValue.gameDiffculty, GlobalValue.levelCountofHard);
                        }
                    }
                    else
                    {
                        GlobalValue.isReStart = false;
                    }

                    // Fills the same four parallel lists from the chosen hard level's boxes.
                    for (int i = 0; i < BoxSaveManager.instance.BoxSavesDataOfHard[GlobalValue.levelCountofHard].boxList.Count; i++)
                    {
                        answerList.Add(int.Parse(BoxSaveManager.instance.BoxSavesDataOfHard[GlobalValue.levelCountofHard].boxList[i].answer));
                        _opeSymbolList.Add(BoxSaveManager.instance.BoxSavesDataOfHard[GlobalValue.levelCountofHard].boxList[i].oper);
                        _gridGroupList.Add(BoxSaveManager.instance.BoxSavesDataOfHard[GlobalValue.levelCountofHard].boxList[i].group);
                        _resultList.Add(BoxSaveManager.instance.BoxSavesDataOfHard[GlobalValue.levelCountofHard].boxList[i].result);
                    }
                    GlobalValue.currentLevelCount = GlobalValue.levelCountofHard;

                }
                #endregion

                #region 运算符实例化
                // For every box with an operator, builds its label: the result characters plus one
                // sign character. "/" shows as '÷', "*" as 'x', and any other operator by its
                // first character. For example, result "24" with "*" gives "24x".
                for(int i = 0;i < _opeSymbolList.Count; i++)
                {
                    if (_opeSymbolList[i]!=string.Empty)
                    {
                        int numOfResult = _resultList[i].Length + 1;
                        char[] results = new char[numOfResult];
                        for(int j = 0;j < _resultList[i].Length; j++)
                        {
                            results[j] = _resultList[i][j];
                        }
                        if (_opeSymbolList[i]=="/")
                        {
                            results[numOfResult - 1] = '÷';
                        }
                        else if(_opeSymbolList[i] == "*")
                        {
                            results[numOfResult - 1] = 'x';
                        }
                        else
                        {
           
                            results[numOfResult - 1] = _opeSymbolList[i][0];
                        }
                        string resultString = new string(results);
                        opeSymbolGridDictionary.Add(i, resultString);
                        // The group map gets a sign only for "/", "*", "+" and "-", and here "*"
                        // is the full-width "ｘ". Each group may carry an operator on only one box,
                        // since a second Add for the same group throws.
                        if (_opeSymbolList[i] == "/")
                        {
                            opeSymbolGroupDictionary.Add(int.Parse(_gridGroupList[i]), "÷");

                        }
                        if (_opeSymbolList[i] == "*")
                        {
                            opeSymbolGroupDictionary.Add(int.Parse(_gridGroupList[i]), "ｘ");

                        }
                        if (_opeSymbolList[i] == "+" || _opeSymbolList[i] == "-")
                        {
                            opeSymbolGroupDictionary.Add(int.Parse(_gridGroupList[i]), _opeSymbolList[i]);
                        }
                    }
                 
                }
                // Keeps one entry per box so resultList stays aligned with answerList. Only boxes
                // with result text go into resultGroupDictionary, again at most one per group.
                for(int i = 0; i < _resultList.Count; i++)
                {
                    if (_resultList[i] == string.Empty)
                    {
                        resultList.Add(-1);
                    }
                    else
                    {
                        int resultNumber = int.Parse(_resultList[i]);
                        resultList.Add(resultNumber);
                        resultGroupDictionary.Add(int.Parse(_gridGroupList[i]),resultNumber);
                    }
         
                }
                #endregion

                #region 将同样的group的gridID放进List->dictionary
                // Group numbers run from 0 to the highest one found, so the count is that maximum
                // plus one. Groups "0", "2", "1", "2" give a maximum of 2 and keys 0-2. With no
                // boxes the count stays 0.
                int count = -1;
                for(int i = 0; i < _gridGroupList.Count; i++)
                {
                    if (int.Parse(_gridGroupList[i]) > count)
                    {
                        count = int.Parse(_gridGroupList[i]);
                    }
                }
                count++;
                // All keys are added first with null, then each is replaced by its list, so a
                // number with no boxes ends up with an empty list rather than missing.
                for (int l = 0; l < count; l++)
                {
                    squareDictionary.Add(l, null);
                }
                for (int k = 0; k < count; k++)
                {
                    List<int> gridIDForSquareList = new List<int>();
                    for (int i = 0; i < _gridGroupList.Count; i++)
                    {
                        if (int.Parse(_gridGroupList[i]) == k)
                        {
                            gridIDForSquareList.Add(i);
                        }
                    }
                    squareDictionary[k] = gridIDForSquareList;
                }
                #endregion
                // Every advance cell starts empty for the player; the numbers come only from the
                // player or saved data.
                for (int i = 0;i < listcount; i++)
                {
                    showNumList.Add(-1);
                }
                InitNumDone = true;
            }
            #endregion

        }
    }
    /// <summary>
    /// 获取随机关卡
    /// </summary>
    /// <param name="modeName"></param>
    /// <returns></returns>
    public int GetRandomLevel(string modeName)
    {

        // Draws 0-49 (the upper bound of Range is exclusive) and retries by recursion until it
        // hits a level whose played key is still 0. The GetLevelCount reset in Awake clears the
        // flags once all 50 are played.
        int index = UnityEngine.Random.Range(0, 50);

        if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
        {
            if (PlayerPrefs.GetInt(modeName + index) == 0)
            {
                return index;
            }
        }
        else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
        {
            if ((PlayerPrefs.GetInt(modeName + index)) == 0)
            {
                return index;
            }
        }
        else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
        {

            if (PlayerPrefs.GetInt(modeName + index) == 0)
            {
                return index;

            }
        }
        return GetRandomLevel(modeName);
    }

    /// <summary>
    /// 对标clssicmode中每当玩过25局后，应该进入循环随机的规则
    /// </summary>
    /// <param name="modeName">难度</param>
    /// <param name="chosentypecount">类别</param>
    /// <returns></returns>
    public int GetRandomLevel(string modeName,string chosentypecount)
    {
        // While fewer than 25 levels have been picked under chosentypecount, draws only from 0-24
        // and raises that counter on each successful pick; after that it draws from 0-49. For
        // example, with a counter of 3, an unplayed index 17 is returned and the counter becomes
        // 4.
        int index = -1;
        int chosenNum=PlayerPrefs.GetInt(chosentypecount);
        if (chosenNum<25)
        {
            index = UnityEngine.Random.Range(0, 25);
        }
        else
        {
            index = UnityEngine.Random.Range(0, 50);
        }


        // A drawn level that is already played returns nothing here and falls through to the
        // recursive retry at the end.
        if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
        {
            if (PlayerPrefs.GetInt(modeName + index) == 0)
            {
                if (chosenNum <25)
                {
                    chosenNum++;
                    PlayerPrefs.SetInt(chosentypecount,chosenNum);
                    print(chosentypecount + "  is : " + PlayerPrefs.GetInt(chosentypecount));

                }
                else
                {
                    // Counter already at 25: the full range is in use and the counter is left
                    // unchanged.
                    print("前25道题已展示完毕");
                }
                return index;
            }
        }
        else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
        {
          
                // Same acceptance test as easy: the level must not be flagged played.
                if ((PlayerPrefs.GetInt(modeName + index) == 0) && (PlayerPrefs.GetInt(modeName + index) == 0))
                {
                if (chosenNum < 25)
                {
                    chosenNum++;
                    PlayerPrefs.SetInt(chosentypecount, chosenNum);
                    print(chosentypecount + "  is : " + PlayerPrefs.GetInt(chosentypecount));

                }
                else
                {
                    print("前25道题已展示完毕");
                }
                return index;

            }
        }
        else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
        {

            // Same acceptance test and counter update as the other difficulties.
            if ((PlayerPrefs.GetInt(modeName + index) == 0) && (PlayerPrefs.GetInt(modeName + index) == 0))
            {
                if (chosenNum < 25)
                {
                    chosenNum++;
                    PlayerPrefs.SetInt(chosentypecount, chosenNum);
                    print(chosentypecount + "  is : " + PlayerPrefs.GetInt(chosentypecount));

                }
                else
                {
                    print("前25道题已展示完毕");
                }
                return index;

            }
        }
        // Retries with a fresh draw; each attempt reads the counter again.
        return GetRandomLevel(modeName, chosentypecount);
    }
}
