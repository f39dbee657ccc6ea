/*
 * Handles the start screen's buttons. Mode buttons store the mode in GlobalValue; difficulty
 * buttons store the difficulty and start a game by cloning the matching board from ButtonManager,
 * then swap the start screen for the game screen. The statistics button shows completed-level
 * counts for both modes. Awake publishes the component as instance.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 属性: 	开始界面按钮管理器
/// 
/// 功能:	1.开始界面按钮的点击方法事件  2.游戏界面共用的ui
/// 
/// </summary>
public class ButtonManagerOfMain : MonoBehaviour
{
	public GameObject[] GameBtns;

	public GameObject ResetStatisUI;

	public GameObject statisticsUI;

	[HideInInspector]
	public GameObject _classicMode;

	[HideInInspector]
	public GameObject _advanceMode;

	public GameObject advance;
	public GameObject classic;

	public Text difficultyBg;

	public GameObject gameGuidePanel;

	public Text hiddenLevelText;

	public Text mode_Text;

	public GameObject soundManager;
	public bool soundOn = true;
	public GameObject soundonBtn;
	public GameObject soundoffBtn;

	public bool startGame;
	public bool stopSetLevelText;

	public Text tipsCountText;

	private static ButtonManagerOfMain mInstance;
	/// <summary>
	/// Set in Awake, so it is null before any instance has woken and then refers to the last one to
	/// wake.
	/// </summary>
	public static ButtonManagerOfMain instance
	{
		get
		{
			return mInstance;
		}
	}

	private void Awake()
	{
		mInstance = this;
	}

	private void Start()
	{
		// PlayerPrefs.GetInt gives 0 when TipsCount was never saved.
		tipsCountText.text = PlayerPrefs.GetInt("TipsCount").ToString();
	}

	public void ClickClassicBtn()
	{
		SoundManager.Instance.buttonSource.Play();
		GlobalValue.gameMode = GlobalValue.GameMode.classic;
	}

	public void ClickAdvanceBtn()
	{
		SoundManager.Instance.buttonSource.Play();
		GlobalValue.gameMode = GlobalValue.GameMode.advance;
	}

	public void ClickEasyBtn()
	{
		GlobalValue.gameDiffculty = GlobalValue.GameDiffculty.easy;
		StartNewGame();
	}

	public void ClickMediumBtn()
	{
		GlobalValue.gameDiffculty = GlobalValue.GameDiffculty.medium;
		StartNewGame();
	}

	public void ClickHardBtn()
	{
		GlobalValue.gameDiffculty = GlobalValue.GameDiffculty.hard;
		StartNewGame();
	}

	void StartNewGame()
	{
		SoundManager.Instance.buttonSource.Play();
		// A mode must be chosen before a difficulty; with any other mode no board is made, but the
		// screens still switch.
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic)
		{
			_classicMode = Instantiate(ButtonManager.instance.classicMode);
			// The clone is renamed to drop Unity's "(Clone)" suffix, so it carries the board
			// prefab's name again.
			_classicMode.name = "ClassicMode";
		}
		else if (GlobalValue.gameMode == GlobalValue.GameMode.advance)
		{
			_advanceMode = Instantiate(ButtonManager.instance.advanceMode);
			_advanceMode.name = "AdvanceMode";
		}
		ButtonManager.instance.gameStartUI.SetActive(false);
		ButtonManager.instance.gameUI.SetActive(true);
	}

	public void ClickStatisticsBtn()
	{
		SoundManager.Instance.buttonSource.Play();
		statisticsUI.SetActive(true);
		StaticManager.instance.ShowFinishLevelCount(GlobalValue.GameMode.classic, StaticManager.instance.classicObjs, StaticManager.instance.clascompletedNums);
		StaticManager.instance.ShowFinishLevelCount(GlobalValue.GameMode.advance, StaticManager.instance.advanceObjs, StaticManager.instance.advcompletedNums);
	}
}
