/*
 * Runs every button on the game screen: sound toggles, new-game, restart and home flows that
 * destroy and re-create the classic or advance board prefab, pause and resume through
 * TimeController, and digit, erase, pencil-mark, undo and hint input on the selected grid cell. It
 * also handles the rewarded-video and purchase flows that add hint credit stored in PlayerPrefs
 * under "TipsCount". Awake sets a static instance so other scripts can reach this manager. Board
 * input reads and writes GameController's current cell, its _showGridNumDic and the chessdata
 * snapshot lists. Each digit or erase step records the current snapshot count for that cell in
 * StepDictionary; undo uses these records to trim, and hints use them to blank snapshots. Update
 * drives the video cooldown display every frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 属性: 	游戏内按钮管理器
/// 
/// 功能:	1.游戏内所有按钮的点击方法事件
/// 
/// </summary>
public class ButtonManager : MonoBehaviour
{
	#region 各种记录  安卓防误触记录

	/// <summary>
	/// 记录删除按钮是否被点击
	/// </summary>
	public bool isClickDeleteBtn;

	/// <summary>
	/// Every digit button sets this to true as soon as it is called, whether or not the tap is then
	/// accepted.
	/// </summary>
	public bool isClickNumBtn;
	/// <summary>
	/// Sound toggle pair on this screen. The sound methods keep exactly one of the two active and
	/// set the main menu's soundonBtn/soundoffBtn the same way.
	/// </summary>
	public GameObject soundonOfGameOnBtn;
	public GameObject soundoffOfGameOnBtn;
	/// <summary>
	/// ClickTipsBtn sets this whenever hint credit is above zero, before it checks that a usable
	/// cell is selected.
	/// </summary>
	public bool isClickTipsBtn;

	/// <summary>
	/// Pencil-mark mode, toggled by ClickTryButton. While it is true, digit buttons add or remove
	/// candidate marks instead of a value. Every new-game, restart and home flow sets it back to
	/// false and sets the button label to "Off".
	/// </summary>
	public bool isClickTryButton;

	/// <summary>
	/// Rewarded-video button. ShowVideoTime makes it interactable only after the cooldown has run
	/// out and disables it while the countdown shows.
	/// </summary>
	public Button movieButton;

	/// <summary>
	/// Countdown label for the video cooldown. ShowVideoTime activates either this or movieBG,
	/// never both at once.
	/// </summary>
	public GameObject timeText;

	/// <summary>
	/// Shown once a video can be watched again. ShowVideoTime checks whether it is already active,
	/// so the swap happens only once per state change.
	/// </summary>
	public GameObject movieBG;

	#endregion 各种记录  安卓防误触记录

	#region 判断是否需要保存按钮状态和保存记录

	/// <summary>
	/// 判断是否需要保存数据（需要保存则为true, 不需要则为false）
	/// 用来区别开始游戏界面的保存状态和游戏开始时的非保存状态
	/// </summary>
	public bool needToSaveChessData;

	#endregion 判断是否需要保存保存按钮状态和保存记录

	#region 试数字是否被点过

	/// <summary>
	/// 记录gameobject试数字是否被生成过
	/// </summary>
	public GameObject[,] _tryNumObjs;
	/// <summary>
	/// 试数字预设对象
	/// </summary>
	public GameObject tryNumObj;

	#endregion 试数字是否被点过

	#region 用来显示的ui

	/// <summary>
	/// Board screen. The game-over restart and new-game buttons show it; both home buttons hide it.
	/// </summary>
	public GameObject gameUI;

	public bool needToShowGameOverUI;

	/// <summary>
	/// Game-over panel, hidden by the game-over restart and new-game buttons.
	/// </summary>
	public GameObject gameOverUI;

	/// <summary>
	/// Pause panel, opened by ClickPauseBtnInGameUI and closed by resume or home.
	/// </summary>
	public GameObject pauseUI;

	/// <summary>
	/// Start screen. Both home buttons show it after destroying the board.
	/// </summary>
	public GameObject gameStartUI;

	#endregion 用来显示的ui

	/// <summary>
	/// Classic board prefab. Every restart, new-game and difficulty button destroys the current
	/// board and instantiates a fresh copy into _classicMode.
	/// </summary>
	public GameObject classicMode;

	/// <summary>
	/// Classic board created by this manager. Before a new copy is made, the flows destroy both
	/// this one and ButtonManagerOfMain's _classicMode. Destroy completes at the end of the frame,
	/// after which only the new copy remains.
	/// </summary>
	[HideInInspector]
	public GameObject _classicMode;

	/// <summary>
	/// 进阶模式预制
	/// </summary>
	public GameObject advanceMode;

	/// <summary>
	/// 进阶模式挂点
	/// </summary>
	[HideInInspector]
	public GameObject _advanceMode;

	/// <summary>
	/// Dialog that offers difficulty, restart and exit. The game screen's "new game" button opens
	/// it after pausing the timer.
	/// </summary>
	public GameObject newGameUI;

	/// <summary>
	/// Panel for buying hints or watching a video. ClickTipsBtn opens it at zero credit; a close,
	/// video reward or purchase reward hides it and resumes the timer.
	/// </summary>
	public GameObject purchaseUI;

	/// <summary>
	/// Video cooldown in seconds, so 180 is three minutes. ShowVideoTime adds it to the timestamp
	/// stored under "videoTime", which counts seconds since the 2015 start point.
	/// </summary>
	public int videoTime = 180;
	/// <summary>
	/// Pencil-mode toggle. Its first child's Text shows "On" or "Off"; other methods find the label
	/// with GetComponentInChildren.
	/// </summary>
	public Button tryTextButton;
	public Button revokeButton;

	private static ButtonManager mInstance;
	/// <summary>
	/// Returns whatever Awake last stored. It is null until this component has awakened, so other
	/// scripts must not use it earlier.
	/// </summary>
	public static ButtonManager instance
	{
		get
		{
			return mInstance;
		}
	}

	/// <summary>
	/// If a second ButtonManager awakens, it replaces the static reference.
	/// </summary>
	private void Awake()
	{
		mInstance = this;
	}

	/// <summary>
	/// Polls the video cooldown every frame. ShowVideoTime returns at once while no video time is
	/// stored.
	/// </summary>
	public void   Update()
	{
		ShowVideoTime();
	}

	/// <summary>
	/// 设置音效开关按钮的点击方法事件
	/// </summary>
	public void ClickSoundOnBtn()//点击音效开启按钮
	{
		// This handles the button shown while sound is on, so a tap turns sound off: soundOn
		// becomes false and every source is muted.
		ButtonManagerOfMain.instance.soundOn = false;
		// Every direct child of soundManager must carry an AudioSource. Otherwise GetComponent
		// returns null and setting mute throws, which leaves the buttons unswapped.
		for (int i = 0; i < ButtonManagerOfMain.instance.soundManager.transform.childCount; i++)
		{
			ButtonManagerOfMain.instance.soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = true;
		}
		// Swaps the button pair on both this screen and the main menu so the two stay in step.
		soundonOfGameOnBtn.SetActive(false);
		soundoffOfGameOnBtn.SetActive(true);
		ButtonManagerOfMain.instance.soundonBtn.SetActive(false);
		ButtonManagerOfMain.instance.soundoffBtn.SetActive(true);

		print("click soundon Btn");
	}

	public void ClickSoundOffBtn()//点击音效关闭按钮
	{
		// Reverse of ClickSoundOnBtn: sets soundOn to true and unmutes the same child sources.
		ButtonManagerOfMain.instance.soundOn = true;
		for (int i = 0; i < ButtonManagerOfMain.instance.soundManager.transform.childCount; i++)
		{
			ButtonManagerOfMain.instance.soundManager.transform.GetChild(i).GetComponent<AudioSource>().mute = false;
		}
		// Only the unmuting method plays a click, and it does so after the unmute loop; the muting
		// method plays none.
		SoundManager.Instance.buttonSource.Play();
		soundonOfGameOnBtn.SetActive(true);
		soundoffOfGameOnBtn.SetActive(false);
		ButtonManagerOfMain.instance.soundonBtn.SetActive(true);
		ButtonManagerOfMain.instance.soundoffBtn.SetActive(false);
		print("click sound off Btn");
	}

	/// <summary>
	/// 新游戏界面“重新开始“按钮的点击方法事件
	/// </summary>
	public void ClickRestartBtnInNewGameUI()//点击 重新开始 按钮事件
	{
		// Restart from the new-game dialog: rebuilds the board in the current mode and difficulty
		// and sets GlobalValue.isReStart.
		SoundManager.Instance.buttonSource.Play();
		// Stores 0 under the key held in InitNumManager.currentGameType. Every flow that builds a
		// new board does this first.
		PlayerPrefs.SetInt(InitNumManager.Instance.currentGameType, 0);
		// The one-argument GetComponentInChildren skips inactive children. The game-over variants
		// pass true so the label is found even inside an inactive hierarchy.
		tryTextButton.GetComponentInChildren<Text>().text = "Off";
		isClickTryButton = false;
		// Only the two restart methods set isReStart. The difficulty buttons and the game-over
		// new-game button leave it unchanged.
		GlobalValue.isReStart = true;
		// Only classic and advance modes are handled. Any other mode leaves the old board and
		// creates none, but the dialog still closes.
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				// Destroys the copy owned by the main-menu manager as well as the local one, so a
				// board started from the menu is also replaced.
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
			// The new board is named "ClassicMode"; the advance branch uses "AdvanceMode".
			_classicMode = Instantiate(classicMode);
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
			_advanceMode = Instantiate(advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
		newGameUI.SetActive(false);
	}

	/// <summary>
	/// 游戏结束界面"重新开始"按钮点击方法事件
	/// </summary>
	public void ClickRestartBtnInGameoverUI()//游戏结束界面，点击重新开始按钮事件
	{
		// Restart from the game-over panel. It matches the dialog restart but also resets the time
		// scale and swaps the panels.
		SoundManager.Instance.buttonSource.Play();
		// Sets Time.timeScale back to 1 before the new board is created, so it runs at normal
		// speed.
		Time.timeScale = 1;
		PlayerPrefs.SetInt(InitNumManager.Instance.currentGameType, 0);
		tryTextButton.GetComponentInChildren<Text>(true).text = "Off";
		isClickTryButton = false;
		GlobalValue.isReStart = true;
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
			_classicMode = Instantiate(classicMode);
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
			_advanceMode = Instantiate(advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
		// The game-over panel closes and the board screen shows. The dialog restart only hides
		// newGameUI.
		gameOverUI.SetActive(false);
		gameUI.SetActive(true);
	}

	/// <summary>
	/// 新游戏界面“退出“按钮的点击方法事件
	/// </summary>
	public void ClickExitBtnInNewGameUI()//点击 退出 按钮事件
	{
		SoundManager.Instance.buttonSource.Play();
		// Leaving the dialog only resumes the timer and hides it; the board is not touched.
		TimeController.instance.isPauseTime = false;
		newGameUI.SetActive(false);
	}

	/// <summary>
	/// 游戏界面“新游戏”按钮点击方法事件
	/// </summary>
	public void ClickNewGameBtnInGameUI()//点击游戏ui中的 新游戏 按钮
	{
		SoundManager.Instance.buttonSource.Play();
		// Pauses the timer before the dialog and an interstitial ad show. Exiting the dialog
		// resumes it.
		TimeController.instance.isPauseTime = true;
		newGameUI.SetActive(true);
		AdsManager.instance.ShowADInter();//显示插屏广告
		print("inter showed");
	}

	/// <summary>
	/// 游戏结束界面“新游戏”按钮点击方法事件
	/// </summary>
	public void ClickNewGameBtnInGameOverUI()//游戏结束界面点击 新游戏 按钮
	{
		// New game from game over: the same rebuild as restart, but isReStart and the difficulty
		// stay unchanged, and the time scale is not reset.
		SoundManager.Instance.buttonSource.Play();
		PlayerPrefs.SetInt(InitNumManager.Instance.currentGameType, 0);
		tryTextButton.GetComponentInChildren<Text>(true).text = "Off";
		isClickTryButton = false;
		gameOverUI.SetActive(false);
		gameUI.SetActive(true);
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
			_classicMode = Instantiate(classicMode);
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
			_advanceMode = Instantiate(advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
	}

	/// <summary>
	/// 新游戏界面"简单"按钮点击方法事件
	/// </summary>
	public void ClickEasyBtnInNewGameUI()
	{
		// Starts a new easy board. The medium and hard buttons repeat this with only the
		// difficulty value changed.
		SoundManager.Instance.buttonSource.Play();
		PlayerPrefs.SetInt(InitNumManager.Instance.currentGameType, 0);
		// The difficulty is set before the board is instantiated, so anything the prefab reads on
		// creation already sees the new value.
		GlobalValue.gameDiffculty = GlobalValue.GameDiffculty.easy;
		tryTextButton.GetComponentInChildren<Text>().text = "Off";
		isClickTryButton = false;
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
			_classicMode = Instantiate(classicMode);
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
			_advanceMode = Instantiate(advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
		// Closes the dialog and resets Time.timeScale. The TimeController pause flag set when the
		// dialog opened is not cleared here.
		newGameUI.SetActive(false);
		gameUI.SetActive(true);
		Time.timeScale = 1;
	}

	/// <summary>
	/// ewGameUI游戏界面"普通"按钮点击方法事件
	/// </summary>
	public void ClickMediumBtnInNewGameUI()
	{
		SoundManager.Instance.buttonSource.Play();
		PlayerPrefs.SetInt(InitNumManager.Instance.currentGameType, 0);
		tryTextButton.GetComponentInChildren<Text>().text = "Off";
		isClickTryButton = false;
		// Unlike the easy button, the medium button sets difficulty after the pencil reset, but
		// still before the board is instantiated, so the result is the same.
		GlobalValue.gameDiffculty = GlobalValue.GameDiffculty.medium;
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
			_classicMode = Instantiate(classicMode);
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
			_advanceMode = Instantiate(advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
		newGameUI.SetActive(false);
		gameUI.SetActive(true);
		Time.timeScale = 1;
	}

	/// <summary>
	/// ewGameUI游戏界面"困难"按钮点击方法事件
	/// </summary>
	public void ClickHardBtnInNewGameUI()
	{
		SoundManager.Instance.buttonSource.Play();
		PlayerPrefs.SetInt(InitNumManager.Instance.currentGameType, 0);
		tryTextButton.GetComponentInChildren<Text>().text = "Off";
		isClickTryButton = false;
		// Hard difficulty. In advance mode this also picks the five-per-row pencil-mark layout
		// used by the digit buttons.
		GlobalValue.gameDiffculty = GlobalValue.GameDiffculty.hard;
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
			_classicMode = Instantiate(classicMode);
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
			_advanceMode = Instantiate(advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
		newGameUI.SetActive(false);
		gameUI.SetActive(true);
		Time.timeScale = 1;
	}

	/// <summary>
	/// ewGameUI游戏界面"退出"按钮点击方法事件
	/// </summary>
	public void ClickHomeBtnInNewGameUI()
	{
		// Home from the dialog: destroys the board without replacing it and returns to the start
		// screen. Nothing is written under currentGameType here.
		SoundManager.Instance.buttonSource.Play();
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
		}
		// Resets pencil mode after the board is gone, so the next board starts with it off.
		tryTextButton.GetComponentInChildren<Text>().text = "Off";
		isClickTryButton = false;
		newGameUI.SetActive(false);
		gameUI.SetActive(false);
		gameStartUI.SetActive(true);
	}

	/// <summary>
	/// 游戏暂停界面"退出"按钮点击方法事件
	/// </summary>
	public void ClickHomeBtnInPauseUI()
	{
		// Home from the pause panel. It matches the dialog home but resets the time scale first
		// and closes pauseUI instead of newGameUI.
		SoundManager.Instance.buttonSource.Play();
		Time.timeScale = 1;
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			if (ButtonManagerOfMain.instance._classicMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._classicMode);
			}
			if (_classicMode != null)
			{
				Destroy(_classicMode);
			}
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			if (ButtonManagerOfMain.instance._advanceMode != null)
			{
				Destroy(ButtonManagerOfMain.instance._advanceMode);
			}
			if (_advanceMode != null)
			{
				Destroy(_advanceMode);
			}
		}
		tryTextButton.GetComponentInChildren<Text>().text = "Off";
		isClickTryButton = false;
		pauseUI.SetActive(false);
		gameUI.SetActive(false);
		gameStartUI.SetActive(true);
	}

	public void ClickPauseBtnInGameUI()
	{
		SoundManager.Instance.buttonSource.Play();
		// Pauses through TimeController rather than Time.timeScale, then shows the pause panel and
		// an interstitial ad.
		TimeController.instance.isPauseTime = true;
		pauseUI.SetActive(true);
		AdsManager.instance.ShowADInter();//显示插屏广告
		print("inter showed");
	}

	public void ClickResumeBtnInPauseUI()
	{
		SoundManager.Instance.buttonSource.Play();
		// Clears the TimeController pause flag that ClickPauseBtnInGameUI set.
		TimeController.instance.isPauseTime = false;
		pauseUI.SetActive(false);
	}


	/// <summary>
	/// Builds a new dictionary with the same int keys and values. Later edits to either one do not
	/// affect the other. An empty input gives an empty result; a null input throws when enumerated.
	/// </summary>
	public Dictionary<int, int> ReturnNewDictionary(Dictionary<int, int> originalDic)
	{
		Dictionary<int, int> newDic = new Dictionary<int, int>();
		foreach (KeyValuePair<int, int> keyValue in originalDic)
		{
			newDic.Add(keyValue.Key, keyValue.Value);
		}
		return newDic;
	}

	/// <summary>
	/// Copies the keys, but each value is the same List instance as in the source. Adding to or
	/// removing from a list through the copy also changes the original.
	/// </summary>
	public Dictionary<int, List<int>> ReturnNewListDictionary(Dictionary<int, List<int>> originalDic)
	{
		Dictionary<int, List<int>> newDic = new Dictionary<int, List<int>>();
		foreach (KeyValuePair<int, List<int>> keyValue in originalDic)
		{
			newDic.Add(keyValue.Key, keyValue.Value);
		}
		return newDic;
	}

	/// <summary>
	/// 棋盘游戏界面“撤销“按钮的点击方法事件
	/// </summary>
	public void ClickRevokeButton()
	{
		// Acts only when exactly one touch is active. With no touches, such as mouse input, the
		// tap is ignored without a sound.
		if (Input.touches.Length == 1)
		{
			// Needs at least two snapshots, because the newest snapshot is the current state and
			// the search for a state to restore starts one below it.
			if (GameController.instance.chessdata.saveShowGridNumList.Count > 1)
			{
				SoundManager.Instance.revokeSource.Play();
				int index = -1;
				int clickGridIndex = -1;

				// Walks back from the second-newest snapshot and skips those blanked to null by
				// ClickTipsBtn. For example, with four snapshots [s0, s1, null, s3], it checks i=2
				// (null) and then i=1, so index becomes 1.
				for (int i = GameController.instance.chessdata.saveShowGridNumList.Count - 2; i >= 0; i--)
				{
					if (GameController.instance.chessdata.saveShowGridNumList[i] != null)
					{
						index = i;
						print("index is : " + index);
						break;
					}
				}

				// Finds the newest non-null clicked-cell entry. Unlike the snapshot search, this
				// one starts from the very last entry.
				for (int i = GameController.instance.chessdata.clickGridIdlist.Count - 1; i >= 0; i--)
				{
					if (GameController.instance.chessdata.clickGridIdlist[i] != null)
					{
						clickGridIndex = i;
						print("ClickedGridIndex is : " + clickGridIndex);
						break;
					}
				}

				// _showGridNumDic and TempListForshowGridNumDic each get their own copy, so later
				// input cannot alter the stored snapshot or each other.
				GameController.instance._showGridNumDic = ReturnNewDictionary(GameController.instance.chessdata.saveShowGridNumList[index]);
				GameController.instance.TempListForshowGridNumDic = ReturnNewDictionary(GameController.instance.chessdata.saveShowGridNumList[index]);

				// The pencil-mark dictionary is assigned directly, without a copy, so
				// GameController works on the stored snapshot object itself.
				GameController.instance.showGridTryNumDic = GameController.instance.chessdata.saveShowGridTryNumDic[index];

				GameController.instance.currentClickedGrid = GameController.instance.chessdata.clickGridIdlist[clickGridIndex];

				// Hands the restored pencil marks and then the restored values to GameController's
				// update methods, before the background and red-number refresh run on the restored
				// cell.
				GameController.instance.UpdateGridTryNumDic(GameController.instance.showGridTryNumDic);
				GameController.instance.UpdateGridNumDic(GameController.instance._showGridNumDic);

				GameController.instance.BgChange(GameController.instance.currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
				GameController.instance.UpdateRedNumList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);

				print("----------- GameController.instance.chessdata.clickGridIdlist.Count is : " + GameController.instance.chessdata.clickGridIdlist.Count);

				// Removes every snapshot above the restored one, from the top down so each
				// RemoveAt index stays valid. For example, with a count of 4 and index 1, it
				// removes 3 and then 2, leaving two snapshots with s1 as the newest. The
				// clicked-cell and pencil lists are cut at the same indices.
				if (index >= 0)
				{
					for (int i = GameController.instance.chessdata.saveShowGridNumList.Count - 1; i > index; i--)
					{
						GameController.instance.chessdata.clickGridIdlist.RemoveAt(i);
						GameController.instance.chessdata.saveShowGridNumList.RemoveAt(i);
						GameController.instance.chessdata.saveShowGridTryNumDic.RemoveAt(i);
					}
				}

				print("----------- GameController.instance.chessdata.clickGridIdlist.Count is : " + GameController.instance.chessdata.clickGridIdlist.Count);

				print("GameController.instance.chessdata.clickGridIdlist[0] is : " + GameController.instance.chessdata.clickGridIdlist[0].name);

				print("current clicked grid is : " + GameController.instance.currentClickedGrid.name);

				// Removes every recorded step value at or above the restored index from each
				// cell's list, walking backwards so RemoveAt does not skip entries. For example,
				// steps [0, 2, 3] with index 2 become [0]. The loop reads StepDictionary[0] up to
				// [Count-1], so its keys must run from 0 without gaps.
				for (int i = 0; i < GameController.instance.StepDictionary.Count; i++)
				{
					for (int j = GameController.instance.StepDictionary[i].Count - 1; j >= 0; j--)
					{
						if (GameController.instance.StepDictionary[i][j] >= index)
						{
							GameController.instance.StepDictionary[i].RemoveAt(j);
						}
					}
				}

				// Saves the board, tips and pencil data only after the lists are trimmed, so what
				// is stored matches the restored state.
				GameController.instance.SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
				GameController.instance.SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
				GameController.instance.SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);
			}
			else
			{
				// With fewer than two snapshots there is nothing to undo, so only the false-click
				// sound plays.
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 1按钮点击方法事件
	/// </summary>
	public void Click1Button()//1按钮按键事件
	{
		// Writes digit 1 to the selected cell, or in pencil mode toggles a 1 mark. Click2Button to
		// Click9Button repeat this with their own digit and mark slot.
		isClickNumBtn = true;
		int index = 1;   //设置数字为1
		// Requires exactly one touch and a selected cell. Otherwise it returns silently.
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			// Cells tagged "showNum" (given numbers, and cells filled by ClickTipsBtn) reject the
			// digit with the false-click sound.
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				// The cell's GameObject name must be its integer id. int.Parse throws on any other
				// name, and the id also indexes _tryNumObjs, gridNumList and StepDictionary.
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					// Normal mode first removes every pencil mark in the cell, slots 0 to
					// chessSize-1, so _tryNumObjs needs at least chessSize columns.
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							// Destroy only takes effect at the end of the frame. Setting the text
							// to "-1" first means code reading these marks later in the same frame
							// sees them as empty.
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					// Tapping the digit already in the cell clears it: the text becomes " " and
					// _showGridNumDic holds -1. Tapping any other digit writes the new one.
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						// The number is tinted (0.57, 0.34, 0) in 0–1 RGB through
						// GridCenter.gridNumList[id], which must hold the same cell as the current
						// grid's child 0 for the tint to land on the written number.
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				else if (ButtonManager.instance.isClickTryButton)
				{
					// Pencil mode first clears the cell's value to " " and -1, so a cell never
					// shows a value and marks at the same time.
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					// Slot [id, 0] belongs to digit 1. An empty slot gets a new mark; a filled one
					// is destroyed, so a second tap removes the mark.
					if (_tryNumObjs[id, 0] == null)
					{
						_tryNumObjs[id, 0] = Instantiate(tryNumObj);
						_tryNumObjs[id, 0].name = "TryNum";
						_tryNumObjs[id, 0].GetComponentInChildren<TextMesh>().text = "1";
						// Marks are parented under the cell's child 3. ClickDeleteButton checks
						// that child's childCount to decide whether any marks exist.
						_tryNumObjs[id, 0].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							// Classic layout is three marks per row, left to right, with rows
							// going downward; row feeds x and column feeds y. For digit 1: row 0,
							// column 0 gives (-0.4, 0.4), the top-left.
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							// In advance hard mode, five marks sit per row 0.225 apart, with rows
							// going upward from y -0.4. For digit 1 this gives (-0.45, -0.4).
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								// Other advance difficulties use four marks per row 0.3 apart,
								// also starting at (-0.45, -0.4) for digit 1.
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 0] != null)
					{
						_tryNumObjs[id, 0].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 0]);
					}
				}
				// Records the current snapshot count for this cell, in both modes. ClickTipsBtn
				// uses each recorded value as an index into the snapshot lists, and
				// ClickRevokeButton drops values at or above the restored index.
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
				
			}
			else
			{
				// Tap on a locked "showNum" cell: false-click sound, and no step is recorded.
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 2按钮点击方法事件
	/// </summary>
	public void Click2Button()//2按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 2 uses mark slot [id, 1]. Its position is (0, 0.4) in classic, (-0.225, -0.4) in
		// hard advance and (-0.15, -0.4) in other advance.
		int index = 2;  //设置数字为2
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				// isClickTryButton does not change in the branch above, so at most one of the two
				// branches runs.
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 1] == null)
					{
						_tryNumObjs[id, 1] = Instantiate(tryNumObj);
						_tryNumObjs[id, 1].name = "TryNum";
						_tryNumObjs[id, 1].GetComponentInChildren<TextMesh>().text = "2";
						_tryNumObjs[id, 1].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							// For digit 2: row = 1 % 3 = 1 and column = 1 / 3 = 0, giving (-0.4 +
							// 0.4, 0.4) = (0, 0.4), the top-middle.
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 1] != null)
					{
						_tryNumObjs[id, 1].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 1]);
					}
				}
				// Same step record as in Click1Button, taken whether a value or a mark changed.
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);//更新保存step field 到dictionary
				
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 3按钮点击方法事件
	/// </summary>
	public void Click3Button()//3按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 3 uses slot [id, 2]. Its position is (0.4, 0.4) in classic, (0, -0.4) in hard
		// advance and (0.15, -0.4) in other advance.
		int index = 3;   //设置数字为3
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 2] == null)
					{
						_tryNumObjs[id, 2] = Instantiate(tryNumObj);
						_tryNumObjs[id, 2].name = "TryNum";
						_tryNumObjs[id, 2].GetComponentInChildren<TextMesh>().text = "3";
						_tryNumObjs[id, 2].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							// For digit 3: row 2 and column 0 give the top-right mark at (0.4,
							// 0.4).
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								// For digit 3 in hard mode: row 2 gives x = -0.45 + 0.45 = 0,
								// still on the first row at y -0.4.
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 2] != null)
					{
						_tryNumObjs[id, 2].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 2]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);

			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 4按钮点击方法事件
	/// </summary>
	public void Click4Button()//4按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 4 uses slot [id, 3]. In classic it starts the second row, at (-0.4, 0).
		int index = 4;    //设置数字为4
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 3] == null)
					{
						_tryNumObjs[id, 3] = Instantiate(tryNumObj);
						_tryNumObjs[id, 3].name = "TryNum";
						_tryNumObjs[id, 3].GetComponentInChildren<TextMesh>().text = "4";
						_tryNumObjs[id, 3].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							// For digit 4: row = 3 % 3 = 0 and column = 3 / 3 = 1, giving (-0.4,
							// 0.4 - 0.4) = (-0.4, 0).
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								// For digit 4 in hard mode: row 3 gives x = -0.45 + 0.675 = 0.225
								// at y -0.4.
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								// For digit 4 in other advance modes: row 3 gives x = -0.45 + 0.9
								// = 0.45, the last slot of the first row.
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 3] != null)
					{
						_tryNumObjs[id, 3].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 3]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
				
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 5按钮点击方法事件
	/// </summary>
	public void Click5Button()//5按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 5 uses slot [id, 4]. In classic it lands in the centre, at (0, 0).
		int index = 5;    //设置数字为5
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 4] == null)
					{
						_tryNumObjs[id, 4] = Instantiate(tryNumObj);
						_tryNumObjs[id, 4].name = "TryNum";
						_tryNumObjs[id, 4].GetComponentInChildren<TextMesh>().text = "5";
						_tryNumObjs[id, 4].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								// For digit 5 in hard mode: row 4 gives x 0.45, which fills the
								// first row of five.
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								// For digit 5 in other advance modes: row 0 and column 1 give
								// (-0.45, 0), the start of the second row.
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 4] != null)
					{
						_tryNumObjs[id, 4].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 4]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
				
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 6按钮按钮点击方法事件
	/// </summary>
	public void Click6Button()//6按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 6 uses slot [id, 5]. Its position is (0.4, 0) in classic, (-0.45, 0) in hard
		// advance and (-0.15, 0) in other advance.
		int index = 6;    //设置数字为6
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 5] == null)
					{
						_tryNumObjs[id, 5] = Instantiate(tryNumObj);
						_tryNumObjs[id, 5].name = "TryNum";
						_tryNumObjs[id, 5].GetComponentInChildren<TextMesh>().text = "6";
						_tryNumObjs[id, 5].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								// For digit 6 in hard mode: 5 % 5 = 0 and 5 / 5 = 1 start the
								// second row at (-0.45, 0).
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 5] != null)
					{
						_tryNumObjs[id, 5].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 5]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 7按钮点击方法事件
	/// </summary>
	public void Click7Button()//7按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 7 uses slot [id, 6]. In classic it starts the bottom row, at (-0.4, -0.4).
		int index = 7;    //设置数字为7
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 6] == null)
					{
						_tryNumObjs[id, 6] = Instantiate(tryNumObj);
						_tryNumObjs[id, 6].name = "TryNum";
						_tryNumObjs[id, 6].GetComponentInChildren<TextMesh>().text = "7";
						_tryNumObjs[id, 6].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							// For digit 7: row = 6 % 3 = 0 and column = 6 / 3 = 2, giving y = 0.4
							// - 0.8 = -0.4.
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								// For digit 7 in other advance modes: row 2 and column 1 give
								// (0.15, 0).
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 6] != null)
					{
						_tryNumObjs[id, 6].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 6]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);

			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 8按钮点击方法事件
	/// </summary>
	public void Click8Button()//8按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 8 uses slot [id, 7]. Its position is (0, -0.4) in classic, (0, 0) in hard advance
		// and (0.45, 0) in other advance.
		int index = 8;    //设置数字为8
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 7] == null)
					{
						_tryNumObjs[id, 7] = Instantiate(tryNumObj);
						_tryNumObjs[id, 7].name = "TryNum";
						_tryNumObjs[id, 7].GetComponentInChildren<TextMesh>().text = "8";
						_tryNumObjs[id, 7].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								// For digit 8 in hard mode: row 2 and column 1 give (-0.45 + 0.45,
								// 0) = (0, 0).
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 7] != null)
					{
						_tryNumObjs[id, 7].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 7]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 9按钮点击方法事件
	/// </summary>
	public void Click9Button()//9按钮按键事件
	{
		isClickNumBtn = true;
		// Digit 9 uses slot [id, 8], the highest slot any button writes. The normal-mode clearing
		// loop reaches chessSize-1, so both limits bound the array's second dimension.
		int index = 9;    //设置数字为9
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.writeSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				if (!ButtonManager.instance.isClickTryButton)
				{
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text == index.ToString())//如果当前点击的格子中的文字和要显示的数字相同时
					{
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
						GameController.instance._showGridNumDic[id] = -1;
					}
					else//如果当前点击的格子中的文字和要显示的数字不相同时
					{
						GridCenter.Instance.gridNumList[id].GetComponentInChildren<TextMesh>().color = new Color(0.57f, 0.34f, 0f, 1f);//把当前格子的数字显示为橘红色
						GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = index.ToString();//当前点击的格子中的文字显示为要显示的数字
						GameController.instance._showGridNumDic[id] = index;
					}
				}
				if (ButtonManager.instance.isClickTryButton)
				{
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
					if (_tryNumObjs[id, 8] == null)
					{
						_tryNumObjs[id, 8] = Instantiate(tryNumObj);
						_tryNumObjs[id, 8].name = "TryNum";
						_tryNumObjs[id, 8].GetComponentInChildren<TextMesh>().text = "9";
						_tryNumObjs[id, 8].transform.SetParent(GameController.instance.currentClickedGrid.transform.GetChild(3).transform);
						if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
						{
							// For digit 9: row 2 and column 2 give the bottom-right mark at (0.4,
							// -0.4).
							var row = (index - 1) % 3;
							var column = (index - 1) / 3;
							_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.4f + row * 0.4f, 0.4f - column * 0.4f);
						}
						else
						{
							if (GlobalValue.gameDiffculty == GlobalValue.GameDiffculty.hard)
							{
								var row = (index - 1) % 5;
								var column = (index - 1) / 5;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.225f, -0.4f + column * 0.4f);
							}
							else
							{
								// For digit 9 in other advance modes: row = 8 % 4 = 0 and column =
								// 8 / 4 = 2 start a third row at (-0.45, 0.4).
								var row = (index - 1) % 4;
								var column = (index - 1) / 4;
								_tryNumObjs[id, index - 1].transform.localPosition = new Vector2(-0.45f + row * 0.3f, -0.4f + column * 0.4f);
							}
						}
					}
					else if (_tryNumObjs[id, 8] != null)
					{
						_tryNumObjs[id, 8].GetComponent<TextMesh>().text = "-1";
						Destroy(_tryNumObjs[id, 8]);
					}
				}
				GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// “擦除”按钮点击方法事件
	/// </summary>
	public void ClickDeleteButton()//“擦除”按钮事件
	{
		// Erase uses the same one-touch and selected-cell guard as the digit buttons.
		if (Input.touches.Length == 1 && GameController.instance.currentClickedGrid != null)//判断用户是否连续点击了按钮，和是否选中了方格
		{
			if (GameController.instance.currentClickedGrid.transform.tag != "showNum")//当选中方格的tag不是"showNum"的时候
			{
				SoundManager.Instance.deleteSource.Play();
				int id = int.Parse(GameController.instance.currentClickedGrid.transform.name);//查询当前点击格子的id
				// A cell with no value holds " ", so the value is only cleared, and -1 written to
				// _showGridNumDic, when something is shown.
				if (GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text != " ")//判断当前点击的格子中的文字是否为" "
				{
					isClickDeleteBtn = true;
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = " ";//把当前点击格子中的文字置为空
					GameController.instance._showGridNumDic[id] = -1;
				}
				// Marks are cleared only if the cell's child 3 has children, and then every slot
				// from 0 to chessSize-1 is checked.
				if (GameController.instance.currentClickedGrid.transform.GetChild(3).transform.childCount != 0)
				{
					isClickDeleteBtn = true;
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							// Set to "-1" before the deferred Destroy, as in the digit buttons.
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
				}
				// The step is recorded only when something was removed, as only then is a snapshot added.
				if (isClickDeleteBtn)
				{
					GameController.instance.StepDictionary[id].Add(GameController.instance.chessdata.saveShowGridNumList.Count);
				}
			}
			else
			{
				SoundManager.Instance.falseClickSource.Play();
			}
		}
	}

	/// <summary>
	/// 试按钮点击方法事件
	/// </summary>
	public void ClickTryButton()//“试”按钮事件
	{
		// The try button requires a single touch. The sound plays even if nothing then changes.
		if (Input.touches.Length == 1)
		{
			SoundManager.Instance.trySource.Play();
			if (!isClickTryButton)
			{
				// Pencil mode turns on only with a cell selected. With none, the flag and label
				// stay unchanged.
				if (GameController.instance.currentClickedGrid != null)
				{
					if (GameController.instance.currentClickedGrid.transform.tag != "showNum")
					{
						// The selected cell's sprite becomes spriteStatus[3] in pencil mode and
						// spriteStatus[1] when it is turned off, so that list needs at least four
						// entries. Locked "showNum" cells keep their sprite.
						GameController.instance.currentClickedGrid.GetComponent<SpriteRenderer>().sprite = GameController.instance.spriteStatus[3];
					}
					tryTextButton.transform.GetChild(0).GetComponent<Text>().text = "On";
					isClickTryButton = true;
				}
			}
			else if (isClickTryButton && GameController.instance.currentClickedGrid != null)
			{
				if (GameController.instance.currentClickedGrid.transform.tag != "showNum")
				{
					GameController.instance.currentClickedGrid.GetComponent<SpriteRenderer>().sprite = GameController.instance.spriteStatus[1];
				}
				tryTextButton.transform.GetChild(0).GetComponent<Text>().text = "Off";
				isClickTryButton = false;
			}
		}
	}


	/// <summary>
	/// Shows either the ready state (button enabled, movieBG on) or a mm:ss countdown, based on the
	/// seconds stored under "videoTime" and the videoTime cooldown.
	/// </summary>
	void ShowVideoTime()
	{
		// GetInt returns 0 for a missing key, so until the first rewarded video nothing changes
		// and the UI keeps its scene state.
		if (PlayerPrefs.GetInt("videoTime") == 0)
		{
			return;
		}
		// The comparison is strictly greater, so at exactly the cooldown boundary the else branch
		// still runs and shows "00:00".
		if (GetSecFrom2015() > PlayerPrefs.GetInt("videoTime") + videoTime)
		{
			if (!movieBG.gameObject.activeSelf)
			{
				movieButton.interactable = true;
				movieBG.SetActive(true);
				timeText.gameObject.SetActive(false);
			}
		}
		else
		{
			// Seconds since the last reward. For example, with the stored time at 1000 and now at
			// 1100: currentTime is 100, deltaMin = (180 - 100) / 60 = 1, deltaSec = 80 - 60 = 20.
			int currentTime = GetSecFrom2015() - PlayerPrefs.GetInt("videoTime");
			int deltaMin = (videoTime - currentTime) / 60;
			int deltaSec = videoTime - currentTime - deltaMin * 60;
			// The UI is swapped only on entering countdown, while the text below updates every
			// frame.
			if (!timeText.gameObject.activeSelf)
			{
				movieButton.interactable = false;
				timeText.gameObject.SetActive(true);
				movieBG.SetActive(false);
			}
			// D2 pads each part to two digits, so the example gives "01:20".
			timeText.GetComponent<Text>().text = string.Format("{0:D2}:{1:D2}", deltaMin, deltaSec);
		}
	}

	/// <summary>
	/// 获取自2015年起到现在的时间的秒数
	/// </summary>
	/// <returns></returns>
	int GetSecFrom2015()
	{
		// Fixed start point for the stored timestamps. It uses the local clock, so changing the
		// device time moves the cooldown.
		DateTime zeroTime = new DateTime(2015, 1, 1, 0, 0, 0);

		// A tick is 100 ns, so dividing by 10000 gives milliseconds and the next division gives
		// whole seconds. One day is 864,000,000,000 ticks, which gives 86,400.
		long currentDistince = (DateTime.Now.Ticks - zeroTime.Ticks) / 10000;
		return (int)(currentDistince / 1000);
	}

	public void VideoCallBack()
	{
		// Reward for a finished video: adds 2 hint credits, refreshes the main menu counter and
		// stores the current second, which starts the cooldown ShowVideoTime displays.
		int currentCount = PlayerPrefs.GetInt("TipsCount");
		currentCount += 2;
		PlayerPrefs.SetInt("TipsCount", currentCount);
		ButtonManagerOfMain.instance.tipsCountText.text = PlayerPrefs.GetInt("TipsCount").ToString();
		// Writing a non-zero time here is what makes ShowVideoTime stop returning early.
		PlayerPrefs.SetInt("videoTime", GetSecFrom2015());
		TimeController.instance.isPauseTime = false;
		purchaseUI.SetActive(false);
		print("video call back succeed");
	}

	/// <summary>
	/// Shows the same pop-up text that VideoFailedCallBack uses, without hiding the loading
	/// indicator.
	/// </summary>
	public void ShowFailedWords()
	{
		BuyUICallback.instance.PopTip("没有视频资源");
	}

	/// <summary>
	/// Set as the video failure callback by ClickWatchVideoBtn. It shows the pop-up and hides the
	/// loading indicator, and the purchase panel stays open.
	/// </summary>
	public void VideoFailedCallBack()
	{
		BuyUICallback.instance.PopTip("没有视频资源");
		BuyUICallback.instance.LoadingInactive();
		print("video call back failed");
	}


	/// <summary>
	/// Purchase reward: adds 10 hint credits, refreshes the counter, hides loading and closes the
	/// purchase panel with the timer resumed.
	/// </summary>
	public void PurchaseCallBack()
	{
		int currentCount = PlayerPrefs.GetInt("TipsCount");
		currentCount += 10;
		PlayerPrefs.SetInt("TipsCount", currentCount);
		ButtonManagerOfMain.instance.tipsCountText.text = PlayerPrefs.GetInt("TipsCount").ToString();
		BuyUICallback.instance.LoadingInactive();
		TimeController.instance.isPauseTime = false;
		purchaseUI.SetActive(false);
		print("purchase call back succeed");
	}


	public void ClickWatchVideoBtn()
	{
		SoundManager.Instance.buttonSource.Play();
		// Starts the video and then registers this manager's reward and failure callbacks on
		// VideoAD.
		VideoAD.instance.ShowADVideo();
		VideoAD.instance.SetRewardCallback(VideoCallBack);
		VideoAD.instance.SetFailCallback(VideoFailedCallBack);
	}

	public void ClickPurchaseBtn()
	{
		SoundManager.Instance.buttonSource.Play();
		// The purchase result is expected to arrive through PurchaseCallBack, which adds the
		// credits.
		IAP.instance.BuyTipsItem();
	}
	/// <summary>
	/// “提示”按钮点击方法事件
	/// </summary>
	public void ClickTipsBtn()//“提示”按钮事件
	{
		// A hint fills the selected cell with its answer, locks it, and rewrites the undo history
		// so that undo cannot remove it.
		if (Input.touches.Length == 1)
		{
			// Credit is checked first. The decrement is held in a local and saved only if a usable
			// cell is selected, so a rejected tap costs nothing.
			if (PlayerPrefs.GetInt("TipsCount") > 0)
			{
				isClickTipsBtn = true;
				int currentCount = PlayerPrefs.GetInt("TipsCount");
				--currentCount;
				if (GameController.instance.currentClickedGrid != null && GameController.instance.currentClickedGrid.tag != "showNum")
				{
					SoundManager.Instance.tipsSource.Play();
					int id = int.Parse(GameController.instance.currentClickedGrid.name);//查询当前点击格子的id
					// The answer comes from InitNumManager.answerList, which is indexed by the
					// same cell id parsed from the name.
					int num = InitNumManager.Instance.answerList[id];
					for (int i = 0; i < GridCenter.chessSize; i++)
					{
						if (_tryNumObjs[id, i] != null)
						{
							_tryNumObjs[id, i].GetComponent<TextMesh>().text = "-1";
							Destroy(_tryNumObjs[id, i]);
						}
					}
					// Removes the on-screen marks and has GameController clear the cell's entry in
					// the pencil dictionary.
					GameController.instance.showGridTryNumDic = GameController.instance.ClearChosenGridTryNumDic(GameController.instance.currentClickedGrid, GameController.instance.showGridTryNumDic);
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().text = InitNumManager.Instance.answerList[id].ToString();
					GameController.instance._showGridNumDic[id] = num;
					GameController.instance.TempListForshowGridNumDic[id] = num;
					InitNumManager.Instance.showNumList[id] = InitNumManager.Instance.answerList[id];
					// The "showNum" tag locks the cell: the digit, erase, try and hint handlers
					// all reject it from now on. The text turns black.
					GameController.instance.currentClickedGrid.tag = "showNum";
					GameController.instance.currentClickedGrid.transform.GetChild(0).GetComponent<TextMesh>().color = Color.black;
					PlayerPrefs.SetInt("TipsCount", currentCount);
					ButtonManagerOfMain.instance.tipsCountText.text = PlayerPrefs.GetInt("TipsCount").ToString();

					print("----------- before GameController.instance.chessdata.saveShowGridNumList count is : " + GameController.instance.chessdata.saveShowGridNumList.Count);
					// With at least two snapshots, every snapshot index recorded for this cell in
					// StepDictionary is set to null in all three chessdata lists.
					// ClickRevokeButton skips null snapshots, so undo cannot step back to a state
					// before the hint through this cell's edits.
					if (GameController.instance.chessdata.saveShowGridNumList.Count >= 2)
					{
						print("--------------StepDictionary[id].Count is : " + GameController.instance.StepDictionary[id].Count);
						for (int t = GameController.instance.StepDictionary[id].Count - 1; t >-1; t--)
						{
							print("--------------no."+t+" is  : " + GameController.instance.StepDictionary[id][t]);
							GameController.instance.chessdata.saveShowGridNumList[GameController.instance.StepDictionary[id][t]] = null;
							GameController.instance.chessdata.saveShowGridTryNumDic[GameController.instance.StepDictionary[id][t]] = null;
							GameController.instance.chessdata.clickGridIdlist[GameController.instance.StepDictionary[id][t]] = null;

						}
						print("----------- after GameController.instance.chessdata.saveShowGridNumList count is : " + GameController.instance.chessdata.saveShowGridNumList.Count);
					}

					// Writes the answer, plus a fresh chessSize-long list of -1 marks, into each
					// remaining snapshot. Restoring any earlier state then keeps the hinted number
					// and no marks for this cell.
					for (int s = 0; s < GameController.instance.chessdata.saveShowGridNumList.Count; s++)
					{
						if (GameController.instance.chessdata.saveShowGridNumList[s] != null)
						{
							List<int> numlist = new List<int>();
							for (int i = 0; i < GridCenter.chessSize; i++)
							{
								numlist.Add(-1);
							}
							GameController.instance.chessdata.saveShowGridNumList[s][id] = num;
							GameController.instance.chessdata.saveShowGridTryNumDic[s][id] = numlist;
						}
					}
					// Saves the board, tips and pencil data after the history rewrite, the same
					// three saves undo performs.
					GameController.instance.SaveChessData(InitNumManager.Instance.currentSavedPathName, InitNumManager.Instance.currentGameType, InitNumManager.Instance.CurrentNumData);
					GameController.instance.SaveTipsData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TipsData", InitNumManager.Instance.CurrentTipsNumData);
					GameController.instance.SaveTryNumData(GlobalValue.gameMode, GlobalValue.gameDiffculty, "TryNumData", InitNumManager.Instance.CurrentTryNumData);

					List<int> theSame = GameController.instance.GetTheSameNumInRedColorList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);//获取最后一个被填数字的相同数字的棋格Id列表

					// Each of the row, column and square checks receives the same theSame list.
					// The square flash runs as a coroutine on this component, so deactivating this
					// object stops it.
					if (GameController.instance.needToFlashRowGrid(GameController.instance.currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, theSame))
					{
						GameController.instance.FlashRowGrid(GameController.instance.currentClickedGrid);//检测是否需要做行闪动
					}
					if (GameController.instance.needToFlashColumnGrid(GameController.instance.currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, theSame))
					{
						GameController.instance.FlashColumnGrid(GameController.instance.currentClickedGrid);//检测是否需要做列闪动
					}
					if (GameController.instance.needToFlashSquareGrid(GameController.instance.currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode, theSame))
					{
						StartCoroutine(GameController.instance.FlashSquareGrid(GameController.instance.currentClickedGrid)); //检测是否需要方格闪动
					}
					// The red-number list and the background are refreshed last, after the value
					// and tag are final.
					GameController.instance.UpdateRedNumList(InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);

					GameController.instance.BgChange(GameController.instance.currentClickedGrid, InitNumManager.Instance.squareDictionary, GlobalValue.gameMode);
				}
				else
				{
					SoundManager.Instance.falseClickSource.Play();
				}
			}
			else if (PlayerPrefs.GetInt("TipsCount") == 0)
			{
				SoundManager.Instance.buttonSource.Play();
				TimeController.instance.isPauseTime = true;
				purchaseUI.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Closing the purchase panel without buying resumes the timer that ClickTipsBtn paused.
	/// </summary>
	public void ClickCloseBtnInPurchaseUI()
	{
		SoundManager.Instance.buttonSource.Play();
		TimeController.instance.isPauseTime = false;
		purchaseUI.SetActive(false);
	}


}
