/// <summary>
/// 广告单元代码
/// </summary>
public class AdUnitCode
{
    /// <summary>
    /// Being const, these strings are compiled into each caller, so callers must be rebuilt after
    /// any change.
    /// </summary>
    public const string UNITY_VIDEO_ID = "YOUR_UNITY_ADS_GAME_ID";

    public const string ADMOB_BANNER_ID = "YOUR_ADMOB_BANNER_UNIT_ID";

    public const string ADMOB_INTER_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

    public const string ADMOB_VIDEO_ID = "YOUR_ADMOB_VIDEO_UNIT_ID";
}
