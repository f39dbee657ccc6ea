/*
 * Runs a number-grid puzzle board. Each cell's shown number is kept in _showGridNumDic, with -1
 * for an empty cell, and its note digits are kept in showGridTryNumDic; cell sprites and text
 * colors are repainted from these two dictionaries. Each frame, Update reads a single touch and
 * moves the chosen cell. When the touch ends, Update compares the board with a stored snapshot,
 * and a difference triggers red conflict marking, a highlight repaint, saving and a new undo entry
 * in chessdata. Conflicts come from repeated numbers in a line, from the block in classic mode, or
 * from a group's arithmetic target in advance mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using DG.Tweening;
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Sprites are chosen by index: 0 is a plain cell, 1 the chosen cell, 2 a cell in its lines or
    /// block, and 3 the chosen cell while the try button is on and the cell is not tagged showNum.
    /// Index 4 marks a same-numbered cell inside those lines (or the block, in classic mode), and 5
    /// a same-numbered cell elsewhere. The array needs at least six entries.
    /// </summary>
    public Sprite[] spriteStatus;
    /// <summary>
    /// Maps cell id to shown number, with -1 meaning empty. Ids run 0..gridCount-1 and most loops
    /// index this by position, so every id in that range must be present.
    /// </summary>
    public Dictionary<int, int> _showGridNumDic = new Dictionary<int, int>();
    /// <summary>
    /// Maps cell id to a list of note slots. GetShowGridTryNumDic builds chessSize slots per cell,
    /// where slot k holds k+1 when that note is shown and -1 otherwise.
    /// </summary>
    public Dictionary<int, List<int>> showGridTryNumDic = new Dictionary<int, List<int>>();
    /// <summary>
    /// Copy of _showGridNumDic as last seen at a touch end. Update compares against it to tell
    /// whether a number was entered or deleted, and refreshes it after a change.
    /// </summary>
    public Dictionary<int, int> TempListForshowGridNumDic = new Dictionary<int, int>();
    /// <summary>
    /// Highlight lists for the chosen cell. They are kept between calls so that ReturnNormalStatus
    /// can reset exactly the cells that were painted. None of these four lists contains the chosen
    /// cell itself.
    /// </summary>
    List<int> leftList = new List<int>(); List<int> rightList = new List<int>(); List<int> upList = new List<int>();
    List<int> downList = new List<int>();
    /// <summary>
    /// squardList is the whole group of the chosen cell, including that cell. thesameNumList
    /// collects the cells SetDifferentGridSprites painted with sprite 4 or 5, so that
    /// ReturnNormalStatus can return them to sprite 0.
    /// </summary>
    public List<int> squardList = new List<int>(); public List<int> thesameNumList = new List<int>();
    List<int> tempReturnNormalColorList = new List<int>();
    /// <summary>
    /// Undo history. The start-up state and each recorded change add one entry to each of
    /// saveShowGridNumList, saveShowGridTryNumDic and clickGridIdlist, so within this class the
    /// three lists grow in step.
    /// </summary>
    public ChessData chessdata = new ChessData();
    public Dictionary<int, List<int>> StepDictionary = new Dictionary<int, List<int>>();
    /// <summary>
    /// Counts calls to ClickHiddenBtn and is reset to 0 on the fifth call.
    /// </summary>
    public int clickHiddenBtnCount;
    public GameObject firstclickedGrid, lastclickedGrid, currentClickedGrid;
    /// <summary>
    /// The two save flags are set on a touch end that changed the board. Update clears them once
    /// the save files are written and the undo entry is pushed.
    /// </summary>
    public bool needToSaveShowTryNumList, needToSaveShowNumList, isChangeClickGrid, isClickedGrid;
    /// <summary>
    /// Set true once the start-up state has been applied in Update.
    /// </summary>
    public bool startToGetTheSameGrid;

    /// <summary>
    /// Holds the last GameController to run Awake. It is null until then, so instance must not be
    /// read before some Awake has run.
    /// </summary>
    private static GameController mInstance = null;

    public static GameController instance
    {
        get
        {
            return mInstance;
        }
    }
    void Awake()
    {
        mInstance = this;
    }

    public void ClickHiddenBtn()
    {
        // The fifth call shows currentLevelCount in hiddenLevelText and restarts the count. Calls
        // one to four only count, and the tenth call shows the level again.
        clickHiddenBtnCount++;
        if (clickHiddenBtnCount >= 5)
        {


            ButtonManagerOfMain.instance.hiddenLevelText.text = GlobalValue.currentLevelCount.ToString();
            print("you click hidden btn");

            clickHiddenBtnCount = 0;
        }
    }
    //取得格子的List编号中的x
    public int GetRowNum(int gridId, int size)
    {
        // Returns the position along a line: id 40 on a board of size 9 gives 40 % 9 = 4.
        return gridId % size;
    }
    //取得格子的List编号中的y
    public int GetColumnNum(int gridId, int size)
    {
        // Returns the line index: id 40 with size 9 gives 40 / 9 = 4, so ids 36 to 44 all share
        // index 4.
        return gridId / size;
    }
    public int GetGridId(int rowNum, int columnNum, int size)
    {
        return rowNum + size * columnNum;
    }
    int GetFillGridId(int gridcount)
    {
        // Draws an index in [0, gridcount) and keeps it only if the cell object exists and
        // allNumList at that index is above 100. Each retry is a new recursive call, so at least
        // one index must pass for the call to return.
        int tempId = UnityEngine.Random.Range(0, gridcount);
        if (GridCenter.Instance.gridNumList[tempId] != null && InitNumManager.Instance.allNumList[tempId] > 100)
        {
            return tempId;
        }
        else
        {
            return GetFillGridId(gridcount);
        }

    }
    void PickRandomGridToChosenStatusInGameStart(GlobalValue.GameMode gamemode,int gridcount, Dictionary<int, List<int>> squaredictionary)
    {
        int id = -1;
        // Classic mode restricts the start cell through GetFillGridId, while other modes accept
        // any index. All three click fields then point at the same cell, so code reading any of
        // them has a value from the first frame.
        if (gamemode == GlobalValue.GameMode.classic)
        {
            id = GetFillGridId(gridcount);
        }
        else
        {
            id = UnityEngine.Random.Range(0, gridcount);
        }
        ChosenGridStatus(GridCenter.Instance.gridNumList[id], squaredictionary);
        firstclickedGrid = GridCenter.Instance.gridNumList[id];
        lastclickedGrid = GridCenter.Instance.gridNumList[id];//最开始的情况是最后一次点的格子就是第一次点的格子
        currentClickedGrid = GridCenter.Instance.gridNumList[id];
    }


    /// <summary>
    /// Sprite index 2 marks the cells in the chosen cell's lines and block, and index 1 marks the
    /// chosen cell. The stored lists are replaced here, so ReturnNormalStatus can later clear
    /// exactly these cells.
    /// </summary>
    public void ChosenGridStatus(GameObject chosenGrid, Dictionary<int, List<int>> squaredictionary)
    {
        leftList = GetLeftGrids(chosenGrid);
        rightList = GetRightGrids(chosenGrid);
        upList = GetUpGrids(chosenGrid);
        downList = GetDownGrids(chosenGrid);
        squardList = GetSquaredGrids(chosenGrid, squaredictionary);
        for (int i = 0; i < leftList.Count; i++)
        {
            GridCenter.Instance.gridNumList[leftList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];
        }
        for (int i = 0; i < rightList.Count; i++)
        {
            GridCenter.Instance.gridNumList[rightList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];
        }
        for (int i = 0; i < upList.Count; i++)
        {
            GridCenter.Instance.gridNumList[upList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];
        }
        for (int i = 0; i < downList.Count; i++)
        {
            GridCenter.Instance.gridNumList[downList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];
        }
        for (int i = 0; i < squardList.Count; i++)
        {
            GridCenter.Instance.gridNumList[squardList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];
        }
        // The chosen cell is also in squardList and was just given sprite 2. This line must stay
        // after the block loop so that the chosen cell ends on sprite 1.
        chosenGrid.GetComponent<SpriteRenderer>().sprite = spriteStatus[1];
    }


    //chosenGridlist中排除掉clickGrid
    public List<int> GetLeftGrids(GameObject ClickGrid)
    {
        // Walks from position clickrow - 1 down to 0 on the same line, nearest cell first. With
        // size 9, id 40 gives 39, 38, 37, 36. A cell at position 0 gets an empty list, as does a
        // null cell. The object name must parse as an integer id, or int.Parse throws.
        List<int> leftIdlist = new List<int>();
        if (ClickGrid != null)
        {
            int clickid = int.Parse(ClickGrid.transform.name);
            int clickcolumn = GetColumnNum(clickid, GridCenter.chessSize);
            int clickrow = GetRowNum(clickid, GridCenter.chessSize);
            for (int j = clickrow - 1; j > -1; j--)
            {
                leftIdlist.Add(GetGridId(j, clickcolumn, GridCenter.chessSize));



            }
        }

        return leftIdlist;
    }

    public List<int> GetSquaredGrids(GameObject clickGrid, Dictionary<int, List<int>> squaredictionary)
    {
        // Finds the group whose list contains the cell, keeping the last match, then copies that
        // whole group including the cell itself. Group keys are read as 0..Count-1. If no group
        // holds the cell, squaredid stays -1 and the dictionary lookup throws
        // KeyNotFoundException.
        List<int> ListOfSquaredGrids = new List<int>();
        if (clickGrid != null)
        {
            int clickid = int.Parse(clickGrid.name);
            int squaredid = -1;
            for (int i = 0; i < squaredictionary.Count; i++)
            {
                if (squaredictionary[i].Contains(clickid))
                {
                    squaredid = i;
                }

            }
            for (int j = 0; j < squaredictionary[squaredid].Count; j++)
            {
                ListOfSquaredGrids.Add(squaredictionary[squaredid][j]);
            }

        }
        return ListOfSquaredGrids;
    }
    public int GetGroupId(int id, Dictionary<int, List<int>> squaredictionary)
    {
        // Uses the same search as GetSquaredGrids but stops at the first group holding id. Returns
        // -1 when no group holds it.
        int groupid = -1;
        for (int i = 0; i < squaredictionary.Count; i++)
        {
            if (squaredictionary[i].Contains(id))
            {
                groupid = i;
                break;
            }

        }
        return groupid;
    }

    //chosenGridlist中排除掉clickGrid
    public List<int> GetRightGrids(GameObject ClickGrid)
    {
        // Walks from clickrow + 1 up to chessSize - 1 on the same line, nearest cell first. With
        // size 9, id 40 gives 41, 42, 43, 44. A cell at the last position gets an empty list.
        List<int> rightIdlist = new List<int>();
        if (ClickGrid != null)
        {
            int clickid = int.Parse(ClickGrid.transform.name);
            int clickcolumn = GetColumnNum(clickid, GridCenter.chessSize);
            int clickrow = GetRowNum(clickid, GridCenter.chessSize);
            for (int j = clickrow + 1; j < GridCenter.chessSize; j++)
            {
                rightIdlist.Add(GetGridId(j, clickcolumn, GridCenter.chessSize));



            }
        }
        return rightIdlist;
    }


    //chosenGridlist中排除掉clickGrid
    public List<int> GetUpGrids(GameObject ClickGrid)
    {
        // Steps the line index up by one while keeping the position. With size 9, id 40 gives 49,
        // 58, 67, 76, each id 9 above the previous one.
        List<int> upIdlist = new List<int>();
        if (ClickGrid != null)
        {
            int clickid = int.Parse(ClickGrid.transform.name);
            int clickcolumn = GetColumnNum(clickid, GridCenter.chessSize);
            int clickrow = GetRowNum(clickid, GridCenter.chessSize);
            for (int j = clickcolumn + 1; j < GridCenter.chessSize; j++)
            {
                upIdlist.Add(GetGridId(clickrow, j, GridCenter.chessSize));



            }
        }
        return upIdlist;
    }

    //chosenGridlist中排除掉clickGrid
    public List<int> GetDownGrids(GameObject ClickGrid)
    {
        // Steps the line index down to 0 while keeping the position. With size 9, id 40 gives 31,
        // 22, 13, 4. Together with GetUpGrids, this covers every other id in the cell's column.
        List<int> downIdlist = new List<int>();
        if (ClickGrid != null)
        {
            int clickid = int.Parse(ClickGrid.transform.name);
            int clickcolumn = GetColumnNum(clickid, GridCenter.chessSize);
            int clickrow = GetRowNum(clickid, GridCenter.chessSize);
            for (int j = clickcolumn - 1; j > -1; j--)
            {
                downIdlist.Add(GetGridId(clickrow, j, GridCenter.chessSize));
            }
        }
        return downIdlist;
    }

    public IEnumerator FlashRightGrid(GameObject clickgrid)
    {
        // The list is computed once when the coroutine starts. Before each cell it waits 0.03 s,
        // then starts a 0.01 s DOTween color tween toward (1, 0.49, 0.49) and a 0.5 s tween back
        // to white. Because the list is nearest first, the flash travels outward from the chosen
        // cell; an empty list ends the coroutine at once.
        int count = 0;
        List<int> tempidlist = instance.GetRightGrids(clickgrid);
        while (count != tempidlist.Count)
        {
            yield return new WaitForSeconds(0.03f);

            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.49f, 0.49f, 1f), 0.01f);
            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
            count++;

        }
    }
    public IEnumerator FlashLeftGrid(GameObject clickgrid)
    {
        int count = 0;
        List<int> tempidlist = instance.GetLeftGrids(clickgrid);
        while (count != tempidlist.Count)
        {
            yield return new WaitForSeconds(0.03f);

            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.49f, 0.49f, 1f), 0.01f);
            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
            count++;

        }
    }
    public IEnumerator FlashDownGrid(GameObject clickgrid)
    {
        int count = 0;
        List<int> tempidlist = instance.GetDownGrids(clickgrid);

        while (count != tempidlist.Count)
        {
            yield return new WaitForSeconds(0.03f);

            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.49f, 0.49f, 1f), 0.01f);
            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
            count++;

        }
    }
    public IEnumerator FlashUpGrid(GameObject clickgrid)
    {
        int count = 0;
        List<int> tempidlist = instance.GetUpGrids(clickgrid);

        while (count != tempidlist.Count)
        {
            yield return new WaitForSeconds(0.03f);

            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.49f, 0.49f, 1f), 0.01f);
            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
            count++;

        }
    }
    public IEnumerator FlashSquareGrid(GameObject clickgrid)
    {
        int count = 0;
        // Steps every 0.02 s through the group in dictionary order. That order includes the chosen
        // cell itself, so the block flash is not ordered by distance the way the line flashes are.
        List<int> tempidlist = instance.GetSquaredGrids(clickgrid, InitNumManager.Instance.squareDictionary);

        while (count != tempidlist.Count)
        {
            yield return new WaitForSeconds(0.02f);

            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 0.49f, 0.49f, 1f), 0.01f);
            GridCenter.Instance.gridNumList[tempidlist[count]].GetComponent<SpriteRenderer>().DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
            count++;

        }
    }
    public void FlashColumnGrid(GameObject clickgrid)
    {
        // Both coroutines run together, so the column flashes up and down from the cell at the
        // same time. FlashRowGrid does the same for the line.
        StartCoroutine(FlashDownGrid(clickgrid));
        StartCoroutine(FlashUpGrid(clickgrid));
    }
    public void FlashRowGrid(GameObject clickgrid)
    {
        StartCoroutine(FlashLeftGrid(clickgrid));
        StartCoroutine(FlashRightGrid(clickgrid));
    }
    public void ReturnNormalStatus(GameObject currentclickgrid)
    {
        // The argument is only checked for null; the cells reset come from the stored lists, so
        // this must run before those lists are replaced. The chosen cell is reset too, because it
        // is in squardList.
        if (currentclickgrid != null)
        {
            for (int i = 0; i < leftList.Count; i++)
            {
                GridCenter.Instance.gridNumList[leftList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
            }
            for (int i = 0; i < rightList.Count; i++)
            {
                GridCenter.Instance.gridNumList[rightList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
            }
            for (int i = 0; i < upList.Count; i++)
            {
                GridCenter.Instance.gridNumList[upList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
            }
            for (int i = 0; i < downList.Count; i++)
            {
                GridCenter.Instance.gridNumList[downList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
            }
            for (int i = 0; i < squardList.Count; i++)
            {
                GridCenter.Instance.gridNumList[squardList[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
            }
            if (thesameNumList.Count > 0)
            {
                for (int j = 0; j < thesameNumList.Count; j++)
                {
                    GridCenter.Instance.gridNumList[thesameNumList[j]].GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
                }
            }

        }


    }
    public void ChangeGridStatus(List<int> _left, List<int> _right, List<int> _up, List<int> _down, List<int> _squared, GameObject currentclickgrid)
    {
        // Paints the lists passed in without storing them. BgChange passes the fields it has just
        // refreshed, so ReturnNormalStatus can later undo exactly this painting.
        for (int i = 0; i < _left.Count; i++)
        {

            GridCenter.Instance.gridNumList[_left[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];

        }
        for (int i = 0; i < _right.Count; i++)
        {
            GridCenter.Instance.gridNumList[_right[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];


        }
        for (int i = 0; i < _up.Count; i++)
        {
            GridCenter.Instance.gridNumList[_up[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];

        }
        for (int i = 0; i < _down.Count; i++)
        {
            GridCenter.Instance.gridNumList[_down[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];

        }
        for (int i = 0; i < _squared.Count; i++)
        {
            GridCenter.Instance.gridNumList[_squared[i]].GetComponent<SpriteRenderer>().sprite = spriteStatus[2];


        }

        // Sprite 3 replaces sprite 1 only when the try button flag is on and the cell is not
        // tagged showNum. A tagged cell always gets sprite 1.
        if (ButtonManager.instance.isClickTryButton && currentclickgrid.transform.tag != "showNum")
        {
            currentclickgrid.GetComponent<SpriteRenderer>().sprite = spriteStatus[3];
        }
        else
        {
            currentclickgrid.GetComponent<SpriteRenderer>().sprite = spriteStatus[1];
        }



    }
    public bool isTheSameshowGridNumDic(Dictionary<int, int> _showgridnumDic, Dictionary<int, int> templistforshowgridnumDic)
    {
        // Returns true when every key 0..Count-1 of the first dictionary has the same value in the
        // second. The second dictionary must hold all of those keys; any extra keys in it are
        // ignored.
        for (int i = 0; i < _showgridnumDic.Count; i++)
        {
            if (templistforshowgridnumDic[i] != _showgridnumDic[i])
            {
                return false;
            }
        }
        return true;
    }
    public Dictionary<int, int> InitGridNumDic(Dictionary<int, int> dic)
    {
        // Writes initedShowNumList into dic for ids 0..gridCount-1 and returns that same
        // dictionary, so the caller's object is changed in place.
        for (int i = 0; i < GridCenter.Instance.gridCount; i++)
        {
            dic[i] = InitNumManager.Instance.initedShowNumList[i];
        }
        return dic;
    }
    public Dictionary<int, int> ClearChosenGridNumDic(GameObject currentclickgrid, Dictionary<int, int> dic)
    {
        // Marks the cell named by the object as empty (-1) in dic and returns dic. The object name
        // must parse as an id.
        int index = int.Parse(currentclickgrid.name);
        dic[index] = -1;
        return dic;
    }
    public void UpdateGridNumDic(Dictionary<int, int> _showgridnumDic)
    {
        // Writes into the TextMesh on child 0 of each cell: the number as text, or a single space
        // for -1.
        for (int i = 0; i < _showgridnumDic.Count; i++)
        {
            if (_showgridnumDic[i] != -1)
            {
                GridCenter.Instance.gridNumList[i].transform.GetChild(0).GetComponent<TextMesh>().text = _showgridnumDic[i].ToString();
            }
            else if (_showgridnumDic[i] == -1)
            {
                GridCenter.Instance.gridNumList[i].transform.GetChild(0).GetComponent<TextMesh>().text = " ";

            }
        }
    }
    public void BgChange(GameObject _currentclickedgrid, Dictionary<int, List<int>> squaredictionary, GlobalValue.GameMode gamemode)
    {
        if (_currentclickedgrid != null)
        {
            // The old highlight is removed using the stored lists before they are recomputed for
            // the new cell. Lines and block are painted next, and same-number sprites go last so
            // they overwrite sprite 2 where they apply. A null cell leaves everything unchanged.
            ReturnNormalStatus(_currentclickedgrid);
            leftList.Clear();
            rightList.Clear();
            upList.Clear();
            downList.Clear();
            squardList.Clear();
            thesameNumList.Clear();
            leftList = GetLeftGrids(_currentclickedgrid);
            rightList = GetRightGrids(_currentclickedgrid);
            upList = GetUpGrids(_currentclickedgrid);
            downList = GetDownGrids(_currentclickedgrid);
            squardList = GetSquaredGrids(_currentclickedgrid, squaredictionary);
            ChangeGridStatus(leftList, rightList, upList, downList, squardList, _currentclickedgrid);
            SetDifferentGridSprites(squaredictionary, gamemode);

        }
    }
    public void BgChangeForNumChange(GameObject _currentclickedgrid, Dictionary<int, List<int>> squaredictionary, GlobalValue.GameMode gamemode)
    {
        // Used when numbers changed but the chosen cell did not, so the stored lists are reused
        // and must already belong to currentClickedGrid. thesameNumList is not cleared here: its
        // cells are reset to sprite 0 and then repainted by SetDifferentGridSprites.
        ReturnNormalStatus(_currentclickedgrid);
        ChangeGridStatus(leftList, rightList, upList, downList, squardList, _currentclickedgrid);
        SetDifferentGridSprites(squaredictionary, gamemode);

    }
    public void SetDifferentGridSprites(Dictionary<int, List<int>> squaredictionary, GlobalValue.GameMode gamemode)
    {

        // Reads currentClickedGrid directly, so it must be set before any call. Every other cell
        // is compared with that cell's number. An empty chosen cell matches nothing, because a
        // matching cell must not hold -1.
        int clickid = int.Parse(currentClickedGrid.transform.name);
        List<int> tempwrongnumlist = GetWrongNumGridInNormalSprite(squaredictionary, gamemode);
        for (int i = 0; i < GridCenter.Instance.gridCount; i++)
        {
            if (_showGridNumDic[i] != -1 && i != clickid && _showGridNumDic[i] == _showGridNumDic[clickid])
            {
                if (gamemode == GlobalValue.GameMode.classic)
                {
                    // In classic mode, a match in the chosen cell's lines or block gets sprite 4.
                    // A match elsewhere gets sprite 5, unless it is in the wrong-number list, in
                    // which case it is put back to sprite 0. Only cells given sprite 4 or 5 enter
                    // thesameNumList.
                    if (leftList.Contains(i) || rightList.Contains(i) || upList.Contains(i) || downList.Contains(i) || squardList.Contains(i))
                    {
                        GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[4];
                        if (!thesameNumList.Contains(i))
                        {
                            thesameNumList.Add(i);
                        }

                    }
                    else
                    {
                        if (tempwrongnumlist.Contains(i) && !leftList.Contains(i) && !rightList.Contains(i) && !upList.Contains(i) && !downList.Contains(i) && !squardList.Contains(i))
                        {
                            GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
                        }
                        else
                        {
                            GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[5];
                            if (!thesameNumList.Contains(i))
                            {
                                thesameNumList.Add(i);
                            }
                        }
                    }
                }
                else
                {


                    // Advance mode counts only the lines for sprite 4, so a match that lies only
                    // in the block is treated like one outside.
                    if (leftList.Contains(i) || rightList.Contains(i) || upList.Contains(i) || downList.Contains(i))
                    {
                        GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[4];
                        if (!thesameNumList.Contains(i))
                        {
                            thesameNumList.Add(i);
                        }

                    }
                    else
                    {
                        if (tempwrongnumlist.Contains(i) && !leftList.Contains(i) && !rightList.Contains(i) && !upList.Contains(i) && !downList.Contains(i))
                        {
                            GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[0];
                        }
                        else
                        {
                            GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[5];
                            if (!thesameNumList.Contains(i))
                            {
                                thesameNumList.Add(i);
                            }
                        }
                    }

                    // A block match that is also in the wrong-number list was just set to sprite
                    // 0, which drops its block highlight; this restores it to sprite 2.
                    if (tempwrongnumlist.Contains(i) && squardList.Contains(i) && !leftList.Contains(i) && !rightList.Contains(i) && !upList.Contains(i) && !downList.Contains(i))
                    {
                        GridCenter.Instance.gridNumList[i].transform.GetComponent<SpriteRenderer>().sprite = spriteStatus[2];
                    }


                }
            }
        }
    }
    //取得红色list中的数字有关联的格子，变成wrongnumsprite，只是normal sprite的格子变成wrrongnum
    public List<int> GetWrongNumGridInNormalSprite(Dictionary<int, List<int>> squaredictionary, GlobalValue.GameMode gamemode)
    {
        // For each red cell other than currentClickedGrid, adds every cell in that red cell's
        // lines and block that shows the same number, plus the red cell itself. For example, if
        // red cell 3 and cell 7 on its line both show 5, both 3 and 7 are added. Duplicates are
        // skipped.
        List<int> tempcorrectlist = new List<int>();

        List<int> tempredlist = GetTheSameNumInRedColorList(squaredictionary, gamemode);
        if (tempredlist.Count != 0)
        {
            for (int t = 0; t < tempredlist.Count; t++)
            {
                int clickid = int.Parse(currentClickedGrid.transform.name);
                List<int> templeftlist = GetLeftGrids(GridCenter.Instance.gridNumList[tempredlist[t]]);
                List<int> tempRightlist = GetRightGrids(GridCenter.Instance.gridNumList[tempredlist[t]]);
                List<int> tempUpList = GetUpGrids(GridCenter.Instance.gridNumList[tempredlist[t]]);
                List<int> tempDownList = GetDownGrids(GridCenter.Instance.gridNumList[tempredlist[t]]);
                List<int> tempSquaredList = GetSquaredGrids(GridCenter.Instance.gridNumList[tempredlist[t]], squaredictionary);
                if (tempredlist[t] != clickid)
                {
                    for (int j = 0; j < templeftlist.Count; j++)
                    {
                        if (_showGridNumDic[templeftlist[j]] == _showGridNumDic[tempredlist[t]])
                        {
                            if (!tempcorrectlist.Contains(templeftlist[j]))
                            {
                                tempcorrectlist.Add(templeftlist[j]);
                            }
                        }
                    }
                    for (int j = 0; j < tempRightlist.Count; j++)
                    {
                        if (_showGridNumDic[tempRightlist[j]] == _showGridNumDic[tempredlist[t]])
                        {
                            if (!tempcorrectlist.Contains(tempRightlist[j]))
                            {
                                tempcorrectlist.Add(tempRightlist[j]);
                            }
                        }
                    }
                    for (int j = 0; j < tempUpList.Count; j++)
                    {
                        if (_showGridNumDic[tempUpList[j]] == _showGridNumDic[tempredlist[t]])
                        {
                            if (!tempcorrectlist.Contains(tempUpList[j]))
                            {
                                tempcorrectlist.Add(tempUpList[j]);
                            }
                        }
                    }
                    for (int j = 0; j < tempDownList.Count; j++)
                    {
                        if (_showGridNumDic[tempDownList[j]] == _showGridNumDic[tempredlist[t]])
                        {
                            if (!tempcorrectlist.Contains(tempDownList[j]))
                            {
                                tempcorrectlist.Add(tempDownList[j]);
                            }
                        }
                    }
                    if (tempSquaredList.Count > 0)
                    {
                        for (int m = 0; m < tempSquaredList.Count; m++)
                        {
                            if (tempSquaredList[m] != tempredlist[t] && _showGridNumDic[tempSquaredList[m]] == _showGridNumDic[tempredlist[t]])
                            {
                                if (!tempcorrectlist.Contains(tempSquaredList[m]))
                                {
                                    tempcorrectlist.Add(tempSquaredList[m]);
                                }
                            }
                        }
                    }
                    if (!tempcorrectlist.Contains(tempredlist[t]))
                    {
                        tempcorrectlist.Add(tempredlist[t]);
                    }

                }
            }
        }

        return tempcorrectlist;

    }
    //将格子的数字颜色恢复黑色
    public void ReturnNormalColor()
    {
        // Cells tagged showNum get black text, and every other cell gets the RGB color (0.57,
        // 0.34, 0). The text sits on child 0 of each cell.
        for (int i = 0; i < GridCenter.Instance.gridCount; i++)
        {
            if (GridCenter.Instance.gridNumList[i].tag != "showNum")
            {
                GridCenter.Instance.gridNumList[i].transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);
            }
            else
            {
                GridCenter.Instance.gridNumList[i].transform.GetChild(0).GetComponent<TextMesh>().color = Color.black;
            }
        }
    }
    public void UpdateRedNumList(Dictionary<int, List<int>> squaredictionary, GlobalValue.GameMode gamemode)
    {
        // All text colors are reset first, so a cell whose conflict was removed loses its red.
        // Only the cells in the fresh conflict list are then turned red.
        ReturnNormalColor();
        tempReturnNormalColorList.Clear();
        tempReturnNormalColorList = GetTheSameNumInRedColorList(squaredictionary, gamemode);
        if (tempReturnNormalColorList.Count != 0)
        {
            for (int i = 0; i < tempReturnNormalColorList.Count; i++)
            {
                GridCenter.Instance.gridNumList[tempReturnNormalColorList[i]].transform.GetChild(0).GetComponent<TextMesh>().color = Color.red;

            }
        }
    }
    public List<int> GetTheSameNumInRedColorList(Dictionary<int, List<int>> squaredictionary, GlobalValue.GameMode gamemode)
    {
        // Only cells that are not tagged showNum and not empty are tested. A given number is
        // therefore never itself red, though it can make a player's number red. Each cell is added
        // at most once.
        List<int> tempredNumList = new List<int>();
        for (int i = 0; i < GridCenter.Instance.gridCount; i++)
        {
            if (GridCenter.Instance.gridNumList[i].transform.tag != "showNum" && _showGridNumDic[i] != -1)
            {
                int groupid = GetGroupId(i, squaredictionary);
                List<int> templeftList = GetLeftGrids(GridCenter.Instance.gridNumList[i]);
                List<int> tempRightList = GetRightGrids(GridCenter.Instance.gridNumList[i]);
                List<int> tempUpList = GetUpGrids(GridCenter.Instance.gridNumList[i]);
                List<int> tempDownList = GetDownGrids(GridCenter.Instance.gridNumList[i]);
                List<int> tempSquaredList = GetSquaredGrids(GridCenter.Instance.gridNumList[i], squaredictionary);
                if (gamemode == GlobalValue.GameMode.classic)
                {
                    for (int p = 0; p < tempSquaredList.Count; p++)
                    {
                        // In classic mode, a cell is red when another cell in its block shows the
                        // same number.
                        if (_showGridNumDic[tempSquaredList[p]] == _showGridNumDic[i] && _showGridNumDic[tempSquaredList[p]] != -1 && tempSquaredList[p] != i && !tempredNumList.Contains(i) && GridCenter.Instance.gridNumList[i].tag != "showNum")
                        {
                            tempredNumList.Add(i);
                        }
                    }
                }
                // In every mode, the same number anywhere on the cell's line or column makes it
                // red. Empty cells never match, because -1 is excluded.
                for (int j = 0; j < templeftList.Count; j++)
                {
                    if (_showGridNumDic[templeftList[j]] == _showGridNumDic[i] && _showGridNumDic[templeftList[j]] != -1 && !tempredNumList.Contains(i))//左
                    {
                        tempredNumList.Add(i);
                    }
                }
                for (int j = 0; j < tempRightList.Count; j++)
                {
                    if (_showGridNumDic[tempRightList[j]] == _showGridNumDic[i] && _showGridNumDic[tempRightList[j]] != -1 && !tempredNumList.Contains(i))//右
                    {
                        tempredNumList.Add(i);
                    }
                }
                for (int j = 0; j < tempUpList.Count; j++)
                {
                    if (_showGridNumDic[tempUpList[j]] == _showGridNumDic[i] && _showGridNumDic[tempUpList[j]] != -1 && !tempredNumList.Contains(i))//上
                    {
                        tempredNumList.Add(i);
                    }
                }
                for (int j = 0; j < tempDownList.Count; j++)
                {
                    if (_showGridNumDic[tempDownList[j]] == _showGridNumDic[i] && _showGridNumDic[tempDownList[j]] != -1 && !tempredNumList.Contains(i))//下
                    {
                        tempredNumList.Add(i);
                    }
                }
                // Advance mode checks the cell's group against resultGroupDictionary, using the
                // symbol in opeSymbolGroupDictionary. The whole group is re-evaluated for each of
                // its cells, with Contains keeping duplicates out. tempZeroNum counts the group's
                // filled cells, and the full-group checks wait until it equals the group size.
                if (gamemode == GlobalValue.GameMode.advance)
                {
                    int tempResultNum = 0;
                    int tempZeroNum = 0;
                    if (InitNumManager.Instance.opeSymbolGroupDictionary[groupid] == "+")
                    {
                        for (int j = 0; j < tempSquaredList.Count; j++)
                        {
                            //格子里面有数
                            if (_showGridNumDic[tempSquaredList[j]] != -1)
                            {
                                tempZeroNum++;
                                // Sum rule: a single value at or above the target marks just that
                                // cell and stops the loop. The loop stops only if the cell was
                                // actually added; a showNum cell or one already listed lets it
                                // continue.
                                if (_showGridNumDic[tempSquaredList[j]] >= InitNumManager.Instance.resultGroupDictionary[groupid])
                                {
                                    if (!tempredNumList.Contains(tempSquaredList[j]) && GridCenter.Instance.gridNumList[tempSquaredList[j]].tag != "showNum")
                                    {
                                        tempredNumList.Add(tempSquaredList[j]);
                                        break;
                                    }
                                }
                                else
                                {
                                    tempResultNum += _showGridNumDic[tempSquaredList[j]];

                                    // A running sum above the target marks the whole group.
                                    // Example: target 10 with 3, 4, 5 gives a sum of 12 at the
                                    // third cell, so all three non-showNum cells turn red.
                                    if (tempResultNum > InitNumManager.Instance.resultGroupDictionary[groupid])
                                    {
                                        //在add中的sum大于resultnum中的数
                                        for (int k = 0; k < tempSquaredList.Count; k++)
                                        {
                                            if (!tempredNumList.Contains(tempSquaredList[k]) && GridCenter.Instance.gridNumList[tempSquaredList[k]].tag != "showNum")
                                            {
                                                tempredNumList.Add(tempSquaredList[k]);
                                            }

                                        }
                                        break;
                                    }

                                }

                            }


                        }
                        // Once every cell is filled, the sum must equal the target exactly. Target
                        // 10 with 3, 4, 2 gives 9, so the group is marked even though no partial
                        // sum went over.
                        if ((tempZeroNum == tempSquaredList.Count) && tempResultNum != InitNumManager.Instance.resultGroupDictionary[groupid])
                        {
                            //在add中的sum不等于resultnum中的数
                            for (int k = 0; k < tempSquaredList.Count; k++)
                            {
                                if (!tempredNumList.Contains(tempSquaredList[k]) && GridCenter.Instance.gridNumList[tempSquaredList[k]].tag != "showNum")
                                {
                                    tempredNumList.Add(tempSquaredList[k]);
                                }
                            }
                        }

                    }
                    else if (InitNumManager.Instance.opeSymbolGroupDictionary[groupid] == "-")
                    {

                        int onenum = 0, anothernum = 0;
                        for (int j = 0; j < tempSquaredList.Count; j++)
                        {
                            if (_showGridNumDic[tempSquaredList[j]] != -1)
                            {
                                tempZeroNum++;
                            }

                        }
                        if (tempZeroNum == tempSquaredList.Count)
                        {
                            // For two positive values, this leaves the larger in onenum and the
                            // smaller in anothernum. Values 3 then 7 give onenum 7 and anothernum
                            // 3, so the result is 4; equal values give 0. Nothing is checked until
                            // every cell is filled.
                            for (int j = 0; j < tempSquaredList.Count; j++)
                            {
                                if (_showGridNumDic[tempSquaredList[j]] > onenum)
                                {
                                    anothernum = onenum;
                                    onenum = _showGridNumDic[tempSquaredList[j]];
                                }
                                else
                                {
                                    anothernum = _showGridNumDic[tempSquaredList[j]];

                                }
                            }
                            tempResultNum = onenum - anothernum;
                            if (tempResultNum != InitNumManager.Instance.resultGroupDictionary[groupid])
                            {
                                for (int j = 0; j < tempSquaredList.Count; j++)
                                {
                                    if (!tempredNumList.Contains(tempSquaredList[j]) && GridCenter.Instance.gridNumList[tempSquaredList[j]].tag != "showNum")
                                    {
                                        tempredNumList.Add(tempSquaredList[j]);
                                    }
                                }
                            }
                        }
                    }
                    else if (InitNumManager.Instance.opeSymbolGroupDictionary[groupid] == "÷")
                    {
                        int onenum = 0, anothernum = 0;
                        for (int j = 0; j < tempSquaredList.Count; j++)
                        {
                            if (_showGridNumDic[tempSquaredList[j]] != -1)
                            {
                                tempZeroNum++;
                            }

                        }

                        if (tempZeroNum == tempSquaredList.Count)
                        {
                            // Uses the same ordering as subtraction, so the larger value is
                            // divided by the smaller: 8 and 2 give 4, which is then compared with
                            // the target.
                            for (int j = 0; j < tempSquaredList.Count; j++)
                            {
                                if (_showGridNumDic[tempSquaredList[j]] > onenum)
                                {
                                    anothernum = onenum;
                                    onenum = _showGridNumDic[tempSquaredList[j]];
                                }
                                else
                                {
                                    anothernum = _showGridNumDic[tempSquaredList[j]];

                                }
                            }
                            // A quotient that is not whole counts as 0, which no target equals:
                            // 7 and 2 do not make 3. anothernum comes from filled cells, and
                            // filled cells are never -1.
                            tempResultNum = onenum % anothernum == 0 ? onenum / anothernum : 0;

                            if (tempResultNum != InitNumManager.Instance.resultGroupDictionary[groupid])
                            {
                                for (int j = 0; j < tempSquaredList.Count; j++)
                                {
                                    if (!tempredNumList.Contains(tempSquaredList[j]) && GridCenter.Instance.gridNumList[tempSquaredList[j]].tag != "showNum")
                                    {
                                        tempredNumList.Add(tempSquaredList[j]);
                                    }
                                }
                            }
                        }

                    }
                    else if (InitNumManager.Instance.opeSymbolGroupDictionary[groupid] == "ｘ")
                    {

                        // Product rule: starts at 1 and multiplies in the filled values. A single
                        // value above the target marks that cell, a running product above the
                        // target marks the whole group, and a full group must equal the target.
                        // With target 12, 3 and 4 pass, while 2 and 5 give 10 and are marked.
                        tempResultNum = 1;
                        for (int j = 0; j < tempSquaredList.Count; j++)
                        {
                            //用户格子里有数
                            if (_showGridNumDic[tempSquaredList[j]] != -1)
                            {
                                tempZeroNum++;
                                //如果某个格子中的数字大于总的数字
                                if (_showGridNumDic[tempSquaredList[j]] > InitNumManager.Instance.resultGroupDictionary[groupid])
                                {
                                    if (!tempredNumList.Contains(tempSquaredList[j]) && GridCenter.Instance.gridNumList[tempSquaredList[j]].tag != "showNum")
                                    {
                                        tempredNumList.Add(tempSquaredList[j]);
                                        break;
                                    }
                                }
                                else
                                {
                                    tempResultNum *= _showGridNumDic[tempSquaredList[j]];

                                    if (tempResultNum > InitNumManager.Instance.resultGroupDictionary[groupid])
                                    {
                                        for (int k = 0; k < tempSquaredList.Count; k++)
                                        {
                                            if (!tempredNumList.Contains(tempSquaredList[k]) && GridCenter.Instance.gridNumList[tempSquaredList[k]].tag != "showNum")
                                            {
                                                tempredNumList.Add(tempSquaredList[k]);

                                            }

                                        }
                                        break;
                                    }


                                }
                            }

                        }
                        if (tempZeroNum == tempSquaredList.Count && tempResultNum != InitNumManager.Instance.resultGroupDictionary[groupid])
                        {

                            for (int k = 0; k < tempSquaredList.Count; k++)
                            {
                                if (!tempredNumList.Contains(tempSquaredList[k]) && GridCenter.Instance.gridNumList[tempSquaredList[k]].tag != "showNum")
                                {
                                    tempredNumList.Add(tempSquaredList[k]);
                                }
                            }
                        }
                    }

                }

            }
        }
        return tempredNumList;


    }
    //初始化tryNumdic
    public Dictionary<int, List<int>> InitGridTryNumDic(Dictionary<int, List<int>> tempdic)
    {

        // Ignores the argument and returns the initedShowGridTryNumDic object itself, not a copy,
        // so any edit through the result changes that dictionary.
        tempdic = InitNumManager.Instance.initedShowGridTryNumDic;
        return tempdic;
    }
    //clear the chosen grid's dic
    public Dictionary<int, List<int>> ClearChosenGridTryNumDic(GameObject currentclickgrid, Dictionary<int, List<int>> tempdic)
    {
        int index = int.Parse(currentclickgrid.name);
        List<int> t = new List<int>();
        // Gives the cell nine -1 slots; the count is fixed here rather than taken from chessSize.
        for (int i = 0; i < 9; i++)
        {
            t.Add(-1);
        }
        tempdic[index] = t;

        return tempdic;
    }
    public Dictionary<int, List<int>> GetShowGridTryNumDic()
    {
        Dictionary<int, List<int>> tempdic = new Dictionary<int, List<int>>();
        for (int i = 0; i < GridCenter.Instance.gridCount; i++)
        {
            List<int> templist = new List<int>();
            // Note digits are read from the TextMesh of each child under child 3 of the cell, and
            // digit v fills slot v - 1 with v. With size 9 and children "2" and "7", the list is
            // [-1, 2, -1, -1, -1, -1, 7, -1, -1]. A text that is not an integer throws, and a
            // digit above chessSize is out of range.
            if (GridCenter.Instance.gridNumList[i].transform.GetChild(3).childCount == 0)
            {
                for (int j = 0; j < GridCenter.chessSize; j++)
                {
                    templist.Add(-1);
                }

            }
            else
            {
                for (int j = 0; j < GridCenter.chessSize; j++)
                {
                    templist.Add(-1);
                }
                for (int k = 0; k < GridCenter.Instance.gridNumList[i].transform.GetChild(3).childCount; k++)
                {
                    int templistindex = int.Parse(GridCenter.Instance.gridNumList[i].transform.GetChild(3).transform.GetChild(k).GetComponent<TextMesh>().text);
                    if (templistindex != -1)
                    {
                        templist[templistindex - 1] = templistindex;
                    }

                }
            }
            tempdic.Add(i, templist);

        }
        return tempdic;
    }
    public void UpdateGridTryNumDic(Dictionary<int, List<int>> _showgridtrynumDic)
    {
        for (int i = 0; i < _showgridtrynumDic.Count; i++)
        {
            // Destroy takes effect at the end of the frame, so until then child 3 still reports
            // the old children as well as the new ones.
            if (GridCenter.Instance.gridNumList[i].transform.GetChild(3).childCount != 0)
            {
                for (int k = 0; k < GridCenter.Instance.gridNumList[i].transform.GetChild(3).childCount; k++)
                {
                    Destroy(GridCenter.Instance.gridNumList[i].transform.GetChild(3).GetChild(k).gameObject);
                }

            }


            for (int j = 0; j < _showgridtrynumDic[i].Count; j++)
            {
                if (_showgridtrynumDic[i][j] != -1)
                {

                    int currenttrynum = _showgridtrynumDic[i][j];
                    // Each new note object is stored in _tryNumObjs at [cell, digit - 1], parented
                    // under child 3, given the digit as text and placed according to its digit.
                    ButtonManager.instance._tryNumObjs[i, currenttrynum - 1] = Instantiate(ButtonManager.instance.tryNumObj);

                    ButtonManager.instance._tryNumObjs[i, currenttrynum - 1].transform.SetParent(GridCenter.Instance.gridNumList[i].transform.GetChild(3));
                    ButtonManager.instance._tryNumObjs[i, currenttrynum - 1].GetComponent<TextMesh>().text = currenttrynum.ToString();
                    ButtonManager.instance._tryNumObjs[i, currenttrynum - 1].name = "TryNum";
                    if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
                    {
                        // Classic layout is three notes per row, starting at (-0.4, 0.4) and
                        // moving down in steps of 0.4. Digit 5 gives x 1 and y 1, so it sits at
                        // (0, 0).
                        int x = (currenttrynum - 1) % 3;
                        int y = (currenttrynum - 1) / 3;
                        ButtonManager.instance._tryNumObjs[i, currenttrynum - 1].transform.localPosition = new Vector2(-0.4f + x * 0.4f, 0.4f - y * 0.4f);
                    }
                    //"hard"格子尺寸更小
                    else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
                    {
                        // Hard layout is five notes per row, starting at (-0.45, -0.4) and moving
                        // up, 0.225 apart across. Digit 7 gives x 1 and y 1, so it sits at
                        // (-0.225, 0).
                        int x = (currenttrynum - 1) % 5;
                        int y = (currenttrynum - 1) / 5;
                        ButtonManager.instance._tryNumObjs[i, currenttrynum - 1].transform.localPosition = new Vector2(-0.45f + x * 0.225f, -0.4f + y * 0.4f);
                    }
                    else
                    {
                        // The remaining layout is four notes per row, 0.3 apart across, moving up
                        // from -0.4. Digit 6 gives x 1 and y 1, so it sits at (-0.15, 0).
                        int x = (currenttrynum - 1) % 4;
                        int y = (currenttrynum - 1) / 4;
                        ButtonManager.instance._tryNumObjs[i, currenttrynum - 1].transform.localPosition = new Vector2(-0.45f + x * 0.3f, -0.4f + y * 0.4f);
                    }


                }


            }
        }
    }


    public bool isTheSameshowGridTryNumDic(Dictionary<int, List<int>> _showGridTryNumDic)
    {

        // Rebuilds the note slots from the displayed objects and compares them slot by slot with
        // the given dictionary, showing whether the visible notes still match it. The given
        // dictionary must have every key and slot that the rebuilt one has.
        Dictionary<int, List<int>> tempdic = GetShowGridTryNumDic();
        for (int i = 0; i < tempdic.Count; i++)
        {
            for (int j = 0; j < tempdic[i].Count; j++)
            {
                if (tempdic[i][j] != _showGridTryNumDic[i][j])
                {
                    return false;
                }
            }
        }


        return true;
    }


    public void SaveChessData(string name, string gametype, ClassicNumData classicnumdata)
    {

        // Writes one character per cell: '0' for an empty cell, otherwise the number's single
        // digit. char.Parse needs a one-character string, so only numbers 0 to 9 fit and a
        // two-digit number throws. Example: [5, -1, 3] becomes "503".
        char[] chars = new char[GameController.instance._showGridNumDic.Count];
        for (int i = 0; i < GameController.instance._showGridNumDic.Count; i++)
        {
            if (GameController.instance._showGridNumDic[i] == -1)
            {
                chars[i] = '0';
            }
            else
            {
                chars[i] = char.Parse(GameController.instance._showGridNumDic[i].ToString());
            }

        }
        classicnumdata.allNum = new string(chars);

        // Setting the PlayerPrefs key named by gametype to 1 happens before the file is written.
        PlayerPrefs.SetInt(gametype, 1);
        SaveManager.SaveChessData(name, classicnumdata);
    }

    public void SaveTipsNumChessData(string name, string gametype, ClassicNumData classictipsnumdata)
    {
        // Uses the same encoding, but only cells tagged showNum keep their digit. Numbers the
        // player entered are written as '0', just like empty cells.
        char[] chars = new char[GameController.instance._showGridNumDic.Count];
        for (int i = 0; i < GameController.instance._showGridNumDic.Count; i++)
        {
            if (GameController.instance._showGridNumDic[i] == -1)
            {
                chars[i] = '0';
            }
            else if (GridCenter.Instance.gridNumList[i].tag == "showNum")
            {
                chars[i] = char.Parse(GameController.instance._showGridNumDic[i].ToString());
            }
            else
            {
                chars[i] = '0';
            }

        }
        classictipsnumdata.allNum = new string(chars);


        SaveManager.SaveChessData(name, classictipsnumdata);
    }

    public void SaveTryNumChessData(string name, string gametype, ClassicTryNumData[] classictrynumdata)
    {
        // Each cell becomes a string of chessSize characters, holding the digit in its slot or
        // '0'. With size 9 and notes 2 and 7, the string is "020000700". templistcount only
        // signals whether any note exists, and a cell with none gets all '0'. classictrynumdata
        // needs an entry per cell, and each slot list must fit within chessSize.
        for (int i = 0; i < showGridTryNumDic.Count; i++)
        {

            int templistcount = -1;
            for (int j = 0; j < showGridTryNumDic[i].Count; j++)
            {

                if (showGridTryNumDic[i][j] != -1)
                {
                    templistcount = i;
                    break;
                }
            }
            if (templistcount != -1)
            {
                char[] chars = new char[GridCenter.chessSize];
                for (int j = 0; j < showGridTryNumDic[i].Count; j++)
                {
                    if (showGridTryNumDic[i][j] != -1)
                    {
                        chars[j] = char.Parse(showGridTryNumDic[i][j].ToString());
                    }
                    else
                    {
                        chars[j] = '0';
                    }
                }
                classictrynumdata[i].tryNum = new string(chars);
            }
            else
            {
                char[] chars = new char[GridCenter.chessSize];
                for (int j = 0; j < chars.Length; j++)
                {
                    chars[j] = '0';
                }
                classictrynumdata[i].tryNum = new string(chars);
            }
        }
        SaveManager.SaveChessTryNumData(name, classictrynumdata);
    }
    public void SaveTimeForNumChanged(string gametype)
    {


        // Stores the elapsed time from TimeController under "GameTime" followed by gametype.
        PlayerPrefs.SetFloat("GameTime" + gametype, TimeController.instance._second);
    }

    public IEnumerator SaveDataForEveryTenSecond(string gametype)
    {
        // Runs until the coroutine is stopped or its object is disabled or destroyed. Every 10 s
        // it writes the time and the number, tips and notes files, the same set Update writes
        // after each change.
        while (true)
        {
            yield return new WaitForSeconds(10f);
            PlayerPrefs.SetFloat("GameTime" + gametype, TimeController.instance._second);
            SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
            SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
            SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);


        }

    }
    public void SaveTipsData(GlobalValue.GameMode gamemode, GlobalValue.GameDiffculty diffculty, string middlename, ClassicNumData data)
    {
        // The file name is GetSavePathName for this mode, difficulty and middle name, with ".json"
        // appended. SaveTryNumData builds its name the same way.
        print("InitNumManager.GetSavePathName :   " + InitNumManager.GetSavePathName(gamemode, diffculty, middlename));

        SaveTipsNumChessData(InitNumManager.GetSavePathName(gamemode, diffculty, middlename) + ".json", InitNumManager.Instance.currentGameType, data);
        print("---save data for every ten second");
    }
    public void SaveTryNumData(GlobalValue.GameMode gamemode, GlobalValue.GameDiffculty diffculty, string middlename, ClassicTryNumData[] trynumdatas)
    {
        SaveTryNumChessData(InitNumManager.GetSavePathName(gamemode, diffculty, middlename) + ".json", InitNumManager.Instance.currentGameType, trynumdatas);
        print("InitNumManager.GetSavePathName :   " + InitNumManager.GetSavePathName(gamemode, diffculty, middlename));
        print("---save data for every ten second");
    }
    //只有当最后一次格子的（左右）点击出现一样格子时候才闪烁
    public bool needToFlashRowGrid(GameObject clickgrid, Dictionary<int, List<int>> dic, GlobalValue.GameMode gamemode, List<int> tempredlist)
    {
        // The cell's whole line is made up of left, right and the cell itself, which is taken from
        // currentClickedGrid, so callers pass that same object. The line flashes only if none of
        // its cells is empty and none is in tempredlist, meaning the line is complete and free of
        // conflicts.
        List<int> tempLeftList = GetLeftGrids(clickgrid);
        List<int> tempRightList = GetRightGrids(clickgrid);
        List<int> tempLeftRightList = new List<int>();
        //闪烁中只要左右边没有红色也没有空格子就闪烁
        for (int i = 0; i < tempLeftList.Count; i++)
        {
            tempLeftRightList.Add(tempLeftList[i]);
        }
        for (int i = 0; i < tempRightList.Count; i++)
        {
            tempLeftRightList.Add(tempRightList[i]);
        }
        tempLeftRightList.Add(int.Parse(currentClickedGrid.name));
        for (int i = 0; i < tempLeftRightList.Count; i++)
        {
            //左右两边有红色，不闪
            if (tempredlist.Contains(tempLeftRightList[i]))
            {
                return false;
            }
            //左右两边有空格子，不闪
            if (_showGridNumDic[tempLeftRightList[i]] == -1)
            {
                return false;
            }

        }
        return true;
    }

    //只有当最后一次格子的（上下）点击出现一样格子时候才闪烁
    public bool needToFlashColumnGrid(GameObject clickgrid, Dictionary<int, List<int>> dic, GlobalValue.GameMode gamemode, List<int> tempredlist)
    {
        // Applies the same rule to the column: every cell above and below, plus the chosen one,
        // must be filled and absent from tempredlist.
        List<int> tempUpList = GetUpGrids(clickgrid);
        List<int> tempDownList = GetDownGrids(clickgrid);
        List<int> tempUpDownList = new List<int>();
        for (int i = 0; i < tempUpList.Count; i++)
        {
            tempUpDownList.Add(tempUpList[i]);
        }
        for (int i = 0; i < tempDownList.Count; i++)
        {
            tempUpDownList.Add(tempDownList[i]);
        }
        tempUpDownList.Add(int.Parse(currentClickedGrid.name));
        for (int i = 0; i < tempUpDownList.Count; i++)
        {
            //上下两边有红色，不闪烁
            if (tempredlist.Contains(tempUpDownList[i]))
            {
                return false;
            }
            //上下两边有空格子，不闪烁
            if (_showGridNumDic[tempUpDownList[i]] == -1)
            {
                return false;
            }

        }
        return true;
    }

    //只有当最后一次格子的（方块）点击出现一样格子时候才闪烁
    public bool needToFlashSquareGrid(GameObject clickgrid, Dictionary<int, List<int>> dic, GlobalValue.GameMode gamemode, List<int> tempredlist)
    {
        // The group from dic already contains the cell, so a full group with no red cell returns
        // true.
        List<int> tempSquaredList = GetSquaredGrids(clickgrid, dic);
        for (int i = 0; i < tempSquaredList.Count; i++)
        {
            //方块中有红色，不闪烁
            if (tempredlist.Contains(tempSquaredList[i]))
            {
                return false;
            }
            //方块中有空格子，不闪烁
            if (_showGridNumDic[tempSquaredList[i]] == -1)
            {
                return false;
            }

        }
        return true;
    }


    void Update()
    {

        #region 设置开始时的玩家信息

        // Runs once, after GridCenter reports the grid is built. It chooses a start cell, paints
        // conflicts and the highlight, records the first undo entry, starts the ten-second save,
        // and clears the flag so this block does not repeat.
        if (GridCenter.Instance.isGridListDone)
        {
            //设置开始时的玩家信息
            PickRandomGridToChosenStatusInGameStart(GlobalValue.gameMode, GridCenter.Instance.gridCount, InitNumManager.Instance.squareDictionary);
            //更新红色list
            UpdateRedNumList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
            //背景色
            BgChangeForNumChange(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
            //保存数据
            // The first undo entry is the board as loaded. Copies are pushed so later edits do not
            // change the history.
            Dictionary<int, int> tempnumdic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);
            chessdata.saveShowGridNumList.Add(tempnumdic);
            Dictionary<int, List<int>> temptrynumdic = ButtonManager.instance.ReturnNewListDictionary(showGridTryNumDic);
            chessdata.saveShowGridTryNumDic.Add(temptrynumdic);
            chessdata.clickGridIdlist.Add(currentClickedGrid);
            StartCoroutine(SaveDataForEveryTenSecond(InitNumManager.Instance.currentGameType));

            GridCenter.Instance.isGridListDone = false;
            startToGetTheSameGrid = true;
        }

        #endregion

        if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
        {
            #region classicgameMode
            if (!TimeController.instance.isPauseTime)
            {
                //点击格子后颜色变化
                if (Input.touches.Length == 1)
                {

                    // Only a single touch is handled. Its screen position is converted to world
                    // space to find the cell under it.
                    Vector3 _currentPos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

                    // Both Began and Moved update the chosen cell, so dragging moves the
                    // selection. When the touch is off the grid, the previous cell stays chosen
                    // and BgChange repaints it.
                    if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
                    {

                        //保存点击的格子
                        if (GridCenter.Instance.GetClickedGrid(_currentPos) != null)
                        {
                            currentClickedGrid = GridCenter.Instance.GetClickedGrid(_currentPos);
                        }
                        BgChange(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);


                    }
                    if (Input.touches[0].phase == TouchPhase.Ended)
                    {

                        // A touch end counts when it lands on a cell or when a number or delete
                        // button has set its flag. Both flags are cleared afterwards in either
                        // case.
                        if (GridCenter.Instance.GetClickedGrid(_currentPos) != null || ButtonManager.instance.isClickNumBtn || ButtonManager.instance.isClickDeleteBtn)
                        {

                            // A number change refreshes the snapshot, rereads the notes from the
                            // displayed objects, repaints red text and the highlight, and sets the
                            // flag for the save below.
                            if (!isTheSameshowGridNumDic(_showGridNumDic, TempListForshowGridNumDic))//点击完3个button中任意一个
                            {

                                needToSaveShowNumList = true;
                                TempListForshowGridNumDic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);
                                showGridTryNumDic = GetShowGridTryNumDic();
                                //更新红色list
                                UpdateRedNumList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
                                //背景色
                                BgChangeForNumChange(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);


                                print("not the same Grid num");
                            }
                            // In classic mode, notes are checked even after a number change; in
                            // the advance branch this check is an else if.
                            if (!isTheSameshowGridTryNumDic(showGridTryNumDic))//需要点击完成number,deletenum,trynum按钮之后才有效果
                            {

                                needToSaveShowTryNumList = true;
                                TempListForshowGridNumDic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);
                                showGridTryNumDic = GetShowGridTryNumDic();

                                print("not the same Grid try num");
                            }
                        }

                        else
                        {

                            print("-------------not in the zone");
                        }
                        ButtonManager.instance.isClickNumBtn = false;
                        ButtonManager.instance.isClickDeleteBtn = false;





                    }
                }
                // Number changes take precedence: a note change flagged in the same frame stays
                // set and is handled on a later frame. Files are saved before the flash checks,
                // and the undo entry is pushed last.
                if (needToSaveShowNumList)
                {
                    // The cell is pushed to history as gridNumList at the id parsed from its name,
                    // so object names must match list positions.
                    int i = int.Parse(currentClickedGrid.name);
                    SaveTimeForNumChanged(InitNumManager.Instance.currentGameType);
                    SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
                    SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
                    SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);
                    //** 特效
                    List<int> tempredlist = GetTheSameNumInRedColorList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
                    //闪烁中只要左右边没有红色也没有空格子就闪烁
                    if (needToFlashRowGrid(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, tempredlist))
                    {
                        FlashRowGrid(currentClickedGrid);
                    }
                    if (needToFlashColumnGrid(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, tempredlist))
                    {
                        FlashColumnGrid(currentClickedGrid);
                    }

                    if (needToFlashSquareGrid(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, tempredlist))
                    {
                        StartCoroutine(FlashSquareGrid(currentClickedGrid));
                    }

                    //** 特效
                    Dictionary<int, List<int>> temptrynumdic = ButtonManager.instance.ReturnNewListDictionary(showGridTryNumDic);
                    chessdata.saveShowGridTryNumDic.Add(temptrynumdic);

                    chessdata.clickGridIdlist.Add(GridCenter.Instance.gridNumList[i]);
                    Dictionary<int, int> tempnumdic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);

                    chessdata.saveShowGridNumList.Add(tempnumdic);
                    print("------- chessdata.saveShowGridTryNumDic count : " + chessdata.saveShowGridTryNumDic.Count);
                    print("------- chessdata.saveShowGridNumList count--------- : " + chessdata.saveShowGridNumList.Count);
                    needToSaveShowNumList = false;
                    print("enter save chessdata in numchange");
                }
                else if (needToSaveShowTryNumList)
                {
                    // A note-only change saves the files and pushes an undo entry without
                    // repainting conflicts or flashing.
                    int i = int.Parse(currentClickedGrid.name);
                    chessdata.clickGridIdlist.Add(GridCenter.Instance.gridNumList[i]);

                    SaveTimeForNumChanged(InitNumManager.Instance.currentGameType);
                    SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
                    SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
                    SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);

                    Dictionary<int, List<int>> temptrynumdic = ButtonManager.instance.ReturnNewListDictionary(showGridTryNumDic);
                    chessdata.saveShowGridTryNumDic.Add(temptrynumdic);
                    Dictionary<int, int> tempnumdic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);

                    chessdata.saveShowGridNumList.Add(tempnumdic);

                    needToSaveShowTryNumList = false;
                    print("enter save chessdata in trynumchange");
                }
            }
            #endregion
        }
        else if (GlobalValue.gameMode == GlobalValue.GameMode.advance && !TimeController.instance.isPauseTime)
        {
            // Advance mode uses the same touch handling as classic mode, with the pause check
            // folded into the branch condition.
            if (Input.touches.Length == 1)
            {

                Vector3 _currentPos = Camera.main.ScreenToWorldPoint(Input.touches[0].position);

                if (Input.touches[0].phase == TouchPhase.Began || Input.touches[0].phase == TouchPhase.Moved)
                {

                    //保存点击的格子
                    if (GridCenter.Instance.GetClickedGrid(_currentPos) != null)
                    {
                        currentClickedGrid = GridCenter.Instance.GetClickedGrid(_currentPos);
                    }
                    BgChange(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);


                }
                if (Input.touches[0].phase == TouchPhase.Ended)
                {

                    if (GridCenter.Instance.GetClickedGrid(_currentPos) != null || ButtonManager.instance.isClickNumBtn || ButtonManager.instance.isClickDeleteBtn)
                    {

                        if (!isTheSameshowGridNumDic(_showGridNumDic, TempListForshowGridNumDic))//点击完3个button中任意一个
                        {

                            needToSaveShowNumList = true;
                            TempListForshowGridNumDic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);
                            showGridTryNumDic = GetShowGridTryNumDic();
                            //更新红色list
                            UpdateRedNumList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
                            //背景色
                            BgChangeForNumChange(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);


                            print("not the same Grid num");
                        }
                        else if (!isTheSameshowGridTryNumDic(showGridTryNumDic))
                        {

                            needToSaveShowTryNumList = true;
                            TempListForshowGridNumDic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);
                            showGridTryNumDic = GetShowGridTryNumDic();

                            print("not the same Grid try num");
                        }
                    }

                    else
                    {

                        print("-------------not in the zone");
                    }
                    ButtonManager.instance.isClickNumBtn = false;
                    ButtonManager.instance.isClickDeleteBtn = false;





                }
            }
            // Performs the same save and undo steps as classic mode, except that the clicked cell
            // is pushed to history before the files are written.
            if (needToSaveShowNumList)
            {
                int i = int.Parse(currentClickedGrid.name);
                chessdata.clickGridIdlist.Add(GridCenter.Instance.gridNumList[i]);
                SaveTimeForNumChanged(InitNumManager.Instance.currentGameType);
                SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
                SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
                SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);
                //** 特效
                List<int> tempredlist = GetTheSameNumInRedColorList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
                //闪烁中只要左右边没有红色也没有空格子就闪烁
                if (needToFlashRowGrid(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, tempredlist))
                {
                    FlashRowGrid(currentClickedGrid);
                }
                if (needToFlashColumnGrid(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, tempredlist))
                {
                    FlashColumnGrid(currentClickedGrid);
                }

                if (needToFlashSquareGrid(currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, tempredlist))
                {
                    StartCoroutine(FlashSquareGrid(currentClickedGrid));
                }

                //** 特效
                Dictionary<int, List<int>> temptrynumdic = ButtonManager.instance.ReturnNewListDictionary(showGridTryNumDic);
                chessdata.saveShowGridTryNumDic.Add(temptrynumdic);
                Dictionary<int, int> tempnumdic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);

                chessdata.saveShowGridNumList.Add(tempnumdic);

                needToSaveShowNumList = false;
                print("enter save chessdata in  numchange");
            }
            else if (needToSaveShowTryNumList)
            {
                int i = int.Parse(currentClickedGrid.name);
                SaveTimeForNumChanged(InitNumManager.Instance.currentGameType);
                SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
                SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
                SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);
                Dictionary<int, List<int>> temptrynumdic = ButtonManager.instance.ReturnNewListDictionary(showGridTryNumDic);
                chessdata.saveShowGridTryNumDic.Add(temptrynumdic);
                Dictionary<int, int> tempnumdic = ButtonManager.instance.ReturnNewDictionary(_showGridNumDic);

                chessdata.saveShowGridNumList.Add(tempnumdic);
                chessdata.clickGridIdlist.Add(GridCenter.Instance.gridNumList[i]);
                needToSaveShowTryNumList = false;
                print("enter save chessdata in trynumchange");
            }
        }
    }
}
