/*
 * Each class implements IAdConfig by returning fixed TaurusX identifiers: one app id and one ad
 * unit id for each of the banner, fullscreen, rewarded and splash formats. None of the classes
 * holds state or reads anything at run time. Changing an id means editing these strings or using a
 * different class.
 */
using UnityEngine;

/// <summary>
/// Android configuration whose strings are the same as those of the other two Android classes
/// below.
/// </summary>
public class AndoidWebeyeOnlyToutiaoConfig: IAdConfig
{
    public string getTaurusXAppId()
    {
        return "<TAURUSX_APP_ID>";
    }
    public string getTaurusXBannerAdId()
    {
        return "<TAURUSX_BANNER_AD_ID>";
    }
    public string getTaurusXFullscreenAdId()
    {
        return "<TAURUSX_FULLSCREEN_AD_ID>";
    }
    public string getTaurusXRewardedAdId()
    {
        return "<TAURUSX_REWARDED_AD_ID>";
    }
    public string getTaurusXSplashAdId()
    {
        return "<TAURUSX_SPLASH_AD_ID>";
    }
}

public class AndroidOrcaAdConfig: IAdConfig
{
    public string getTaurusXAppId()
    {
        return "<TAURUSX_APP_ID>";
    }
    public string getTaurusXBannerAdId()
    {
        return "<TAURUSX_BANNER_AD_ID>";
    }
    public string getTaurusXFullscreenAdId()
    {
        return "<TAURUSX_FULLSCREEN_AD_ID>";
    }
    public string getTaurusXRewardedAdId()
    {
        return "<TAURUSX_REWARDED_AD_ID>";
    }
    public string getTaurusXSplashAdId()
    {
        return "<TAURUSX_SPLASH_AD_ID>";
    }
}

public class AndroidWebeyeAdConfig: IAdConfig
{
    public string getTaurusXAppId()
    {
        return "<TAURUSX_APP_ID>";
    }
    public string getTaurusXBannerAdId()
    {
        return "<TAURUSX_BANNER_AD_ID>";
    }
    public string getTaurusXFullscreenAdId()
    {
        return "<TAURUSX_FULLSCREEN_AD_ID>";
    }
    public string getTaurusXRewardedAdId()
    {
        return "<TAURUSX_REWARDED_AD_ID>";
    }
    public string getTaurusXSplashAdId()
    {
        return "<TAURUSX_SPLASH_AD_ID>";
    }
}

/// <summary>
/// iOS configuration whose app, banner and rewarded values use iOS-specific keys, unlike the
/// Android classes.
/// </summary>
public class iOSAdConfig: IAdConfig
{
    public string getTaurusXAppId()
    {
        return "<TAURUSX_IOS_APP_ID>";
    }
    public string getTaurusXBannerAdId()
    {
        return "<TAURUSX_IOS_BANNER_AD_ID>";
    }
    public string getTaurusXFullscreenAdId()
    {
        // Returns the same string as getTaurusXBannerAdId just above.
        return "<TAURUSX_IOS_BANNER_AD_ID>";
    }
    public string getTaurusXRewardedAdId()
    {
        return "<TAURUSX_IOS_REWARDED_AD_ID>";
    }
    public string getTaurusXSplashAdId()
    {
        // No splash id is set for this platform, so this returns an empty string.
        return "";
    }
}

/// <summary>
/// Every method returns an empty string, the app id included, so no TaurusX id is supplied through
/// this configuration.
/// </summary>
public class NOAdConfig : IAdConfig
{
    public string getTaurusXAppId(){
        return "";
    }
    public string getTaurusXBannerAdId(){
        return "";
    }
    public string getTaurusXFullscreenAdId(){
        return "";
    }
    public string getTaurusXRewardedAdId(){
        return "";
    }
    public string getTaurusXSplashAdId(){
        return "";
    }
}
