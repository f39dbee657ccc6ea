/*
 * Gives game code one lazily created AdBridge object through which it initialises, checks and
 * shows ads from several networks. Only the Chartboost members call into an SDK, and all of them
 * use the HomeScreen location. Each Chartboost readiness check asks whether an ad is loaded,
 * requests a cache load if not, and then asks again, so callers should check readiness before
 * calling the matching show method. The other readiness checks and the device banner queries
 * return constant values.
 */
using UnityEngine;
using AOT;



/// <summary>
/// Unity端广告sdk桥接类
/// </summary>
public class AdBridge
{
    /// <summary>
    /// Holds the single shared bridge; it stays null until instance is first read.
    /// </summary>
    private static AdBridge bridgeInstance = null;

    /// <summary>
    /// The private constructor makes the instance property the only way to get an AdBridge.
    /// </summary>
    private AdBridge()
    {
    }

    public static AdBridge instance
    {

        get
        {

            // The object is created on the first read and reused on every later read.
            if (bridgeInstance == null)
            {

                bridgeInstance = new AdBridge();
            }

            return bridgeInstance;
        }
    }

    public void Init_AD_Baidu()
    {
    }
    public void Init_AD_GDT()
    {
    }
    public void Init_AD_Chartboost()
    {
    }
    public void Init_AD_Vungle()
    {
    }
    public void Init_ApplovInter()
    {
    }
    public void Init_AdColony()
    {
    }
    /// <summary>
    /// 展示banner
    /// </summary>
    public void Show_Banner_GDT(int y_offset, float alpha)
    {
    }

    /// <summary>
    /// 显示插页
    /// </summary>
    public void Show_Inter_GDT()
    {
    }

    /// <summary>
    /// remove banner
    /// </summary>
    public void Remove_Banner_GDT()
    {
    }

    /* Below is Baidu Ad */
    /// <summary>
    /// 展示banner
    /// </summary>
    public void Show_Banner_Baidu(int y_offset, float alpha)
    {
    }

    /// <summary>
    /// 显示插页
    /// </summary>
    public void Show_Inter_Baidu()
    {
       
    }

    /// <summary>
    /// remove banner
    /// </summary>
    public void Remove_Banner_Baidu()
    {
    }

    /// <summary>
    /// 检查当前是否为中文语言
    /// </summary>
    /// <returns></returns>
    public int isChineseLanguage()
    {
        // The result is an int rather than a bool, and it is always 1 here.
        return 1;
    }

    public bool _baiduInterReady()
    {
        return true;
    }
    public bool _gdtInterReady()
    {
        return true;
    }

    public bool VungleReady()
    {
        return false;
    }
    public bool _ApplovInterReady()
    {
        return true;
    }

    public void ShowVungle()
    {
        
    }

    public void ShowApplovInter()
    {
    
    }
    public bool ChartboostVideoReady()
    {
        // A cache request is made only when no rewarded video is loaded. If the load has not
        // finished when hasRewardedVideo is asked again, this call returns false, and a later call
        // returns true once the video is loaded.
        if(!ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen))
        {
            ChartboostSDK.Chartboost.cacheRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
        }
		return ChartboostSDK.Chartboost.hasRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);

    }
    public void ShowChartboostVideo()
    {
        // This uses the same HomeScreen location that ChartboostVideoReady caches, so the
        // readiness check should come first.
        ChartboostSDK.Chartboost.showRewardedVideo(ChartboostSDK.CBLocation.HomeScreen);
    }
    public bool ChartboostInterReady()
    {
        // This works like ChartboostVideoReady, but for interstitials.
        if(!ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen); 
        }
        return ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen);

    }
    public void ShowChartboostInter()
    {
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }
    public void ChartboostCacheInter()
    {
        // Unlike ChartboostInterReady, this requests an interstitial load without checking whether
        // one is already loaded.
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
    }



    //----------------------------

    public bool AdColonyVideoReady()
    {
        return true;
    }
    public void ShowAdColonyVideo()
    {

    }
    public bool AdColonyInterReady()
    {
        return true;
    }
    public void ShowAdColonyInter()
    {

    }

    //------------------------

    public int DeviceBannerSizeWidth()
    {
         // Both banner queries report 0, so any layout that uses them gets no width and no
         // vertical offset.
         return 0;
    }

    public int DeviceBannerPositionY()
    {
         return 0;
    }
}
