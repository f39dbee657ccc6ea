/// <summary>
/// Enumerations for banner placement and for two ad-network lists, each list ending in a COUNT
/// member, plus three callback delegate types.
/// </summary>
public enum BannerAlign
{
    TOP,
    BOTTOM_Y_0,
    BOTTOM_Y_15
}

public enum AdInterType
{
    AD_INTER_BAIDU,
    AD_INTER_GDT,
    AD_INTER_ADMOB,
    AD_INTER_CHARTBOOST,
    AD_INTER_APPLOVIN,
    AD_INTER_ADCOLONY,
    AD_INTER_COUNT
}

public enum AdBannerType
{
    AD_BANNER_BAIDU,
    AD_BANNER_GDT,
    AD_BANNER_ADMOB,
    AD_BANNER_COUNT
}

public delegate void BuyComplete();

public delegate void WebDownloadCallback(object obj);

public delegate void AuthenticateCallBack(bool success);
