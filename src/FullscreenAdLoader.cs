/*
 * Wraps an SDK interstitial ad and fans its events out to a list of listeners. InitAd must run
 * first to build the ad from the configured unit id. LoadAd then registers the listener,
 * subscribes the handlers, starts the load and sends analytics, and ShowAd shows only a ready ad.
 * Each SDK callback is queued through Loom.QueueOnMainThread before listeners are called, and the
 * shown and closed events pause and resume the fight background audio. After destroy the ad field
 * is null, so InitAd is needed again before loading or showing.
 */
using System;
using System.Collections.Generic;
using TaurusXAdSdk.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class FullscreenAdLoader
{
    TaurusXAdSdk.Api.InterstitialAd interstitialAd;
    string _clientRequestId;
    /// <summary>
    /// Read when each queued callback runs, not when the SDK event fires, so a listener added in
    /// between still hears it.
    /// </summary>
    private List<OnFullScreenLoadListener> _onFullScreenLoadListeners = new List<OnFullScreenLoadListener>();

    public void InitAd()
    {
        log("InitAd");
        string adUnitId = DataManager.get().GetAdConfig().getTaurusXFullscreenAdId();
        interstitialAd = new TaurusXAdSdk.Api.InterstitialAd(adUnitId);
    }

    /// <summary>
    /// A reload on the same loader keeps one subscription of each handler and the listener once.
    /// </summary>
    public void LoadAd(OnFullScreenLoadListener listener)
    {
        log("LoadAd");
        // Removing first also moves a returning listener to the end of the notification order.
        _onFullScreenLoadListeners.Remove(listener);
        _onFullScreenLoadListeners.Add(listener);

        // Removing a handler that was never added does nothing, so the first load goes through the
        // same path as later ones.
        interstitialAd.OnAdLoaded -= HandleOnAdLoaded;
        interstitialAd.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        interstitialAd.OnAdShown -= HandleOnAdShown;
        interstitialAd.OnAdClicked -= HandleOnAdClicked;
        interstitialAd.OnAdClosed -= HandleOnAdClosed;
        interstitialAd.OnAdLoaded += HandleOnAdLoaded;
        interstitialAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitialAd.OnAdShown += HandleOnAdShown;
        interstitialAd.OnAdClicked += HandleOnAdClicked;
        interstitialAd.OnAdClosed += HandleOnAdClosed;
        interstitialAd.LoadAd();
        Player.getPlayer().sendEvent(Event.PassGame_AdInterstitial_Loading);
        sendInitEvent4WebEye();
    }

    /// <summary>
    /// Sends at most one INIT event per install-relative day. With day 3 stored and today also day
    /// 3, nothing is sent; on day 4 it sends INIT{4} and stores 4.
    /// </summary>
    void sendInitEvent4WebEye()
    {
        long installTime = Prefmanager.get().getInstallTimeStamp();
        long currentTime = Timestamp.GetTimeStamp();
        int dayfromStart = Timestamp.GetDayDiff(installTime, currentTime);
        if (Prefmanager.get().getLastFullscreenInitDay() != dayfromStart)
        {
            Player.getPlayer().sendEventWithValue("IPU_Interstitial", "INIT{" + dayfromStart + "}");
            Prefmanager.get().setLastFullscreenInitAtDay(dayfromStart);
        }
    }
    /// <summary>
    /// Runs before Show, so GetReadyLineItem reports the network of the ad about to be shown. The
    /// IPU event is sent on every show.
    /// </summary>
    void sendShowEvent4WebEye()
    {
        long installTime = Prefmanager.get().getInstallTimeStamp();
        long currentTime = Timestamp.GetTimeStamp();
        int dayfromStart = Timestamp.GetDayDiff(installTime, currentTime);
        Player.getPlayer().sendEventWithValue("IPU_Interstitial", "IPU{" + dayfromStart + "}");
        var network = interstitialAd.GetReadyLineItem().GetNetwork();
        string networkString = network.ToString();
        Player.getPlayer().sendEventWithValue("Impression_Inter", networkString);
    }

    /// <summary>
    /// Unlike LoadAd, this does not remove an existing entry, so adding a listener twice makes it
    /// get notified twice.
    /// </summary>
    public void addOnFullScreenLoadListener(OnFullScreenLoadListener listener)
    {
        _onFullScreenLoadListeners.Add(listener);
    }

    public void ShowAd()
    {
        log("showAd");
        // When no ad is ready, nothing is shown or sent and no listener is told.
        if (interstitialAd.IsReady())
        {
            sendShowEvent4WebEye();
            interstitialAd.Show();
        }
    }

    #region Interstitial callback 
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        log("OnAdLoaded");
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _onFullScreenLoadListeners.Count; i++)
            {
                _onFullScreenLoadListeners[i].onFullscreenLoaded(this);
            }
        }, null);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        log("OnAdFailedToLoad event received with error: " + args.AdError);
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _onFullScreenLoadListeners.Count; i++)
            {
                _onFullScreenLoadListeners[i].onFullscreenLoadFailure(this, args.AdError.GetCode());
            }
        }, null);
    }

    public void HandleOnAdShown(object sender, EventArgs args)
    {
        log("OnAdShown");
        Player.getPlayer().sendEvent(Event.InterstitialAd_Show);
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _onFullScreenLoadListeners.Count; i++)
            {
                _onFullScreenLoadListeners[i].onFullscreenAdShowd(this);
            }

            // Paired with playFightBackgroundAudio in the closed handler, and runs after the
            // listeners have been called.
            Player.getPlayer().pauseFightBackgroundAudio();
        }, null);
    }

    public void HandleOnAdClicked(object sender, EventArgs args)
    {
        log("OnAdClicked");
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _onFullScreenLoadListeners.Count; i++)
            {
                _onFullScreenLoadListeners[i].onFullscreenAdClicked(this);
            }
        }, null);
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        log("OnAdClosed");
        Loom.QueueOnMainThread((param) =>
        {
            for (int i = 0; i < _onFullScreenLoadListeners.Count; i++)
            {
                _onFullScreenLoadListeners[i].onFullscreenAdDismissed(this);
            }

            Player.getPlayer().playFightBackgroundAudio();
        }, null);
    }

    #endregion

    public void destroy()
    {
        // The null check makes repeated calls do nothing. The listener list is kept.
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
            interstitialAd = null;
        }
    }
    void log(string message)
    {
        LogUtils.Log(string.Format("[FullscreenAdLoader]-[{0}]", message));
    }
}
