/*
 * ResetRemoveAd undoes ad removal in memory: it shows the banner again and re-enables the
 * remove-ads and restore buttons. AdLogSwitch toggles the Common log flag, shows or hides the
 * build date, then runs the same reset.
 */
using UnityEngine;
using UnityEngine.UI;
public class ResetAD : MonoBehaviour
{
	public Button removeADButton;
	public Button restoreButton;
    public void ResetRemoveAd()
    {
        if (AdsManager.instance.ad_removed == true)
        {
            AdsManager.instance.ad_removed = false;
            AdsManager.instance.ShowADBanner(BannerAlign.BOTTOM_Y_0);
			if (removeADButton != null)
			{
				removeADButton.gameObject.SetActive(true);
			}
			if (restoreButton != null)
			{
				restoreButton.gameObject.SetActive(true);
			}
        }
    }

    public void AdLogSwitch()
    {
        Common.instance.logOpen = !Common.instance.logOpen;
        if (Common.instance.logOpen == true)
        {
            BuildDate.instance.OnShow();
        }
        else
        {
            BuildDate.instance.NotShow();
        }
        ResetRemoveAd();
    }
}
