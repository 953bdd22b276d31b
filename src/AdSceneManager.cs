/*
 * Lazily created singleton that owns one fullscreen ad scene and two separate rewarded ad scenes.
 * Callers reach every ad scene through getInstance, so each scene's loaded, loading and used flags
 * persist for the life of the process.
 */
using UnityEngine;

public class AdSceneManager
{
    private static AdSceneManager _sceneManager;
    private FullscreenAdScene _fullscreenAdScene;
    private RewardedAdScene _rewardedAdSceneInGamepass;
    private RewardedAdScene _rewardedAdSceneInGaming;

    
    //--------------管理全局单例----------   
    public static AdSceneManager getInstance()
    {
        // The instance is built on the first call, and every later call returns that same object.
        if (_sceneManager == null)
        {
            _sceneManager = new AdSceneManager();
        }
        return _sceneManager;
    }
    //----------初始化类对象---------
    private  AdSceneManager()
    {
        _fullscreenAdScene = new FullscreenAdScene();
        _rewardedAdSceneInGamepass = new RewardedAdScene();
        // These are two independent instances, so preparing or using one rewarded placement never
        // resets the other's flags.
        _rewardedAdSceneInGaming = new RewardedAdScene();
    }

    //-----------插全屏广告场景-----------   
    public FullscreenAdScene GetFullscreenAdScene()
    {
        return _fullscreenAdScene;
    }

    //---------通关奖励广告视频场景------
    public RewardedAdScene getRewardedAdSceneInGamepass()
    {
        return _rewardedAdSceneInGamepass;
    }

    //-----------游戏中奖励广告视频场景-----------
    public RewardedAdScene getRewardedAdSceneInGaming()
    {
        return _rewardedAdSceneInGaming;
    }
}
