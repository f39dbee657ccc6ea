/*
 * Decides which ads the game shows and when, on top of the Admob wrapper and an AdBridge that
 * fronts the other ad networks. Its private constructor, reached through instance, starts the
 * networks, preloads an Admob interstitial and loads the persisted ad-removed flag from
 * PlayerPrefs. That flag short-circuits the banner and interstitial entry points. Banners appear
 * through ShowADBanner, either directly or once BannerActiveCheck sees the wait after
 * StartBannerTime elapse. Interstitial and video gating roll a random number against percentage
 * thresholds, and the network pickers draw from cumulative weight tables over the networks that
 * report a ready ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsManager
{
    /// <summary>
    /// Weights indexed by enum value; each array must hold at least as many entries as its enum's
    /// COUNT member, since the pickers index up to that length. A zero weight means that network is
    /// never picked.
    /// </summary>
    int[] banner_dist_cn = {0,40,40};
    int[] inter_dist_cn = { 0,30,30,30,30, 0};

    /// <summary>
    /// Same layout as inter_dist_cn, but with the first two networks weighted zero.
    /// </summary>
    int[] inter_dist_en = { 0,0,30,30,30, 0};

    private System.DateTime bannerStartTime;
    /// <summary>
    /// Seconds BannerActiveCheck waits after StartBannerTime before showing the banner.
    /// </summary>
    public const int WAIT_BANNER_TIME = 5;

    /// <summary>
    /// Latches true on the first banner shown by BannerActiveCheck and is not reset in this class,
    /// so later checks return at once.
    /// </summary>
    public bool bannerActive { get; private set; }

    AdBannerType currBanner;
    AdInterType  currInter;

    /// <summary>
    /// Mirrors the AD_REMOVED PlayerPrefs int, where any value above 0 means removed.
    /// </summary>
    public bool ad_removed;
    public const string AD_REMOVED = "AdRemoved";

    public int videoAdsCnt;

    /// <summary>
    /// Percentage chance out of 100 that IsVideoADEnable passes; reset to 0 on each pass.
    /// </summary>
    public int R_video;

    public int interAdsCnt;
    /// <summary>
    /// Same as R_video for interstitials; a value of 30 passes for rolls 0–29, a 30% chance.
    /// </summary>
    public float R_inter;

    /// <summary>
    /// Records the last IsInterADEnable roll as "c-" followed by the roll and the threshold.
    /// </summary>
    public string interLog;

    public const int VIDEO_AD_STEP = 34;
    public const int INTER_AD_STEP = 10;
    public const int INTER_AD_BOUNDARY_SCORE = 20;

    private AdsManager()
    {
        bannerActive = false;
        AdBridge.instance.Init_AD_GDT();
        AdBridge.instance.Init_AD_Baidu();
        AdBridge.instance.Init_AD_Vungle();
        AdBridge.instance.Init_AD_Chartboost();
        AdBridge.instance.Init_ApplovInter();
        AdBridge.instance.Init_AdColony();

        // This runs before adsInstance is assigned, so nothing reached from here may read
        // AdsManager.instance.
        Admob.instance.Init(AdUnitCode.ADMOB_BANNER_ID,
        AdUnitCode.ADMOB_INTER_ID);
            
        // First launch writes 0 so the key exists and the ad-removed flag starts off.
        if (!UnityEngine.PlayerPrefs.HasKey(AD_REMOVED))
        {
            UnityEngine.PlayerPrefs.SetInt(AD_REMOVED, 0);
            ad_removed = false;
        }
        else
        {
            ad_removed = UnityEngine.PlayerPrefs.GetInt(AD_REMOVED) > 0;
        }

        if (ad_removed)
        {
            return;
        }
    }

    static AdsManager adsInstance;
    static public AdsManager instance
    {
        get
        {
            if (adsInstance == null)
            {
                adsInstance = new AdsManager();
                // Reading Common.instance here makes sure the Common singleton is constructed
                // together with the ad manager.
                Common instance = Common.instance;
            }
            return adsInstance;
        }
    }


    /// <summary>
    /// Persists the purchase so the constructor restores ad_removed as true on later launches.
    /// </summary>
    public void SaveAdRemove()
    {
        PlayerPrefs.SetInt(AD_REMOVED, 1);
        ad_removed = true;
    }

    public void StartBannerTime()
    {
        bannerStartTime = System.DateTime.Now;
    }



    /// <summary>
    /// Meant to be polled; shows the banner at most once, the first time more than WAIT_BANNER_TIME
    /// seconds have passed since StartBannerTime. Without a prior StartBannerTime the start is
    /// DateTime's default minimum value, so the first check already exceeds the wait.
    /// </summary>
    public void BannerActiveCheck(BannerAlign by)
    {
        if(ad_removed)
        {
            return;
        }

        //no need to check
        if (bannerActive)
        {
            return;
        }

        if(System.DateTime.Now.Subtract(bannerStartTime).TotalSeconds > WAIT_BANNER_TIME)
        {
            bannerActive = true;

            ShowADBanner(by);
        }
    }


    /// <summary>
    /// Rolls 0–99 and passes when the roll is below R_inter, then resets threshold and counter to
    /// 0, so the next call fails until R_inter is raised again. R_inter of 0 or less never passes;
    /// 100 or more always does.
    /// </summary>
    public bool IsInterADEnable()
    {
        int rand = UnityEngine.Random.Range(0,100);

        interLog = "c-" + rand+":"+R_inter;

        if (rand  < R_inter)
        {
            UnityEngine.Debug.LogFormat("show inter rand {0},R_inter {1}",rand,R_inter);
            ResetInterADCnt();
            return true;
        }
        else
        {
            UnityEngine.Debug.LogFormat("not show inter rand {0},R_inter {1}", rand, R_inter);
            return false;
        }
    }

    private void ResetInterADCnt()
    {
        R_inter = 0;

        interAdsCnt = 0;
    }

    /// <summary>
    /// Same roll as IsInterADEnable but against R_video, resetting R_video and videoAdsCnt on a
    /// pass.
    /// </summary>
    public bool IsVideoADEnable()
    {
        int rand = UnityEngine.Random.Range(0,100);
        if (rand < R_video)
        {
            UnityEngine.Debug.LogFormat("show video rand {0},R_inter {1}",rand,R_video);
            ResetVideoADCnt();
            return true;
        }
        else
        {
            UnityEngine.Debug.LogFormat("not show video rand {0},R_inter {1}", rand, R_video);
            return false;
        }
    }

    
    private void ResetVideoADCnt()
    {
        R_video = 0;

        videoAdsCnt  = 0;
    }

    /// <summary>
    /// Builds a running total of banner_dist_cn and returns the first index whose total exceeds a
    /// roll in [0, total). With weights {0,40,40} the totals are {0,40,80}; a roll of 25 gives
    /// index 1 and 55 gives index 2, while index 0 can never win.
    /// </summary>
    private AdBannerType GenBannerCN()
    {
        int rand;

        int len = (int)AdBannerType.AD_BANNER_COUNT;
        int[] ad_val = new int[len];
        int val_add = 0;

        for (int i = 0; i < len; i++)
        {
            val_add += banner_dist_cn[i];
            ad_val[i] = val_add;
        }

        rand =UnityEngine.Random.Range(0, val_add);

        UnityEngine.Debug.LogFormat("banner rand ad = {0} val_add = {1}",rand,val_add);

        for (int i = 0; i < len; i++)
        {
            if(rand < ad_val[i])
            {
                UnityEngine.Debug.LogFormat("banner gen ad type = {0}",(AdBannerType)i);
                return (AdBannerType)i;
            }
        }

        // Reached only when the weights sum to 0, because Random.Range(0, 0) returns 0 and no
        // total exceeds it.
        return AdBannerType.AD_BANNER_ADMOB;
    }

    /// <summary>
    /// The Admob case also starts a new interstitial load when none is ready, so this check has
    /// side effects. Enum values not listed in the switch count as ready.
    /// </summary>
    private bool InterReady(AdInterType ad)
    {
        switch (ad)
        {
            case AdInterType.AD_INTER_BAIDU:
                return AdBridge.instance._baiduInterReady();
            case AdInterType.AD_INTER_GDT:
                return AdBridge.instance._gdtInterReady();
            case AdInterType.AD_INTER_ADMOB:
                bool ret = Admob.instance.IsInterstitialReady();
                UnityEngine.Debug.LogFormat("--admob inter real status {0}",ret);
                if(!ret)
                {
                    Admob.instance.LoadInterstitial();
                }

                return ret;
            case AdInterType.AD_INTER_CHARTBOOST:
                return AdBridge.instance.ChartboostInterReady();
            case AdInterType.AD_INTER_APPLOVIN:
                return AdBridge.instance._ApplovInterReady();
            case AdInterType.AD_INTER_ADCOLONY:
                return AdBridge.instance.AdColonyInterReady();
        }

        return true;
    }

    string inter_ready_log;
    string inter_gen_log;

    /// <summary>
    /// Polls every network through InterReady, collects the ready indices into ready_ad, then draws
    /// from cumulative weights of those networks only. Example: if networks 0, 2 and 3 are ready
    /// with weights 0, 30, 30, totals are {0,30,60}; a roll of 45 lands on the third slot and
    /// returns network 3.
    /// </summary>
    private AdInterType GenInterCN()
    {
        int rand;

        int len = (int)AdInterType.AD_INTER_COUNT;
        int[] ad_val = new int[len];
        int val_add = 0;

        //fill no-ready inter --> remove
        int[] ready_ad = new int[len];
        int cnt = 0;

        // One character per network in enum order, 1 for ready and 0 for not, read back through
        // InterLog.
        inter_ready_log = string.Empty;

        for (int i = 0; i < len; i++)
        {
            if(InterReady((AdInterType)i))
            {
                ready_ad[cnt++] = i;
                inter_ready_log += "1";
            }
            else
            {
                UnityEngine.Debug.LogFormat("{0} NOT READY!",(AdInterType)i);
                inter_ready_log += "0";
            }
        }

        UnityEngine.Debug.LogFormat("ready count = {0}",cnt);

        for (int i = 0; i < cnt; i++)
        {
            val_add += inter_dist_cn[ready_ad[i]];
            ad_val[i] = val_add;
        }

        rand =UnityEngine.Random.Range(0, val_add);
        inter_gen_log = rand + ":" + val_add;

        UnityEngine.Debug.LogFormat("inter rand ad = {0} val_add = {1}",rand,val_add);

        for (int i = 0; i < cnt; i++)
        {
            if(rand < ad_val[i] && ready_ad[i] < len)
            {
                UnityEngine.Debug.LogFormat("inter gen ad type = {0}",(AdInterType)ready_ad[i]);
                return (AdInterType)ready_ad[i];
            }
        }

        // Fallback when the ready networks' weights sum to 0, including when none is ready, since
        // the roll is then 0 and no total exceeds it.
        return AdInterType.AD_INTER_ADMOB;
    }
    /// <summary>
    /// Same steps as GenInterCN, drawing from inter_dist_en instead.
    /// </summary>
    private AdInterType GenInterEN()
    {
        int rand;

        int len = (int)AdInterType.AD_INTER_COUNT;
        int[] ad_val = new int[len];
        int val_add = 0;

        //fill no-ready inter --> remove
        int[] ready_ad = new int[len];
        int cnt = 0;

        inter_ready_log = string.Empty;

        for (int i = 0; i < len; i++)
        {
            if(InterReady((AdInterType)i))
            {
                ready_ad[cnt++] = i;
                inter_ready_log += "1";
            }
            else
            {
                UnityEngine.Debug.LogFormat("{0} NOT READY!",(AdInterType)i);
                inter_ready_log += "0";
            }
        }

        UnityEngine.Debug.LogFormat("ready count = {0}",cnt);

        for (int i = 0; i < cnt; i++)
        {
            val_add += inter_dist_en[ready_ad[i]];
            ad_val[i] = val_add;
        }

        rand =UnityEngine.Random.Range(0, val_add);
        inter_gen_log = rand + ":" + val_add;

        UnityEngine.Debug.LogFormat("inter rand ad = {0} val_add = {1}",rand,val_add);

        for (int i = 0; i < cnt; i++)
        {
            if(rand < ad_val[i] && ready_ad[i] < len)
            {
                UnityEngine.Debug.LogFormat("inter gen ad type = {0}",(AdInterType)ready_ad[i]);
                return (AdInterType)ready_ad[i];
            }
       }

        return AdInterType.AD_INTER_ADMOB;
    }

    /// <summary>
    /// With ads removed this only hides an existing banner. Otherwise TOP gives yOffset 0,
    /// BOTTOM_Y_15 gives -15 and any other alignment keeps 0; the value reaches Admob only when its
    /// banner view is first created.
    /// </summary>
    public void ShowADBanner(BannerAlign by)
    {
        if (ad_removed)
        {
            Debug.Log("--ad removed, no banner show");
            Admob.instance.HideBanner();
        }
        else
        {
            Debug.Log("--ad not removed ,banner show");

            int yOffset = 0;
            if (by == BannerAlign.TOP)
            {
                yOffset = 0;
            }
            else if (by == BannerAlign.BOTTOM_Y_15)
            {
                yOffset = -15;
            }


            Debug.LogFormat("--screen width {0}", Screen.width);

            Admob.instance.ShowBanner(yOffset);
        }
    }

    /// <summary>
    /// Splits evenly on a 0–99 roll: below 50 goes to Chartboost, which is asked to cache when
    /// nothing is cached and is then shown either way; otherwise Admob shows a ready interstitial,
    /// or starts a load and shows nothing this time.
    /// </summary>
    public void ShowADInter()
    {
        if (ad_removed)
            return;

        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < 50)
        {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
        {
            UnityEngine.Debug.Log("chartboost inter ready");
        }
        else
        {
            UnityEngine.Debug.Log("chartboost inter NOT ready");
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        }

        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);

        }
        else if (Admob.instance.IsInterstitialReady())
        {
            Debug.Log("admob inter ready to show!");
            Admob.instance.ShowInterstitial();
        }
        else
        {
            Debug.Log("admob inter ready to load!");
            Admob.instance.LoadInterstitial();
        }
    }

    public void LoadADInter()
    {
    }

    /// <summary>
    /// Returns early once ad_removed is set, so a purchase flow must call this before SaveAdRemove
    /// for the banners to be taken down.
    /// </summary>
    public void RemoveADBanner()
    {
        if (ad_removed)
            return;

        AdBridge.instance.Remove_Banner_Baidu();
        AdBridge.instance.Remove_Banner_GDT();

        Admob.instance.HideBanner();
    }

    /// <summary>
    /// Joins the readiness string with the last "roll:total" pair from a Gen pick; with three
    /// networks it could read "101:45:60".
    /// </summary>
    public string InterLog()
    {
        return inter_ready_log + ":" + inter_gen_log;
    }
}
