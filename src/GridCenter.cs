/*
 * Builds the on-screen number board when the scene starts and answers neighbour and click lookups
 * on it. Start reads the static mode and difficulty from GlobalValue to choose a 9×9, 8×8 or 7×7
 * board and creates one grid object per cell, named after its id. It then fills GameController's
 * per-cell dictionaries from either InitNumManager's saved lists or a fresh puzzle. Next it draws
 * numbers, pencil marks and operator labels, and hides borders between cells of the same group.
 * Ids run row-fastest, id = size * column + row, and every neighbour lookup parses the id back
 * from the object's name; once Start finishes, gridPosList mirrors gridNumList so GetClickedGrid
 * can map a world click to a cell.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Singleton reached through Instance, which is set in Awake; most board state lives here, while
/// the per-cell number and pencil-mark data live in GameController and InitNumManager.
/// </summary>
public class GridCenter : MonoBehaviour
{
	/// <summary>
	/// Prefab of the operator symbol shown in a grid
	/// </summary>
	public GameObject opeSymbol;

	/// <summary>
	/// Reference list of the grid, for true-grids positions:
	///  gridArray[0,0] --- gridArray[8,0];
	///  gridArray[0,1] --- gridArray[8,1];
	///  ... ...
	///  gridArray[0,8] --- gridArray[8,8].
	/// </summary>
	private GameObject[,] gridArray;

	/// <summary>
	/// Holder of all of the number grids, 
	/// indexed by grid id; each grid is named after its id.
	/// </summary>
	public List<GameObject> gridNumList = new List<GameObject>();
	/// <summary>
	/// World position of each cell, added in id order at the end of Start, so index i matches
	/// gridNumList[i]; GetClickedGrid scans it in that order.
	/// </summary>
	public List<Vector3> gridPosList = new List<Vector3>();
	/// <summary>
	/// Grid prefab.
	/// </summary>
	public GameObject grid;
    /// <summary>
    /// Scratch reference to the grid most recently instantiated in Start.
    /// </summary>
    private GameObject _grid;

	public float createGridTime;
	/// <summary>
	/// Number of cells on the board; Start overwrites it with 81, 64 or 49 to match the chosen
	/// board before any loop reads it.
	/// </summary>
	public int gridCount = 81;
	public int rowNum;
	public int columnNum;
    /// <summary>
    /// Board side length used for every id conversion; Start sets it to 9, 8 or 7, and it is static
    /// so it can be read without the instance.
    /// </summary>
    public static int chessSize;
	/// <summary>
	/// Distance between adjacent cell centres in local units; a higher row index moves a cell right
	/// by this amount and a higher column index moves it down.
	/// </summary>
	public float gridGap;
	/// <summary>
	/// Both flags become true only after a mode branch of Start has built and decorated every cell.
	/// </summary>
	public bool isGridListDone = false;
	public bool isCreateGridDone = false;
	public bool stopShowLoadingBg = false;

	/// <summary>
	/// Half height and half width of the box around a cell centre that counts as a click on that
	/// cell; see GetGridPosition.
	/// </summary>
	public float yOff = 0.6f;
	public float xOff = 0.6f;

	private GameObject _loadingbg;

    private static GridCenter mInstance;

	/// <summary>
	/// Set by Start on the restore path; it makes the cell loop rebuild pencil marks and saved
	/// entries and snap number scale instead of tweening it.
	/// </summary>
	public bool needToLoadSavedData = false;
	public static GridCenter Instance {
		get {
			return mInstance;
		}
	}

	void Awake ()
	{
		// Registering in Awake lets other objects reach Instance from their own Start, since Unity
		// runs every Awake in a loaded scene before any Start; a second GridCenter would replace
		// the first.
		mInstance = this;
	}

	/// <summary>
	/// Maps a (row, column) pair to a cell id with the row varying fastest: with size 9, row 3 and
	/// column 2 give 9 * 2 + 3 = 21. GetRowIndex and GetColumnIndex reverse this, and Start names
	/// each grid object with the result.
	/// </summary>
	public int GetID (int rownum, int columnnum, int size)
	{
		return size * columnnum + rownum;
	}

	public int GetRowIndex (int id, int size)
	{
		// Reverses GetID for the row: 21 % 9 = 3. Here the row is the horizontal slot, because
		// Start places a cell at x = gridGap * row.
		return id % size; // from 0 - 8
	}

	public int GetColumnIndex (int id, int size)
	{
		// Integer division recovers the column, the vertical slot: 21 / 9 = 2.
		return id / size; // from 0 - 8
	}
		
    /// <summary>
    /// Returns four entries in the order left, right, up, down; a neighbour beyond the board edge
    /// comes back as -3, so callers have to skip negatives before indexing gridNumList.
    /// </summary>
    public List<int> GetAroundGridIDs(GameObject grid,int size)
    {
		return new List<int>(){ GetLeftGridID(grid,size), GetRightGridID(grid,size), GetUpGridID(grid, size), GetDownGridID(grid, size) };
    }

	public int GetLeftGridID (GameObject grid, int size)
	{
		// The id is parsed from the object's name, so grid must be a cell named by Start; a
		// non-numeric name makes int.Parse throw.
		int _thisGridId = int.Parse (grid.name);
		int _thisGridRowIndex = GetRowIndex (_thisGridId, size);
		int _thisGridColumnIndex = GetColumnIndex (_thisGridId, size);

		// Moving left lowers the row by one: with size 9, id 21 gives 20, while id 18 (row 0)
		// gives -3.
		if (_thisGridRowIndex != 0) {
            return GetID(_thisGridRowIndex - 1, _thisGridColumnIndex,size);
		}
		return -3; // it means that index is wrong
	}

	public int GetRightGridID (GameObject grid, int size)
	{
		int _thisGridId = int.Parse (grid.name);
		int _thisGridRowIndex = GetRowIndex (_thisGridId, size);
		int _thisGridColumnIndex = GetColumnIndex (_thisGridId, size);

		// Mirrors the left case at the last row: id 21 gives 22, while id 26 (row 8) gives -3.
		if (_thisGridRowIndex != size -1) {
            return GetID(_thisGridRowIndex + 1, _thisGridColumnIndex, size);
		}
		return -3; // it means that index is wrong
	}

	public int GetUpGridID (GameObject grid, int size)
	{
		int _thisGridId = int.Parse (grid.name);
		int _thisGridRowIndex = GetRowIndex (_thisGridId, size);
		int _thisGridColumnIndex = GetColumnIndex (_thisGridId, size);
		// Moving up lowers the column, one step of size in id: 21 gives 12; ids 0 to size - 1 are
		// in column 0 and give -3.
		if (_thisGridColumnIndex != 0) {
            return GetID(_thisGridRowIndex  , _thisGridColumnIndex - 1,size);
		}
		return -3; // it means that index is wrong
	}

	public int GetDownGridID (GameObject grid, int size)
	{
		int _thisGridId = int.Parse (grid.name);
		int _thisGridRowIndex = GetRowIndex (_thisGridId, size);
        int _thisGridColumnIndex = GetColumnIndex(_thisGridId, size);
        
		// Moving down raises the column: 21 gives 30; with size 9, ids 72 to 80 are in the last
		// column and give -3.
		if (_thisGridColumnIndex != size -1) {
            return GetID(_thisGridRowIndex, _thisGridColumnIndex + 1,size);
		}
		return -3; // it means that index is wrong
	}

	// Use this for initialization
	void Start ()
	{
        // Classic mode is always a 9×9 board; only here does the difficulty choose a label text
        // instead of a board size.
        if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
        {
            chessSize = 9;
            rowNum = 9;
            columnNum = 9;
            gridCount = 81;
            // Allocates a new pencil-mark object table with one row per cell and chessSize slots
            // per cell, replacing any table that was there before.
            ButtonManager.instance._tryNumObjs = new GameObject[Instance.gridCount, chessSize];
            // The label depends on the language flag and the difficulty; any difficulty other than
            // easy or medium falls through to the hard text, and the English branch also sets the
            // font size.
            if (LanguageManager.instance.isChinese)
            {
                if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
                {
                    ButtonManagerOfMain.instance.difficultyBg.text = "简单";

                }else if(GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
                {
                    ButtonManagerOfMain.instance.difficultyBg.text = "中等";
                }
                else
                {
                    ButtonManagerOfMain.instance.difficultyBg.text = "困难";
                }
            }
            else
            {
                ButtonManagerOfMain.instance.difficultyBg.fontSize = 30;
                if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
                {
                    ButtonManagerOfMain.instance.difficultyBg.text = "Easy";

                }
                else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
                {
                    ButtonManagerOfMain.instance.difficultyBg.text = "Medium";
                }
                else
                {
                    ButtonManagerOfMain.instance.difficultyBg.text = "Hard";
                }
            }
            // Fills the list with placeholders first so the nested loop can store each cell at its
            // id instead of in creation order.
            for (int i = 0; i < gridCount; i++)
            {
                gridNumList.Add(null);
            }
            // i walks rows and j walks columns; each cell is stored under GetID(i, j), placed
            // right by i and down by j, and its number child starts at scale zero so it can grow
            // in later.
            for (int i = 0; i < rowNum; i++)
            {
                for (int j = 0; j < columnNum; j++)
                {
                    _grid = Instantiate(grid);
                    _grid.name = GetID(i, j, chessSize).ToString();
                    gridNumList[GetID(i, j, chessSize)] = _grid;
                    _grid.transform.SetParent(gameObject.transform);
                    _grid.transform.localPosition = new Vector3(gridGap * i, -gridGap * j, 0);
                    _grid.transform.GetChild(0).transform.localScale = new Vector3(0, 0, 0);
                }
            }

            // Only the third game button stays visible, the same setting as the 9×9 advance board.
            ButtonManagerOfMain.instance.GameBtns[0].SetActive(false);
            ButtonManagerOfMain.instance.GameBtns[1].SetActive(false);
            ButtonManagerOfMain.instance.GameBtns[2].SetActive(true);
            // when game replay, get current save data 
            if (LoadManager.Instance.NeedToGetSavedData(InitNumManager.Instance.currentGameType))
            {

                //initial _showGridNumDic and TempListForshowGridNumDic
                for (int i = 0; i < gridCount; i++)
                {
                    // Restore path: each cell's number comes from the saved list and goes into
                    // both GameController dictionaries. Dictionary.Add throws on a duplicate key,
                    // so those dictionaries must be empty when Start runs.
                    int num = InitNumManager.Instance.savedShowNumList[i];
                    GameController.instance._showGridNumDic.Add(i, num);
                    GameController.instance.TempListForshowGridNumDic.Add(i, num);

                }

                // The saved collections become this session's baseline, and GameController's
                // pencil-mark dictionary is pointed at the saved one, whose entries then drive the
                // pencil-mark rebuild in the cell loop.
                InitNumManager.Instance.initedShowNumList = InitNumManager.Instance.savedShowNumList;
                InitNumManager.Instance.initedShowGridTryNumDic = InitNumManager.Instance.savedShowGridTryNumDic;
                GameController.instance.showGridTryNumDic = InitNumManager.Instance.savedShowGridTryNumDic;

                // The cell loop below reads this flag, so it must be set before that loop runs.
                needToLoadSavedData = true;

            }
            else
            {
                //init every list member with -1

                for (int i = 0; i < gridCount; i++)
                {
                    // Fresh path: every cell gets nine pencil-mark slots set to -1 and its
                    // starting number from showNumList; the restore code treats -1 as an empty
                    // slot.
                    List<int> tryNumList = new List<int>();
                    for (int j = 0; j < 9; j++)
                    {
                        tryNumList.Add(-1);
                    }
                    GameController.instance.showGridTryNumDic.Add(i, tryNumList);

                    int num = InitNumManager.Instance.showNumList[i];
                    GameController.instance._showGridNumDic.Add(i, num);
                    GameController.instance.TempListForshowGridNumDic.Add(i, num);
                }
                // Records the fresh state as the baseline, matching the assignments made on the
                // restore path.
                InitNumManager.Instance.initedShowGridTryNumDic = GameController.instance.showGridTryNumDic;
                InitNumManager.Instance.initedShowNumList = InitNumManager.Instance.showNumList;
            }


            // Per-cell pass; it needs gridNumList fully populated and the GameController
            // dictionaries filled by one of the two paths above.
            for (int m = 0; m < gridCount; m++)
            {
                // Values below 100 in allNumList are drawn as fixed black numbers and tagged
                // showNum; other cells keep the prefab's text at this step.
                if (InitNumManager.Instance.allNumList[m] < 100)
                {

                    //load show num
                    gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().color = Color.black;
                    gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().text = InitNumManager.Instance.allNumList[m].ToString();
                    gridNumList[m].transform.tag = "showNum";
                }
                if (needToLoadSavedData)//recover num object
                {
                    for (int j = 0; j < GameController.instance.showGridTryNumDic[m].Count; j++)
                    {
                        if (GameController.instance.showGridTryNumDic[m][j] != -1)
                        {
                            // Rebuilds each non-empty pencil mark as a child of the cell's fourth
                            // child, on a 3×3 layout: slot 4 gives x = 1 and y = 1 and lands at
                            // (0, 0), while slot 0 sits top-left at (-0.4, 0.4).
                            ButtonManager.instance._tryNumObjs[m, j] = Instantiate(ButtonManager.instance.tryNumObj);
                            ButtonManager.instance._tryNumObjs[m, j].transform.SetParent(gridNumList[m].transform.GetChild(3).transform);

                            int x = j % 3;
                            int y = j / 3;
                            ButtonManager.instance._tryNumObjs[m, j].transform.localPosition = new Vector2(-0.4f + x * 0.4f, 0.4f - y * 0.4f);
                            ButtonManager.instance._tryNumObjs[m, j].GetComponent<TextMesh>().text = GameController.instance.showGridTryNumDic[m][j].ToString();
                        }
                    }
                    //load tip num
                    if (InitNumManager.Instance.allNumList[m] > 100 && InitNumManager.Instance.savedShowNumList[m] != -1)
                    {
                        // A cell whose allNumList value is above 100 and whose saved entry is not
                        // -1 shows that saved entry in brown.
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().text = InitNumManager.Instance.savedShowNumList[m].ToString();
                    }
                    // A tip is applied after the saved entry, so it takes precedence: the text
                    // turns black and the cell is tagged showNum like a fixed number.
                    if (InitNumManager.Instance.tipsNumList[m] != -1)
                    {
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().color = Color.black;
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().text = InitNumManager.Instance.tipsNumList[m].ToString();
                        gridNumList[m].transform.tag = "showNum";
                    }
                    // A restored board snaps the number to full scale; a fresh board instead
                    // tweens it from zero to 0.15 over one second with DOTween.
                    gridNumList[m].transform.GetChild(0).transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                }
                else
                {
                    gridNumList[m].transform.GetChild(0).transform.DOScale(0.15f, 1f);
                }
                // For every group in squareDictionary that holds this cell, the border shared with
                // each neighbour in the same group is hidden on both sides. Border children under
                // child 1 are ordered left 0, right 1, up 2, down 3, so this cell's right edge
                // pairs with the right neighbour's left edge. Each shared edge is reached once
                // from each cell, and hiding it twice has no further effect.
                for (int i = 0; i < InitNumManager.Instance.squareDictionary.Count; i++)
                {

                    // check every number to confirm is contain in current dictionary list. 
                    if (InitNumManager.Instance.squareDictionary[i].Contains(m))
                    {

                        // check resective Direction first. if no need to change , don't consider it
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetLeftGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                            gridNumList[GetLeftGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                        }
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetRightGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                            gridNumList[GetRightGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                        }
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetUpGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                            gridNumList[GetUpGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
                        }
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetDownGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
                            gridNumList[GetDownGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                        }

                    }
                }
            }
            isGridListDone = true;
            isCreateGridDone = true;





        }
        else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
        {
            // Advance mode takes its board size from the difficulty: easy 7×7, medium 8×8, hard
            // 9×9, and each shows only its matching game button.
            if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.easy)
            {
                ButtonManagerOfMain.instance.difficultyBg.text = "7×7";
                chessSize = 7;
                rowNum = 7;
                columnNum = 7;
                gridCount = 49;
                ButtonManager.instance._tryNumObjs = new GameObject[Instance.gridCount, chessSize];
                for (int i = 0; i < gridCount; i++)
                {
                    gridNumList.Add(null);
                }
                // The 7×7 and 8×8 boards move the board root to a fixed local position; the 9×9
                // board keeps its scene position.
                gameObject.transform.localPosition = new Vector3(-3.456f, 4, 0);
                for (int i = 0; i < rowNum; i++)
                {
                    for (int j = 0; j < columnNum; j++)
                    {
                        
                        // Placement matches classic mode, except that the number child keeps its
                        // prefab scale until the cell loop tweens or snaps it.
                        _grid = Instantiate(grid);
                        _grid.name = GetID(i, j, chessSize).ToString();
                        gridNumList[GetID(i, j, chessSize)] = _grid;
                        _grid.transform.SetParent(gameObject.transform);
                        _grid.transform.localPosition = new Vector3(gridGap * i, -gridGap * j, 0);
                    }
                }

                ButtonManagerOfMain.instance.GameBtns[0].SetActive(true);
                ButtonManagerOfMain.instance.GameBtns[1].SetActive(false);
                ButtonManagerOfMain.instance.GameBtns[2].SetActive(false);
            }
            else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.medium)
            {
                ButtonManagerOfMain.instance.difficultyBg.text = "8×8";
                chessSize = 8;
                rowNum = 8;
                columnNum = 8;
                gridCount = 64;
                ButtonManager.instance._tryNumObjs = new GameObject[Instance.gridCount, chessSize];
                for (int i = 0; i < gridCount; i++)
                {
                    gridNumList.Add(null);
                }
                gameObject.transform.localPosition = new Vector3(-4.032f, 4.5f, 0);
                for (int i = 0; i < rowNum; i++)
                {
                    for (int j = 0; j < columnNum; j++)
                    {

                        _grid = Instantiate(grid);
                        _grid.name = GetID(i, j, chessSize).ToString();
                        gridNumList[GetID(i, j, chessSize)] = _grid;
                        _grid.transform.SetParent(gameObject.transform);
                        _grid.transform.localPosition = new Vector3(gridGap * i, -gridGap * j, 0);
                    }
                }

                ButtonManagerOfMain.instance.GameBtns[0].SetActive(false);
                ButtonManagerOfMain.instance.GameBtns[1].SetActive(true);
                ButtonManagerOfMain.instance.GameBtns[2].SetActive(false);
            }
            else if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
            {
                ButtonManagerOfMain.instance.difficultyBg.text = "9×9";
                chessSize = 9;
                rowNum = 9;
                columnNum = 9;
                gridCount = 81;
                ButtonManager.instance._tryNumObjs = new GameObject[Instance.gridCount, chessSize];
                for (int i = 0; i < gridCount; i++)
                {
                    gridNumList.Add(null);
                }
                for (int i = 0; i < rowNum; i++)
                {
                    for (int j = 0; j < columnNum; j++)
                    {

                        _grid = Instantiate(grid);
                        _grid.name = GetID(i, j, chessSize).ToString();
                        gridNumList[GetID(i, j, chessSize)] = _grid;
                        _grid.transform.SetParent(gameObject.transform);
                        _grid.transform.localPosition = new Vector3(gridGap * i, -gridGap * j, 0);
                    }
                }

                ButtonManagerOfMain.instance.GameBtns[0].SetActive(false);
                ButtonManagerOfMain.instance.GameBtns[1].SetActive(false);
                ButtonManagerOfMain.instance.GameBtns[2].SetActive(true);
            }

            // when game replay, get current save data 
            if (LoadManager.Instance.NeedToGetSavedData(InitNumManager.Instance.currentGameType))
            {

                //initial _showGridNumDic and TempListForshowGridNumDic
                for (int i = 0; i < gridCount; i++)
                {
                    // Restore and fresh setup work as in classic mode, with the same duplicate-key
                    // requirement on the GameController dictionaries.
                    int num = InitNumManager.Instance.savedShowNumList[i];
                    GameController.instance._showGridNumDic.Add(i, num);
                    GameController.instance.TempListForshowGridNumDic.Add(i, num);

                }

                InitNumManager.Instance.initedShowNumList = InitNumManager.Instance.savedShowNumList;
                InitNumManager.Instance.initedShowGridTryNumDic = InitNumManager.Instance.savedShowGridTryNumDic;
                GameController.instance.showGridTryNumDic = InitNumManager.Instance.savedShowGridTryNumDic;

                needToLoadSavedData = true;

            }
            else
            {
                //init every list member with -1

                for (int i = 0; i < gridCount; i++)
                {
                    // Nine pencil-mark slots are created whatever the board size.
                    List<int> tryNumList = new List<int>();
                    for (int j = 0; j < 9; j++)
                    {
                        tryNumList.Add(-1);
                    }
                    GameController.instance.showGridTryNumDic.Add(i, tryNumList);

                    int num = InitNumManager.Instance.showNumList[i];
                    GameController.instance._showGridNumDic.Add(i, num);
                    GameController.instance.TempListForshowGridNumDic.Add(i, num);
                }
                InitNumManager.Instance.initedShowGridTryNumDic = GameController.instance.showGridTryNumDic;
                InitNumManager.Instance.initedShowNumList = InitNumManager.Instance.showNumList;
            }


            for (int m = 0; m < gridCount; m++)
            {
                // check opeSymbolDictionary key first
                if(InitNumManager.Instance.opeSymbolGridDictionary.ContainsKey(m)){
                    //instance the operator symbol
                    GameObject ope_Object = Instantiate(opeSymbol);
                    // Cells listed in opeSymbolGridDictionary get a label showing the stored
                    // string near the top-left corner; longer strings start further right: up to
                    // two characters at x = -0.325, three at -0.235, and more at -0.15.
                    ope_Object.transform.SetParent(gridNumList[m].transform);
                    ope_Object.GetComponent<TextMesh>().text = InitNumManager.Instance.opeSymbolGridDictionary[m];
                    //based on the lenth of the target, to instatiate in respective position
                    if(InitNumManager.Instance.opeSymbolGridDictionary[m].Length <= 2 ){
                        ope_Object.transform.localPosition = new Vector3(-0.325f, 0.425f, 0f);
                    }else if(InitNumManager.Instance.opeSymbolGridDictionary[m].Length == 3 ){
                        ope_Object.transform.localPosition = new Vector3(-0.235f, 0.425f, 0f);
                    }else{
                        ope_Object.transform.localPosition = new Vector3(-0.15f, 0.425f, 0f);
                    }
                }
  
                //!!!here used the button manger array to manage try num , so remember to  clean up the leftover in _tryObjsArray 
                if (needToLoadSavedData)//recover num object
                {
                    for (int j = 0; j < GameController.instance.showGridTryNumDic[m].Count; j++)
                    {
                        if (GameController.instance.showGridTryNumDic[m][j] != -1)
                        {
                            ButtonManager.instance._tryNumObjs[m, j] = Instantiate(ButtonManager.instance.tryNumObj);
                            ButtonManager.instance._tryNumObjs[m, j].transform.SetParent(gridNumList[m].transform.GetChild(3).transform);
                            ButtonManager.instance._tryNumObjs[m, j].GetComponent<TextMesh>().text = GameController.instance.showGridTryNumDic[m][j].ToString();
                            //need to respect different localposition to try object according different script if case
                            int x = 0;
                            int y = 0;
                            // Pencil marks are laid out in rows of five on 9×9 boards and rows of
                            // four otherwise, starting at (-0.45, -0.4) and moving up 0.4 per row.
                            // With rows of five, slot 7 gives x = 2 and y = 1 and lands at (0, 0);
                            // with rows of four, slot 5 gives x = 1 and y = 1 and lands at (-0.15,
                            // 0).
                            if(GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard){

                                x = j % 5;
                                y = j / 5;
                                ButtonManager.instance._tryNumObjs[m, j].transform.localPosition = new Vector2(-0.45f + x * 0.225f, -0.4f + y * 0.4f);
                            }else{
                                x = j % 4;
                                y = j / 4;
                                ButtonManager.instance._tryNumObjs[m, j].transform.localPosition = new Vector2(-0.45f + x * 0.3f, -0.4f + y * 0.4f);
                            }

                        }
                    }
                    //load tip num
                    if (InitNumManager.Instance.savedShowNumList[m] != -1)
                    {
                        // Unlike classic mode, any saved entry other than -1 is shown in brown
                        // without checking allNumList; a tip applied next then overrides it in
                        // black.
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().text = InitNumManager.Instance.savedShowNumList[m].ToString();
                    }
                    if (InitNumManager.Instance.tipsNumList[m] != -1)
                    {
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().color = Color.black;
                        gridNumList[m].transform.GetChild(0).GetComponent<TextMesh>().text = InitNumManager.Instance.tipsNumList[m].ToString();
                        gridNumList[m].transform.tag = "showNum";
                    }
                    gridNumList[m].transform.GetChild(0).transform.localScale = new Vector3(0.15f, 0.15f, 0.15f);
                }
                else
                {
                    gridNumList[m].transform.GetChild(0).transform.DOScale(0.15f, 1f);
                }
                // Border hiding works the same way as in classic mode.
                for (int i = 0; i < InitNumManager.Instance.squareDictionary.Count; i++)
                {

                    // check every number to confirm is contain in current dictionary list. 
                    if (InitNumManager.Instance.squareDictionary[i].Contains(m))
                    {

                        // check resective Direction first. if no need to change , don't consider it
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetLeftGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                            gridNumList[GetLeftGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                        }
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetRightGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
                            gridNumList[GetRightGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
                        }
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetUpGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                            gridNumList[GetUpGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
                        }
                        if (InitNumManager.Instance.squareDictionary[i].Contains(GetDownGridID(gridNumList[m], chessSize)))
                        {
                            gridNumList[m].transform.GetChild(1).GetChild(3).gameObject.SetActive(false);
                            gridNumList[GetDownGridID(gridNumList[m], chessSize)].transform.GetChild(1).GetChild(2).gameObject.SetActive(false);
                        }

                    }
                }
            }
            isGridListDone = true;
            isCreateGridDone = true;
        }

        // Runs for both modes once the board exists. World positions are read only now, after
        // parenting and any move of the board root, and each cell gets an empty undo step list;
        // StepDictionary.Add also throws if the key already exists.
        for(int i = 0 ; i<gridCount;i++){
            
            gridPosList.Add(gridNumList[i].transform.position);
            //also init StepDictionary for undoing step
            List<int> _list = new List<int>();
            GameController.instance.StepDictionary.Add(i, _list);
        }
       
	}


	/// <summary>
	/// Returns gridPosition when the click lies strictly inside the box of half width xOff and half
	/// height yOff around it, and Vector3.zero otherwise; only x and y are compared, so depth is
	/// ignored. Example: a centre at (1, 2) with offsets of 0.6 accepts (1.5, 1.5) but not (1.6,
	/// 2).
	/// </summary>
	public Vector3 GetGridPosition (Vector3 gridPosition, Vector3 mouseClickPosition)
	{
		if (gridPosition.y - yOff < mouseClickPosition.y && mouseClickPosition.y < gridPosition.y + yOff) {
			if (gridPosition.x - xOff < mouseClickPosition.x && mouseClickPosition.x < gridPosition.x + xOff) {
				return gridPosition;
			}
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Checks cells in id order and returns the first one whose box holds the click, by comparing
	/// the position GetGridPosition returns with the stored one; returns null when no cell matches
	/// or when gridPosList is still empty because Start has not run.
	/// </summary>
	public GameObject GetClickedGrid (Vector3 mouseClickPosition)
	{
		for (int i = 0; i < gridPosList.Count; i++) {
			if (gridPosList [i] == GetGridPosition (gridPosList [i], mouseClickPosition)) {
				return gridNumList [i];
			}
		}
		return null;
	}

}
