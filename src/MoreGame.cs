/*
 * Scene-wide access point that opens an external page in the browser and asks AdsManager for a
 * banner aligned to the bottom.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreGame : MonoBehaviour {

	public static MoreGame instance {get;private set;}
	void Awake(){
		instance = this;
	}
	public void MoreGameLink()
	{
		Application.OpenURL("http://zenbetix.com");
	}
	public void ShowBanner(){
		AdsManager.instance.ShowADBanner (  BannerAlign.BOTTOM_Y_0);
	}
}
