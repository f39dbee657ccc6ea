/*
 * Starts a statistics tracker through the current Android activity. The static flag survives scene
 * reloads, so the tracker starts once per run and later Awake calls only update the shared
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class Statistics : MonoBehaviour
{
	public static Statistics instance { get; private set; }
	static bool started=false;

	void Awake(){
		instance = this;
		if(started==false)
		{
			initStatTracker ();
			started = true;
		}
	}

	void initStatTracker()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		// Calls Java methods by name on the activity; their results are only logged.
		int res = jo.Call<int> ("baiduStatStart","YOUR_BAIDU_STAT_APP_KEY");
		int sum = jo.Call<int> ("testAdd",1,1);
		Debug.LogFormat("--call java test sum {0},stat result {1}",sum,res);
		
	}
}
