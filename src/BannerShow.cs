/*
 * Reading AdsManager.instance in Awake builds the manager early; Start then shows a bottom banner.
 */
using UnityEngine;

public class BannerShow : MonoBehaviour {

	// Use this for initialization
	void Awake () {
        AdsManager ad = AdsManager.instance;
	}

    void Start()
    {
        AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_Y_0);
    }
}
