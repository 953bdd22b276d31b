/*
 * Receives TaurusX rewarded video events for a RewardedVideoAdLoader: loaded, load failure with an
 * integer error code, shown, complete, rewarded and dismissed. Completion and reward arrive as
 * separate callbacks.
 */
using TaurusXAdSdk;

public interface OnRewardedVideoLoadListener
{
    public void onRewardedVideoLoaded(RewardedVideoAdLoader loader);
    public void onRewardedVideoLoadFailure(RewardedVideoAdLoader loader, int errorCode);
    public void onRewardedVideoShown(RewardedVideoAdLoader loader);
    public void onRewardedVideoComplete(RewardedVideoAdLoader loader);
    public void onRewardedVideoRewared(RewardedVideoAdLoader loader);
    public void onRewardedVideoDismissed(RewardedVideoAdLoader loader);
}
