/*
 * Shares a localized line plus the store link through GPShare. A 0 from isChineseLanguage picks
 * the English text; any other value picks the Chinese one.
 */
using UnityEngine;
using UnityEngine.UI;
public class SocialShare : MonoBehaviour {

	public static SocialShare instance { get; private set; }
	void Awake(){
		instance = this;
	}

	public void SendShareMsg(string text, string url)
	{
		GPShare.instance.ShareToAndroid("My Share", text + url);
	}
	public void Share()
	{
		string strURL = "https://play.google.com/store/apps/details?id=com.zenbetix.logicsudoku";
		if (Common.instance.isChineseLanguage() == 0)
		{
			SendShareMsg("“Logic Sudoku”——Sudoku and KenKen Puzzle Game. ", strURL);
		}
		else
		{
			SendShareMsg("《逻辑数独》—结合了数独和肯肯的数字益智解谜游戏。", strURL);
		}
	}
}
