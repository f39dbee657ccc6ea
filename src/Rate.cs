/*
 * Scene-wide access point that opens the game's store page for rating.
 */
using UnityEngine;
using UnityEngine.UI;
public class Rate : MonoBehaviour {

	public static Rate instance { get; private set; }
	void Awake(){
		instance = this;
	}

	public void RateStar()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenbetix.logicsudoku");

	}
}
