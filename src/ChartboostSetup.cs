/*
 * Hosts the Chartboost SDK component and wires its rewarded-video events into the game's VideoAD
 * flow. Each Awake adds a Chartboost component, while the static isSetup flag keeps the handlers
 * from being subscribed twice when the object is created again. Start asks Chartboost to cache a
 * rewarded video and an interstitial for the home screen location when none is available. A reward
 * is handed out only on close, and only if a completion event came first.
 */
using UnityEngine;
using ChartboostSDK;

public class ChartboostSetup : MonoBehaviour
{
    public static ChartboostSetup instance { get; private set; }

    void Awake()
    {
        instance = this;
        Debug.Log("--chartboost ready to setup");
        gameObject.AddComponent<Chartboost>();
        // isSetup is static and shared by all instances, so a second ChartboostSetup still skips
        // subscribing.
        if (!isSetup)
        {
            chartboostSetup();
            isSetup = true;
        }
    }

    void Start()
    {
        if (!Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
        {
            Debug.LogFormat("--chartboost video is NOT ready");
            Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
        }

        if(!Chartboost.hasInterstitial(CBLocation.HomeScreen))
        {
            Debug.LogFormat("--chartboost inter is NOT ready");
            Chartboost.cacheInterstitial(CBLocation.HomeScreen);
        }

    }

    private void chartboostSetup()
    {
        Debug.Log("--chartboost setup");

        // Track failures to load video
        Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;

        // Track successful video views
        Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
        Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
        Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
        Chartboost.didClickRewardedVideo += didClickRewardedVideo;
        Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
    }

    /// <summary>
    /// Set by the completion event and consumed on close, so one completion pays out at most one
    /// reward.
    /// </summary>
    bool chartComplete = false;

    private void didInitialize(bool status)
    {
        Debug.Log(string.Format("chartboost:didInitialize: {0}", status));
    }

    private void didCompleteRewardedVideo(CBLocation location, int reward)
    {
        // The loading overlay is hidden on completion, load failure and dismissal alike.
        VideoAD.instance.LoadingInactive();
        Debug.Log(string.Format("chartboost:didCompleteRewardedVideo: reward {0} at location {1}", reward, location));
        chartComplete = true;

    }

    private void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
    {
        VideoAD.instance.LoadingInactive();
        Debug.Log(string.Format("chartboost:didFailToLoadRewardedVideo: {0} at location {1}", error, location));
    }

    private void didDismissRewardedVideo(CBLocation location)
    {
        VideoAD.instance.LoadingInactive();
        Debug.Log("chartboost:didDismissRewardedVideo: " + location);
    }

    /// <summary>
    /// Re-caches a video right away so the next request has one, then pays out only if completion
    /// was seen before the close; a video closed early gives no reward.
    /// </summary>
    private void didCloseRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost:didCloseRewardedVideo: " + location);
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
        if (chartComplete)
        {
            chartComplete = false;
            VideoAD.instance.RewardedVideoCallback();
        }
    }

    private void didClickRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost:didClickRewardedVideo: " + location);
    }

    private void didCacheRewardedVideo(CBLocation location)
    {
        Debug.Log("chartboost:didCacheRewardedVideo: " + location);
    }

    private static bool isSetup = false;

}
