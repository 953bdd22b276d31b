/*
 * Receives TaurusX native ad events for a NativeAdLoader: loaded, load failure with an integer
 * error code, shown and clicked.
 */
using TaurusXAdSdk;

public interface OnNativeAdListener
{
    public void onAdLoaded(NativeAdLoader loader);
    public void onAdLoadFailure(NativeAdLoader loader, int errorCode);
    public void onAdShown(NativeAdLoader loader);
    public void onAdClicked(NativeAdLoader loader);
}
