/*
 * Wraps the Google Mobile Ads banner and interstitial behind one lazily created Admob instance.
 * Init stores both ad unit ids and immediately starts loading an interstitial. The banner view is
 * only created on the first ShowBanner call, and its load is skipped when AdsManager reports ads
 * as removed. The interstitial methods all read the interstitial field, so Init must run before
 * any of them. The load and failure handlers only log, so callers learn readiness by polling
 * IsInterstitialReady.
 */
using System;
using UnityEngine;

public class Admob
{
    private static Admob _instance;

    /// <summary>
    /// Null until the first ShowBanner; once built it is reused, so later ShowBanner calls no
    /// longer pass their yOffset anywhere.
    /// </summary>
    GoogleMobileAds.Api.BannerView bannerView;
    GoogleMobileAds.Api.InterstitialAd interstitial;
    public Admob(){

    }

    static public Admob instance{
        get{
			if (_instance == null) {
				_instance = new Admob ();
			}
			return _instance;
		}
    }

    /// <summary>
    /// Both ids are set only by Init; BannerInit and InterRequest read them later.
    /// </summary>
    private string _bannerId;
    private string _interId;

    public void ShowBanner()
    {
        Debug.Log("--admob bannber show");
        if (bannerView == null) {
            // The banner is built once with offset 0, and the same view serves every later call.
            BannerInit (0);
        }


        bannerView.Show();
    }

    public void ShowBanner(int yOffset)
    {
        Debug.Log("--admob bannber show");
        if (bannerView == null) {
            BannerInit (yOffset);
        }
        bannerView.Show();
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    /// <summary>
    /// Only requests when the current interstitial has not finished loading; InterRequest replaces
    /// the field with a fresh ad object rather than retrying the old one.
    /// </summary>
    public void LoadInterstitial()
    {
        if(!interstitial.IsLoaded())
        {
            InterRequest();
        }
    }

    public void ShowInterstitial()
    {
        if(interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    /// <summary>
    /// Reflects only the current interstitial object, so it reads false right after InterRequest
    /// swaps in a new one until that load completes.
    /// </summary>
    public bool IsInterstitialReady()
    {
        return interstitial.IsLoaded();
    }

    private void InterRequest()
    {
        interstitial = new GoogleMobileAds.Api.InterstitialAd(_interId);

        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleOnInterLoaded;
        //Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnInterFailedToLoad;

        // Create an empty ad request.
        GoogleMobileAds.Api.AdRequest request = 
            new GoogleMobileAds.Api.AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// The view is created and its handlers registered in every case; only the LoadAd request
    /// depends on AdsManager.instance.ad_removed being false.
    /// </summary>
    private void BannerInit(int yOffset)
    {
        // Create a standard banner at the bottom of the screen.
        bannerView = new GoogleMobileAds.Api.BannerView(_bannerId, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);

            // Register for ad events.
         bannerView.OnAdLoaded += HandleOnBannerLoaded;
         bannerView.OnAdFailedToLoad += HandleOnBannerFailedToLoad;
 
            // Create an empty ad request.
         GoogleMobileAds.Api.AdRequest request =
                new GoogleMobileAds.Api.AdRequest.Builder().Build();
        
        // Load the banner with the request.
        if(!AdsManager.instance.ad_removed)
        {
            Debug.Log("admob load banner");
            bannerView.LoadAd(request);
        }
        else{
            Debug.Log("admob not load banner");
        }
    }

    /// <summary>
    /// Called from AdsManager's constructor before AdsManager.instance is assigned, so it must not
    /// reach BannerInit, whose read of AdsManager.instance would start constructing a second
    /// manager.
    /// </summary>
    public void Init(string bannerId,string interId)
    {
        _bannerId = bannerId;
        _interId = interId;

        Debug.LogFormat("--banner {0},inter {1}",bannerId,interId);

        // Starts the first interstitial load right away so one can be ready by the time a show is
        // requested.
        InterRequest();
    }


    public void HandleOnBannerLoaded(object sender, EventArgs args)
    {
        Debug.Log("--Admob OnAdLoaded event received.");
    }

    public void HandleOnBannerFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("-- Admob banner Failed to load: " + args.Message);
    }

    public void HandleOnInterLoaded(object sender, EventArgs args)
    {
        Debug.Log("--Admob Inter OnAdLoaded event received.");
    }

    public void HandleOnInterFailedToLoad(object sender, GoogleMobileAds.Api.AdFailedToLoadEventArgs args)
    {
        Debug.Log("--Admob Interstitial Failed to load: " + args.Message);
    }
}
