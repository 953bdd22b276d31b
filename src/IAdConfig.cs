/// <summary>
/// Supplies the TaurusX app ID and the splash, banner, rewarded and fullscreen ad unit IDs as
/// strings.
/// </summary>
public interface IAdConfig
{
    public string getTaurusXAppId();
    public string getTaurusXSplashAdId();
    public string getTaurusXBannerAdId();
    public string getTaurusXRewardedAdId();
    public string getTaurusXFullscreenAdId();
}
