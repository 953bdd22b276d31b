/*
 * Receives banner ad lifecycle events from a TaurusX BannerAdLoader: load success, load failure
 * with an integer error code, shown and clicked.
 */
using TaurusXAdSdk;

public interface OnBannerAdLoaderListener
{
    public void onBannerAdLoaded(BannerAdLoader adLoader);
    public void onBannerAdLoadFailure(BannerAdLoader adLoader, int errorCode);
    public void onBannerAdShown(BannerAdLoader adLoader);
    public void onBannerAdClicked(BannerAdLoader adLoader);
}
