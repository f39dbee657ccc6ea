// Stand-in for the Chartboost ads plug-in: caches succeed, shows are logged, a shown rewarded video completes (unless closedEarly) and closes on the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

		readonly string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public enum CBImpressionError
	{
		NoAdFound
	}

	public class Chartboost : MonoBehaviour
	{
		public static bool noFill;
		public static bool closedEarly;

		public static event Action<CBLocation> didCacheRewardedVideo;
		public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;
		public static event Action<CBLocation> didCloseRewardedVideo;
		public static event Action<CBLocation> didClickRewardedVideo;

		const int rewardAmount = 1;

		static HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();
		static HashSet<CBLocation> interstitials = new HashSet<CBLocation>();

		public static bool hasRewardedVideo(CBLocation location)
		{
			return rewardedVideos.Contains(location);
		}

		/// <summary>
		/// In this stub, caching reports success or failure before it returns, whereas the
		/// Chartboost SDK loads over the network and raises these events later.
		/// </summary>
		public static void cacheRewardedVideo(CBLocation location)
		{
			if (noFill)
			{
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			rewardedVideos.Add(location);
			didCacheRewardedVideo?.Invoke(location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			if (!rewardedVideos.Remove(location))
			{
				Debug.Log("Chartboost: no rewarded video cached at " + location);
				didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
				return;
			}
			Debug.Log("Chartboost: rewarded video shown at " + location);
			Action finished = null;
			finished = () =>
			{
				EngineLoop.Tick -= finished;
				if (!closedEarly)
				{
					didCompleteRewardedVideo?.Invoke(location, rewardAmount);
				}
				didDismissRewardedVideo?.Invoke(location);
				didCloseRewardedVideo?.Invoke(location);
			};
			EngineLoop.Tick += finished;
		}

		public static bool hasInterstitial(CBLocation location)
		{
			return interstitials.Contains(location);
		}

		public static void cacheInterstitial(CBLocation location)
		{
			if (!noFill)
			{
				interstitials.Add(location);
			}
		}

		public static void showInterstitial(CBLocation location)
		{
			if (!interstitials.Remove(location))
			{
				Debug.Log("Chartboost: no interstitial cached at " + location);
				return;
			}
			Debug.Log("Chartboost: interstitial shown at " + location);
		}
	}
}
