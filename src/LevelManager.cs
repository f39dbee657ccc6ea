/*
 * Detects a solved board and runs the end-of-game sequence. Update waits until the game has
 * started and the grid is built, then checks on each finished touch whether the shown numbers
 * match the answer list. On a match it pauses the timer, records play count, best time and total
 * time in PlayerPrefs, flashes the grid row by row, and schedules EndGame after the flash. EndGame
 * fills the result screen with formatted times, scales it in, shows an interstitial ad, clears the
 * saved progress and destroys the mode object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class LevelManager : MonoBehaviour {
	public Text difficultyText;
	public Text time_Text;
	public Text besttime_Text;

	public GameObject GameOverUI;
	public GameObject GameUI;

	public GameObject advMode;
	public GameObject clasMode;

	private static LevelManager mInstance;

	public static LevelManager instance{
		get{
			return mInstance;
		}
	}

	void Awake () {
		mInstance = this;
	}

	/// <summary>
	/// Formats seconds as hh:mm:ss. The middle field is minutes within the hour: for 3725 s, hour
	/// 1, minute 62-60 = 2, second 3725-3720 = 5, giving "01:02:05".
	/// </summary>
	public string GetTimeFormat(float _second)
	{
		int hour = (int)_second/60/60;
		int totalMinutes =(int)_second/60;
		int minute = (int)(_second/60.0f-hour*60);
		int second = (int)(_second - totalMinutes*60);
		return string.Format("{0:d2}:{1:d2}:{2:d2}", hour, minute, second);
	}

	//格子从左上开始渐变
	public IEnumerator FlashAllGrids(){
		int count = 0;
		// Each pass waits 0.045 s and then colours one row, so gridNumList is read row-major with
		// chessSize × chessSize entries.
		while(count != GridCenter.chessSize)
		{
			yield return new WaitForSeconds (0.045f);
			for (int j = 0; j < GridCenter.chessSize; j++) {  
				GridCenter.Instance.gridNumList [GridCenter.chessSize * count + j].GetComponent<SpriteRenderer> ().color = new Color (1f, 0.49f, 0.49f, 1f);
				// Each cell is set to pink and then tweened back to white over 0.3 s.
				GridCenter.Instance.gridNumList [GridCenter.chessSize * count + j].GetComponent<SpriteRenderer> ().DOColor (new Color (1f, 1f, 1f, 1f), 0.3f);
			}
			count++;
		}
	}

	//比较两个字典是否相等，不相等，继续游戏；相等，游戏结束
	public bool GetShowGridNumDic(Dictionary<int,int> gridNumDic, List<int>answerlist)	{
		// Keys 0 to Count-1 are looked up directly, so the dictionary needs consecutive keys from
		// 0 and answerlist at least as many entries; an empty dictionary returns true.
		for(int i = 0; i < gridNumDic.Count; i++){
			if(gridNumDic[i] != answerlist[i]){
				return false;//只要有一个点击覆盖失败，就返回false
			}
		}
		return true;
	}

	public void EndGame()
	{
		SoundManager.Instance.passSource.Play ();
		difficultyText.text = ButtonManagerOfMain.instance.difficultyBg.text;
		// EndGame runs after SavePlayedLevel, so this best time already includes the run just
		// finished.
		float bestTime = PlayerPrefs.GetFloat (InitNumManager.GetDiffcultyName (GlobalValue.gameMode, GlobalValue.gameDiffculty) + "BestTime");
		besttime_Text.text = GetTimeFormat(bestTime);
		time_Text.text = GetTimeFormat (TimeController.instance._second);
		GameOverUI.SetActive (true);
		GameOverUI.GetComponent<RectTransform>().localScale = new Vector3 (0, 1, 1);
		GameOverUI.GetComponent<RectTransform> ().DOScaleX (1, 1f);//文字动效
		GameUI.SetActive (false);

		AdsManager.instance.ShowADInter ();
		print ("inter showed");
		PlayerPrefs.SetInt (InitNumManager.Instance.currentGameType, 0);//游戏结束，清空存档的上一把游戏的进度
		print (InitNumManager.Instance.currentGameType + " is :" + PlayerPrefs.GetInt (InitNumManager.Instance.currentGameType));
		if (GlobalValue.gameMode == GlobalValue.GameMode.classic) {
			Destroy(GameObject.Find ("ClassicMode"));
		} else {
			Destroy(GameObject.Find ("AdvanceMode"));
		}

	}		

	//保存玩家数据
	public void SavePlayedLevel(GlobalValue.GameMode gamemode, GlobalValue.GameDiffculty diffculty){
		// Count, BestTime and Time keys all share the difficulty-name prefix, so each mode and
		// difficulty pair keeps separate stats.
		int count = PlayerPrefs.GetInt (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "Count");
		count++;
		PlayerPrefs.SetInt (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "Count", count);
		print ("count is : " + PlayerPrefs.GetInt (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "Count"));//测试是否加1正常
		//最短时间改变
		// With no stored best, bestTime reads as the 1000000000 that StaticManager also writes on reset.
		float bestTime = PlayerPrefs.GetFloat (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "BestTime", 1000000000);
		// Strictly less, so equalling the best time leaves the stored value unchanged.
		if (TimeController.instance._second < bestTime) {
			PlayerPrefs.SetFloat (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "BestTime", TimeController.instance._second);
		}
		print ("best time is : " + PlayerPrefs.GetFloat (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "BestTime"));
		//总时间改变
		float totalTime = PlayerPrefs.GetFloat (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "Time");
		totalTime += TimeController.instance._second;
		PlayerPrefs.SetFloat (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "Time", totalTime);
		print ("Time is : " + PlayerPrefs.GetFloat (InitNumManager.GetDiffcultyName (gamemode, diffculty) + "Time"));
	}

	void Update () {

		if (ButtonManagerOfMain.instance.startGame == false)
			return;
		if (GridCenter.Instance.isCreateGridDone == false)
			return;
		if (Input.touchCount == 0)
			return;
		
		// Only the first touch is checked, and only when it lifts, so the board is tested once per
		// tap.
		if (Input.GetTouch (0).phase == TouchPhase.Ended) {
		
			if (GetShowGridNumDic (GameController.instance._showGridNumDic, InitNumManager.Instance.answerList) == true) {
				TimeController.instance.isPauseTime = true;
				//保存玩家游戏数据
				SavePlayedLevel (GlobalValue.gameMode, GlobalValue.gameDiffculty);
				StartCoroutine (FlashAllGrids ());
				// The delay covers the row flashes plus the final tween: with chessSize 9, 9 ×
				// 0.045 + 0.5 = 0.905 s.
				Invoke ("EndGame", GridCenter.chessSize * 0.045f + 0.5f);
				ButtonManagerOfMain.instance.startGame = false;//保证不会在最后一个数字消失之前，误触发点击事件.
			}
		}
	}

}
