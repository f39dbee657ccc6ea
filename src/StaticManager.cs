/*
 * Runs the statistics panel, where the player can clear the saved records of one mode and
 * difficulty. ClickClasBtn and ClickAdvBtn set gameMode and relabel the three shared buttons in
 * Btns. The difficulty click handlers toggle one flag in needToResetOfClas or needToResetOfAdv and
 * keep at most one flag true across both arrays. ClickResetBtn turns the flag of the current mode
 * into a difficulty and wipes that difficulty's PlayerPrefs keys through SetPlayerPrefs, which
 * also floats a message. It then redraws the stats of both modes through ShowFinishLevelCount and
 * ShowTime, and finally clears every flag. Awake must run before any click, because it captures
 * the two colours the handlers swap.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StaticManager : MonoBehaviour
{

    /// <summary>
    /// Prefab for the floating message. Each reset clones it, and _warningText keeps only the
    /// latest clone.
    /// </summary>
    public Text warningText;//重置成功或提示重置第一步选择哪进行操作
    private Text _warningText;

    /// <summary>
    /// Awake overwrites both colours from resetBtn. A selected difficulty button gets chosenColor
    /// as its background and inChosenColor as its text; an unselected button gets the two colours
    /// the other way round.
    /// </summary>
    public Color chosenColor;
    public Color inChosenColor;
    public GameObject resetBtn;

    /// <summary>
    /// Index 0, 1 and 2 stand for easy, medium and hard. A mode switch does not clear the other
    /// mode's flags, but ClickResetBtn reads only the array of the current mode.
    /// </summary>
    public bool[] needToResetOfClas = new bool[3];
    public bool[] needToResetOfAdv = new bool[3];
    public GameObject[] Btns;
    public GameObject[] classicObjs;
    public GameObject[] advanceObjs;

    public GameObject advObj;
    public GameObject clasObj;

    public GameObject[] clascompletedNums;
    public GameObject[] advcompletedNums;

    private GlobalValue.GameMode gameMode = GlobalValue.GameMode.classic;//默认为经典模式难度选择
    private GlobalValue.GameDiffculty gameDiffculty;//第二步选择的难度

    /// <summary>
    /// Set in Awake, so instance is null for any caller that reads it before this component has
    /// woken.
    /// </summary>
    private static StaticManager mInstance;
    public static StaticManager instance
    {
        get { return mInstance; }

    }

    private void Awake()
    {
        mInstance = this;
        // resetBtn needs an Image component and a Text component on its first child, or Awake
        // throws and the colours stay at their Inspector values.
        chosenColor=resetBtn.GetComponent<Image>().color;
        inChosenColor = resetBtn.transform.GetChild(0).GetComponent<Text>().color;


    }

    /// <summary>
    /// 初始化重置的三个按钮的文字
    /// </summary>
    public void Start()
    {
        // Start needs LanguageManager.instance to exist already. Chinese labels use font size 42
        // and English labels use 32.
        if (LanguageManager.instance.isChinese)
        {
            for (int i = 0; i < 3; i++)
            {
                Btns[i].transform.GetChild(0).GetComponent<Text>().fontSize = 42;
            }

            Btns[0].transform.GetChild(0).GetComponent<Text>().text = "简单";
            Btns[1].transform.GetChild(0).GetComponent<Text>().text = "中等";
            Btns[2].transform.GetChild(0).GetComponent<Text>().text = "困难";
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                Btns[i].transform.GetChild(0).GetComponent<Text>().fontSize = 32;
            }

            Btns[0].transform.GetChild(0).GetComponent<Text>().text = "Easy";
            Btns[1].transform.GetChild(0).GetComponent<Text>().text = "Medium";
            Btns[2].transform.GetChild(0).GetComponent<Text>().text = "Hard";
        }
    }

    /// <summary>
    /// 点击重置中的高级按钮
    /// </summary>
    public void ClickAdvBtn()
    {
        SoundManager.Instance.buttonSource.Play();
        // Advance difficulties are labelled by board size, so the labels use size 42 whatever the
        // language.
        gameMode = GlobalValue.GameMode.advance;
        for (int i = 0; i < 3; i++)
        {
            Btns[i].transform.GetChild(0).GetComponent<Text>().fontSize = 42;
        }

        Btns[0].transform.GetChild(0).GetComponent<Text>().text = "7×7";
        Btns[1].transform.GetChild(0).GetComponent<Text>().text = "8×8";
        Btns[2].transform.GetChild(0).GetComponent<Text>().text = "9×9";
        advObj.SetActive(true);
        clasObj.SetActive(false);
    }

    /// <summary>
    /// 点击重置中的经典按钮
    /// </summary>
    public void ClickClasBtn()
    {
        SoundManager.Instance.buttonSource.Play();
        gameMode = GlobalValue.GameMode.classic;
        if (LanguageManager.instance.isChinese)
        {
            for (int i = 0; i < 3; i++)
            {
                Btns[i].transform.GetChild(0).GetComponent<Text>().fontSize = 42;
            }

            Btns[0].transform.GetChild(0).GetComponent<Text>().text = "简单";
            Btns[1].transform.GetChild(0).GetComponent<Text>().text = "中等";
            Btns[2].transform.GetChild(0).GetComponent<Text>().text = "困难";
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                Btns[i].transform.GetChild(0).GetComponent<Text>().fontSize = 32;
            }

            Btns[0].transform.GetChild(0).GetComponent<Text>().text = "Easy";
            Btns[1].transform.GetChild(0).GetComponent<Text>().text = "Medium";
            Btns[2].transform.GetChild(0).GetComponent<Text>().text = "Hard";
        }
        advObj.SetActive(false);
        clasObj.SetActive(true);
    }

    /// <summary>
    /// Clears all three flags of the given array and paints the first three buttons as unselected.
    /// Both arrays need at least three entries.
    /// </summary>
    public void ResetDifficultBtn(bool[] needToReset, GameObject[] btns)
    {
        SoundManager.Instance.buttonSource.Play();
        for (int i = 0; i < 3; i++)
        {
            needToReset[i] = false;
            btns[i].GetComponent<Image>().color = inChosenColor;

            btns[i].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
        }
    }

    #region 点击几个难度按钮
    public void ClickEasyBtn()
    {
        SoundManager.Instance.buttonSource.Play();
        if (gameMode == GlobalValue.GameMode.classic)
        {

            // This is a toggle. Example: classic Medium is selected and Easy is clicked. Both
            // arrays are cleared and every button is painted unselected. Then Easy is painted
            // selected, leaving needToResetOfClas as {true,false,false}. Clicking Easy again
            // paints it unselected and sets the flag back to false.
            if (!needToResetOfClas[0])
            {
                ResetDifficultBtn(needToResetOfClas, Btns);
                ResetDifficultBtn(needToResetOfAdv, Btns);

                Btns[0].GetComponent<Image>().color = chosenColor;

                Btns[0].transform.GetChild(0).GetComponent<Text>().color = inChosenColor;
                needToResetOfClas[0] = true;
            }
            else
            {
                Btns[0].GetComponent<Image>().color = inChosenColor;

                Btns[0].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
                needToResetOfClas[0] = false;
            }


        }
        else
        {
            // The advance branch does the same thing on needToResetOfAdv. Clearing both arrays
            // first keeps a single selection across both modes.
            if (!needToResetOfAdv[0])
            {
                ResetDifficultBtn(needToResetOfClas, Btns);
                ResetDifficultBtn(needToResetOfAdv, Btns);

                Btns[0].GetComponent<Image>().color = chosenColor;

                Btns[0].transform.GetChild(0).GetComponent<Text>().color = inChosenColor;
                needToResetOfAdv[0] = true;
            }
            else
            {
                Btns[0].GetComponent<Image>().color = inChosenColor;

                Btns[0].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
                needToResetOfAdv[0] = false;
            }

        }

    }

    public void ClickMediumBtn()
    {
        SoundManager.Instance.buttonSource.Play();
        if (gameMode == GlobalValue.GameMode.classic)
        {

            if (!needToResetOfClas[1])
            {
                ResetDifficultBtn(needToResetOfClas, Btns);
                ResetDifficultBtn(needToResetOfAdv, Btns);

                Btns[1].GetComponent<Image>().color = chosenColor;

                Btns[1].transform.GetChild(0).GetComponent<Text>().color = inChosenColor;
                needToResetOfClas[1] = true;
            }
            else
            {
                Btns[1].GetComponent<Image>().color = inChosenColor;

                Btns[1].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
                needToResetOfClas[1] = false;
            }

        }
        else
        {
            if (!needToResetOfAdv[1])
            {
                ResetDifficultBtn(needToResetOfClas, Btns);
                ResetDifficultBtn(needToResetOfAdv, Btns);

                Btns[1].GetComponent<Image>().color = chosenColor;

                Btns[1].transform.GetChild(0).GetComponent<Text>().color = inChosenColor;
                needToResetOfAdv[1] = true;
            }
            else
            {
                Btns[1].GetComponent<Image>().color = inChosenColor;

                Btns[1].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
                needToResetOfAdv[1] = false;
            }

        }
    }

    public void ClickHardBtn()
    {
        SoundManager.Instance.buttonSource.Play();
        if (gameMode == GlobalValue.GameMode.classic)
        {
            if (!needToResetOfClas[2])
            {
                ResetDifficultBtn(needToResetOfClas, Btns);
                ResetDifficultBtn(needToResetOfAdv, Btns);

                Btns[2].GetComponent<Image>().color = chosenColor;

                Btns[2].transform.GetChild(0).GetComponent<Text>().color = inChosenColor;
                needToResetOfClas[2] = true;
            }
            else
            {
                Btns[2].GetComponent<Image>().color = inChosenColor;

                Btns[2].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
                needToResetOfClas[2] = false;
            }

        }
        else
        {
            if (!needToResetOfAdv[2])
            {
                ResetDifficultBtn(needToResetOfClas, Btns);
                ResetDifficultBtn(needToResetOfAdv, Btns);

                Btns[2].GetComponent<Image>().color = chosenColor;

                Btns[2].transform.GetChild(0).GetComponent<Text>().color = inChosenColor;
                needToResetOfAdv[2] = true;
            }
            else
            {
                Btns[2].GetComponent<Image>().color = inChosenColor;

                Btns[2].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
                needToResetOfAdv[2] = false;
            }

        }
    }

 

    #endregion

    /// <summary>
    /// 根据选择的数字判断难度
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public GlobalValue.GameDiffculty GetGameDiffculty(int num)
    {
        // ChoseDifficultyToReset returns -1 when nothing is selected, and that value, like any
        // value outside 0 to 2, maps to error.
        if (num == 0)
            return GlobalValue.GameDiffculty.easy;
        else if (num == 1)
            return GlobalValue.GameDiffculty.medium;
        else if (num == 2)
            return GlobalValue.GameDiffculty.hard;
        else
            return GlobalValue.GameDiffculty.error;
    }

    /// <summary>
    /// 设置PlayerPrefs里面的值
    /// </summary>
    /// <param name="diffculty"></param>
    public void SetPlayerPrefs(GlobalValue.GameDiffculty diffculty)
    {
        // The three keys are written before the error check. BestTime is set to 1000000000, which
        // ShowTime treats as "no record", because it shows 00:00:00 for any best time above
        // 100000000.
        PlayerPrefs.SetFloat(InitNumManager.GetDiffcultyName(gameMode, diffculty) + "Count", 0);
        PlayerPrefs.SetFloat(InitNumManager.GetDiffcultyName(gameMode, diffculty) + "BestTime", 1000000000);
        PlayerPrefs.SetFloat(InitNumManager.GetDiffcultyName(gameMode, diffculty) + "Time", 0);

        if (diffculty == GlobalValue.GameDiffculty.error)
        {
            // The error message tells the player no difficulty was selected.
            _warningText = Instantiate(warningText);
            if (LanguageManager.instance.isChinese)
            {
                _warningText.text = "请选择一种难度!";
            }
            else
            {
                _warningText.text = "Please choose one!";
            }
            // The clone is parented to this panel and placed at local (0, -20). It then moves to
            // world y 1.25 while fading out over 1.5 s, and it is destroyed at 1.6 s, just after
            // both tweens end.
            _warningText.transform.SetParent(gameObject.transform);
            _warningText.transform.localScale = Vector3.one;
            _warningText.transform.localPosition = new Vector3(0, -20);
            _warningText.transform.DOMoveY(1.25f, 1.5f);
            _warningText.GetComponent<Text>().DOColor(Color.clear, 1.5f);
            Destroy(_warningText.gameObject, 1.6f);
        }
        else
        {
            _warningText = Instantiate(warningText);
            if (LanguageManager.instance.isChinese)
            {
                _warningText.text = "重置成功!";
            }
            else
            {
                _warningText.text = "reset successfully!";
            }
            _warningText.transform.SetParent(gameObject.transform);
            _warningText.transform.localScale = Vector3.one;
            _warningText.transform.localPosition = new Vector3(0, -20);
            _warningText.transform.DOMoveY(1.25f, 1.5f);
            _warningText.GetComponent<Text>().DOColor(Color.clear, 1.5f);
            Destroy(_warningText.gameObject, 1.6f);
        }
    }

    /// <summary>
    /// Returns the index of the first true flag, or -1 when none is set. Because at most one flag
    /// is true, the first true flag is the selected one.
    /// </summary>
    public int ChoseDifficultyToReset(bool[] needToReset)
    {
        for (int i = 0; i < needToReset.Length; i++)
        {
            if (needToReset[i] == true)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// 点击重置按钮
    /// 1.先确定用户选择哪种模式
    /// 2.再确定用户选择的哪种难度
    /// 
    /// </summary>
    public void ClickResetBtn()
    {
        SoundManager.Instance.buttonSource.Play();
   
        // gameDiffculty starts as error, so a reset with nothing selected takes the error path.
        // The repaint loop changes only colours, so the flags are still intact when they are read
        // below.
        gameDiffculty = GlobalValue.GameDiffculty.error;
        for (int i = 0; i < Btns.Length; i++)
        {
            Btns[i].GetComponent<Image>().color = inChosenColor;

            Btns[i].transform.GetChild(0).GetComponent<Text>().color = chosenColor;
        }
        if (gameMode == GlobalValue.GameMode.classic)
        {
            gameDiffculty = GetGameDiffculty(ChoseDifficultyToReset(needToResetOfClas));

            print("gameDiffculty   is :" + gameDiffculty);

            SetPlayerPrefs(gameDiffculty);

        }
        else
        {

            gameDiffculty = GetGameDiffculty(ChoseDifficultyToReset(needToResetOfAdv));

            print("gameDiffculty   is :" + gameDiffculty);

            SetPlayerPrefs(gameDiffculty);

        }
        // Both modes are redrawn, because the panel shows classic and advance statistics together.
        ShowFinishLevelCount(GlobalValue.GameMode.classic, instance.classicObjs, instance.clascompletedNums);
        ShowFinishLevelCount(GlobalValue.GameMode.advance, instance.advanceObjs, instance.advcompletedNums);


        // The panel closes only after a successful reset. On error it stays open while the warning
        // shows.
        if (gameDiffculty != GlobalValue.GameDiffculty.error)
        {
            ButtonManagerOfMain.instance.ResetStatisUI.SetActive(false);
        }


        // The flags are cleared only after they have been read above, so the next reset starts
        // with nothing selected.
        ResetDifficultBtn(needToResetOfClas,Btns);
        ResetDifficultBtn(needToResetOfAdv, Btns);
    }

    public void ShowTime(GlobalValue.GameMode gamemode, GlobalValue.GameDiffculty diffculty, GameObject difficultyobj)
    {
      

        // The best time is stored in seconds under the key built from the mode's difficulty name
        // plus "BestTime".
        float bestTime = PlayerPrefs.GetFloat(InitNumManager.GetDiffcultyName(gamemode, diffculty) + "BestTime");
        // The cast binds before the division, so this is integer division. Example: 3725.4 s gives
        // hour 1, totalMinutes 62, minute (int)(62.09-60)=2, second (int)(3725.4-3720)=5, shown as
        // 01:02:05.
        int hour = (int)bestTime / 60 / 60;
        int totalMinutes = (int)bestTime / 60;
        int minute = (int)(bestTime / 60 - hour * 60);
        int second = (int)(bestTime - totalMinutes * 60);
        // The child layout differs by mode. Classic rows show the best time in child 3 and the
        // average in child 4, while advance rows use child 2 and child 3.
        if (gamemode == GlobalValue.GameMode.classic)
        {
            // 100000000 is below the 1000000000 sentinel that SetPlayerPrefs writes, so a cleared
            // record shows 00:00:00.
            if (bestTime > 100000000)
            {
                difficultyobj.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", 0, 0, 0);
            }
            else
            {
                difficultyobj.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
            }
        }
        else//高级模式
        {
            if (bestTime > 100000000)
            {
                difficultyobj.transform.GetChild(2).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", 0, 0, 0);
            }
            else
            {
                difficultyobj.transform.GetChild(2).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
            }
        }

        // Time holds the total seconds of all completions, and Count holds the number of
        // completions.
        float allSecond = PlayerPrefs.GetFloat(InitNumManager.GetDiffcultyName(gamemode, diffculty) + "Time");//这个时间以秒计算
        int CompletionCount = PlayerPrefs.GetInt(InitNumManager.GetDiffcultyName(gamemode, diffculty) + "Count");

        if (gamemode == GlobalValue.GameMode.classic)
        {
            // When the count is zero, the code shows zeros without dividing, which avoids a
            // division by zero.
            if (CompletionCount == 0)
            {
                difficultyobj.transform.GetChild(4).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", 0, 0, 0);
            }
            else
            {
                // Example: Time 900 and Count 4 give 225 s. That makes hour 0 and totalMinutes 3,
                // then minute (int)3.75 = 3 and second 225-180 = 45, shown as 00:03:45.
                float averageSecond = allSecond / CompletionCount;

                hour = (int)averageSecond / 60 / 60;
                totalMinutes = (int)averageSecond / 60;
                minute = (int)(averageSecond / 60 - hour * 60);
                second = (int)(averageSecond - totalMinutes * 60);
                difficultyobj.transform.GetChild(4).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
            }

        }
        else//高级模式
        {
            if (CompletionCount == 0)
            {
                difficultyobj.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", 0, 0, 0);
            }
            else
            {
                float averageSecond = allSecond / CompletionCount;

                hour = (int)averageSecond / 60 / 60;
                totalMinutes = (int)averageSecond / 60;
                minute = (int)(averageSecond / 60 - hour * 60);
                second = (int)(averageSecond - totalMinutes * 60);
                difficultyobj.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
            }
        }


    }

    /// <summary>
    /// Writes the counts and times into the UI. Both arrays need three entries in easy, medium,
    /// hard order.
    /// </summary>
    public void ShowFinishLevelCount(GlobalValue.GameMode gamemode, GameObject[] difficultyobj, GameObject[] completednums)
    {
        // Counts are read per difficulty of the given mode. Both arrays need entries 0 to 2 in
        // easy, medium, hard order, matching the ShowTime calls below.
        int easyLevelNum = PlayerPrefs.GetInt(InitNumManager.GetDiffcultyName(gamemode, GlobalValue.GameDiffculty.easy) + "Count");
        int mediumLevelNum = PlayerPrefs.GetInt(InitNumManager.GetDiffcultyName(gamemode, GlobalValue.GameDiffculty.medium) + "Count");
        int hardLevelNum = PlayerPrefs.GetInt(InitNumManager.GetDiffcultyName(gamemode, GlobalValue.GameDiffculty.hard) + "Count");

        ShowTime(gamemode, GlobalValue.GameDiffculty.easy, difficultyobj[0]);
        ShowTime(gamemode, GlobalValue.GameDiffculty.medium, difficultyobj[1]);
        ShowTime(gamemode, GlobalValue.GameDiffculty.hard, difficultyobj[2]);

        // Each entry of completednums must carry a Text component on its own GameObject.
        completednums[0].transform.GetComponent<Text>().text = easyLevelNum.ToString();
        completednums[1].transform.GetComponent<Text>().text = mediumLevelNum.ToString();
        completednums[2].transform.GetComponent<Text>().text = hardLevelNum.ToString();

    }
}
