/*
 * Plays a rewarded video ad and reports the outcome through callbacks stored on the instance.
 * ShowADVideo calls LoadingActive, then either shows a ready Chartboost video through AdBridge or
 * schedules RewardedVideoFailed. RewardedVideoCallback runs the reward callback whenever something
 * calls it.
 */
using UnityEngine;

public class VideoAD : CommonUI
{
    /// <summary>
    /// Set in Awake, so it is null until a VideoAD awakes, and each later Awake replaces it.
    /// </summary>
    public static VideoAD instance { get; private set; }
    void Awake()
    {
        instance = this;
    }

    System.Action rewardCallback;
    System.Action failCallback;

    public void SetRewardCallback(System.Action callback)
    {
        rewardCallback = callback;
    }

    public void SetFailCallback(System.Action callback)
    {
        failCallback = callback;
    }

    public void ShowADVideo()
    {
        LoadingActive();
        if (AdBridge.instance.ChartboostVideoReady())
        {
            AdBridge.instance.ShowChartboostVideo();
        }
        else
        {
            // The callbacks are set right after this call, so the failure is reported on the next frame.
            Invoke("RewardedVideoFailed", 0);
        }
    }

    void RewardedVideoFailed()
    {
        if (failCallback != null)
        {
            failCallback();
        }
    }

    public void RewardedVideoCallback()
    {
        if (rewardCallback != null)
        {
            rewardCallback();
        }
    }
}
