/*
 * Tracks one rewarded video ad through loaded, loading and used flags that the loader's callbacks
 * set. prepare creates and starts a new RewardedVideoAdLoader unless an unused ad is already
 * loaded. A successful load marks the scene loaded, a failure clears both the loaded and loading
 * flags, and a shown ad is marked used, so the following prepare replaces it. The completion and
 * reward callbacks change no state.
 */
using UnityEngine;

public class RewardedAdScene : OnRewardedVideoLoadListener{


    private RewardedVideoAdLoader _rewardedVideoAdLoader;
    private bool _loadFlag;
    private bool _usedFlag;
    private bool _loadingFlag;

    //---------prepare-----------
    public void prepare()
    {
        // A failed load leaves both flags false, so this condition also retries after a failure. A
        // call made while a load is still running discards that loader and starts again.
        if (_loadFlag == false || _usedFlag == true)
        {
            destroy();
            _rewardedVideoAdLoader = new RewardedVideoAdLoader();
            _rewardedVideoAdLoader.InitRewardedVideo();
            // This scene is passed as the listener, so the loader's results reach the callbacks
            // below.
            _rewardedVideoAdLoader.LoadRewardedVideo(this);
            _loadFlag = false;
            _loadingFlag = true;
            _usedFlag = false;
        }
    }

    public RewardedVideoAdLoader GetRewardedVideoAd()
    {
        // Returns null before the first prepare and after a dismissal has destroyed the loader.
        return _rewardedVideoAdLoader;
    }



    //-------------判断加载状态--------------
    public bool isLoaded()
    {
        return _loadFlag;
    }

    //-------------判断正在加载中-----------
    public bool isLoading()
    {
        return _loadingFlag;
    }

    //---------------判断已使用-------------
    public bool isUsed()
    {
        return _usedFlag;
    }



    //--------------销毁广告---------------
    private void destroy()
    {
        if (_rewardedVideoAdLoader != null)
        {
            _rewardedVideoAdLoader.destroy();
            _rewardedVideoAdLoader = null;
        }
    }

    //---------------广告加载成功回调------------
    public void onRewardedVideoLoaded(RewardedVideoAdLoader loader)
    {
        _loadFlag = true;
        _loadingFlag = false;
    }

    //-------------广告失败回调------------
    public void onRewardedVideoLoadFailure(RewardedVideoAdLoader loader, int errorCode)
    {
        // The error code is not inspected. Any failure is handled in the same way.
        _loadFlag = false;
        _loadingFlag = false;
    }

    //------------广告展示回调------------
    public void onRewardedVideoShown(RewardedVideoAdLoader loader)
    {
        // The loaded flag stays true, so after this isLoaded can report true for an ad that has
        // already been used. Callers should therefore check isUsed as well.
        _usedFlag = true;
    }

    //-------------广告允许奖励回调--播放完整后奖励---------
    public void onRewardedVideoComplete(RewardedVideoAdLoader loader)
    {
    }

    //------------广告允许奖励回调--播放一部分就能获得奖励-------
    public void onRewardedVideoRewared(RewardedVideoAdLoader loader)
    {
    }

    //----------------广告关闭回调---------------
    public void onRewardedVideoDismissed(RewardedVideoAdLoader loader)
    {
        // Frees the loader; the next prepare builds a new one because _usedFlag is true.
        destroy();
    }
}
