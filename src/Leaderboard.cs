/*
 * Signs the player in to the social platform through Google Play Games, reports scores, and opens
 * the leaderboard and achievement screens. Awake publishes the component as the shared instance
 * and starts sign-in unless a static flag shows an attempt has already completed. Reporting a
 * score needs an earlier sign-in, while showing the leaderboard signs in on demand.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms.GameCenter;
public class Leaderboard : MonoBehaviour {

	public const string LEVEL_TOTAL_SCORE = "YOUR_LEVEL_TOTAL_SCORE_LEADERBOARD_ID";
	public const string ENDLESS_BEST_SCORE = "YOUR_ENDLESS_BEST_SCORE_LEADERBOARD_ID";
	/// <summary>
	/// Static, so it survives scene reloads. It is set when any sign-in attempt finishes, even a
	/// failed one, which stops later Awake calls from trying again.
	/// </summary>
	static bool authenticated=false;
	public static Leaderboard instance { get; private set; }
	void Awake(){
		instance = this;
		if(authenticated==false){
			AuthenticateToGameCenter(
				new AuthenticateCallBack(SocialAuthenticateCheckLeaderboard)
			);
		}
	}
	public void AndroidShowToast(string toast)
	{
	}
	//登录
	public void AuthenticateToGameCenter(AuthenticateCallBack callBack)
	{
		Debug.Log("--AuthenticateToGameCenter");
		PlayGamesPlatform.DebugLogEnabled = true;
		// Activating makes Play Games the Social platform, so the Social calls below go through
		// it.
		PlayGamesPlatform.Activate();
		if(!Social.localUser.authenticated){
		Social.localUser.Authenticate((bool success) => {
			authenticated = true;
			if (success) {
				Debug.Log ("Login Sucess");
			} else {
				Debug.Log ("Login failed");
			}
		});
		}
	}

	//授权完成回调
	private void SocialAuthenticateCheckLeaderboard(bool success)
	{
		if (success)
		{
		}
	}



	//上传分数
	public void ReportScore(long score,string leaderboardID)
	{
		Debug.Log("--report score");
		// Without a signed-in user the score is dropped, and only the line above is logged.
		if(Social.localUser.authenticated){
		Social.ReportScore(score, leaderboardID, (bool success) => {
			if (success) {
				Debug.Log ("report score success!");
			} else {
				Debug.Log ("report score fail!");
			}
		});
		}
	}

	//显示排行榜
	public void ShowLeaderboard()
	{
		
		Debug.Log("--show leaderboard");
		AndroidShowToast ("show leaderboard!");
		// Signs in first when needed and opens the UI only if that succeeds.
		if(!Social.localUser.authenticated){
		Social.localUser.Authenticate((bool success) => {
			authenticated = true;
			if (success) {
				Debug.Log ("Login Sucess");
				Social.ShowLeaderboardUI();
			} else {
				Debug.Log ("Login failed");
			}
		});
		}
		else{
		Social.ShowLeaderboardUI();
		}
	}
	public void ShowAchievement(){
		AndroidShowToast("show achievement!");
		Social.ShowAchievementsUI();
	}
}
