/*
 * Wraps an SDK rewarded video ad and fans its events out to a list of listeners. InitRewardedVideo
 * must run first to build the ad from the configured unit id. LoadRewardedVideo then registers the
 * listener, subscribes all nine handlers, starts the load and sends analytics, and
 * ShowRewardedVideo shows only a ready ad. Loaded, failed, shown, closed and rewarded events are
 * queued through Loom.QueueOnMainThread and forwarded to every listener; clicked, video started,
 * video completed and reward failed are only logged. Shown pauses and closed resumes the fight
 * background audio.
 */
using System;
using System.Collections.Generic;
using TaurusXAdSdk.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class RewardedVideoAdLoader
{
    TaurusXAdSdk.Api.RewardedVideoAd rewardedVideoAd;
    /// <summary>
    /// Iterated when each queued callback runs, so listeners added after the SDK event but before
    /// the queued action still get called.
    /// </summary>
    List<OnRewardedVideoLoadListener> _listeners = new List<OnRewardedVideoLoadListener>();

    public void InitRewardedVideo()
    {
        log("InitRewardedVideo");
        string adUnitId = DataManager.get().GetAdConfig().getTaurusXRewardedAdId();
        rewardedVideoAd = new TaurusXAdSdk.Api.RewardedVideoAd(adUnitId);
    }

    /// <summary>
    /// A reload on the same loader keeps one subscription of each handler and the listener once.
    /// </summary>
    public void LoadRewardedVideo(OnRewardedVideoLoadListener listener)
    {
        log("LoadRewardedVideo");
        // Removing first moves a returning listener to the end of the notification order.
        _listeners.Remove(listener);
        _listeners.Add(listener);
        // Unsubscribing a handler that was never added does nothing, so the first load takes the
        // same path as a reload.
        rewardedVideoAd.OnAdLoaded -= HandleOnAdLoaded;
        rewardedVideoAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        rewardedVideoAd.OnAdShown -= HandleOnAdShown;
        rewardedVideoAd.OnAdClicked -= HandleOnAdClicked;
        rewardedVideoAd.OnAdClosed -= HandleOnAdClosed;
        rewardedVideoAd.OnVideoStarted -= HandleOnVideoStarted;
        rewardedVideoAd.OnVideoCompleted -= HandleOnVideoCompleted;
        rewardedVideoAd.OnRewarded -= HandleOnRewarded;
        rewardedVideoAd.OnRewardFailed -= HandleOnRewardFailed;
        rewardedVideoAd.OnAdLoaded += HandleOnAdLoaded;
        rewardedVideoAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardedVideoAd.OnAdShown += HandleOnAdShown;
        rewardedVideoAd.OnAdClicked += HandleOnAdClicked;
        rewardedVideoAd.OnAdClosed += HandleOnAdClosed;
        rewardedVideoAd.OnVideoStarted += HandleOnVideoStarted;
        rewardedVideoAd.OnVideoCompleted += HandleOnVideoCompleted;
        rewardedVideoAd.OnRewarded += HandleOnRewarded;
        rewardedVideoAd.OnRewardFailed += HandleOnRewardFailed;

        rewardedVideoAd.LoadAd();
        Player.getPlayer().sendEvent(Event.PassGame_RewardVideo_Loading);
        sendInitEvent4WebEye();
    }

    /// <summary>
    /// Uses its own preference, separate from the interstitial one, so each ad type sends at most
    /// one INIT event per install-relative day. For example, a second load on day 5 finds 5 already
    /// stored and sends nothing.
    /// </summary>
    void sendInitEvent4WebEye()
    {
        long installTime = Prefmanager.get().getInstallTimeStamp();
        long currentTime = Timestamp.GetTimeStamp();
        int dayfromStart = Timestamp.GetDayDiff(installTime, currentTime);
        if (Prefmanager.get().getLastRewardedVideoInitAtDay() != dayfromStart)
        {
            Player.getPlayer().sendEventWithValue("IPU_RewardVideo", "INIT{" + dayfromStart + "}");
            Prefmanager.get().setLastRewardedVideoInitAtDay(dayfromStart);
        }
    }

    /// <summary>
    /// Called before Show, so GetReadyLineItem names the network of the video about to play. The
    /// IPU event goes out on every show.
    /// </summary>
    void sendShowEvent4WebEye()
    {
        long installTime = Prefmanager.get().getInstallTimeStamp();
        long currentTime = Timestamp.GetTimeStamp();
        int dayfromStart = Timestamp.GetDayDiff(installTime, currentTime);
        Player.getPlayer().sendEventWithValue("IPU_RewardVideo", "IPU{" + dayfromStart + "}");
        var network = rewardedVideoAd.GetReadyLineItem().GetNetwork();
        string networkString = network.ToString();
        Player.getPlayer().sendEventWithValue("Impression_Video", networkString);
    }
    /// <summary>
    /// Does not remove an existing entry, so a listener added twice is called twice per event.
    /// </summary>
    public void addOnRewardedVideoLoadListener(OnRewardedVideoLoadListener listener)
    {
        _listeners.Add(listener);
    }

    public void ShowRewardedVideo()
    {
        log("ShowRewardedVideo");
        // When nothing is ready the call does nothing: no show, no analytics and no listener
        // callback.
        if (rewardedVideoAd.IsReady())
        {
            sendShowEvent4WebEye();
            rewardedVideoAd.Show();
        }
    }

    #region rewarded video ad callback handlers

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        log("OnAdLoaded");
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                _listeners[i].onRewardedVideoLoaded(this);
            }
        }, null);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        log("OnAdFailedToLoad event received with error: " + args.AdError);
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                // Always passes -1; the SDK error appears only in the log line above.
                _listeners[i].onRewardedVideoLoadFailure(this, -1);
            }
        }, null);
    }

    public void HandleOnAdShown(object sender, EventArgs args)
    {
        // Sent immediately, before the queued listener calls and the audio pause.
        Player.getPlayer().sendEvent(Event.RewardVideo_Show);
        log("OnAdShown");
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                _listeners[i].onRewardedVideoShown(this);
            }

            Player.getPlayer().pauseFightBackgroundAudio();
        }, null);
    }

    public void HandleOnAdClicked(object sender, EventArgs args)
    {
        log("OnAdClicked");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        log("OnAdClosed");
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                _listeners[i].onRewardedVideoDismissed(this);
            }

            Player.getPlayer().playFightBackgroundAudio();
        }, null);
    }

    public void HandleOnVideoStarted(object sender, EventArgs args)
    {
        log("OnVideoStarted");
    }

    public void HandleOnVideoCompleted(object sender, EventArgs args)
    {
        log("OnVideoCompleted");
    }

    public void HandleOnRewarded(object sender, RewardedEventArgs args)
    {
        // Type and amount go only to the log. Listeners are told only that a reward happened, not
        // its type or amount.
        string type = args.RewardItem.GetRewardType();
        int amount = args.RewardItem.GetAmount();
        log("OnRewarded event received for: " + type + ", " + amount);
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _listeners.Count; i++)
            {
                _listeners[i].onRewardedVideoRewared(this);
            }
        }, null);
    }

    public void HandleOnRewardFailed(object sender, EventArgs args)
    {
        log("OnRewardFailed");
    }

    #endregion

    void log(string message)
    {
        LogUtils.Log(string.Format("[RewardedVideoAdLoader]-[{0}]", message));
    }

    public void destroy()
    {
    }
}
