/*
 * Wraps an SDK mixed view ad shown for one scene name. InitMixViewAd must run before loadAd: it
 * builds the ad with a layout file, a clickable area, a 300 by 250 banner size and a
 * bottom-relative position, subscribes the handlers and draws a new GUID as client id. loadAd
 * keeps a single listener and starts the load. Handlers queue work through Loom and call the
 * listener only when one is set.
 */
using System;
using TaurusXAdSdk.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class NativeAdLoader
{
    private TaurusXAdSdk.Api.MixViewAd mixViewAd;
    /// <summary>
    /// Only one listener is kept, and each loadAd call replaces it.
    /// </summary>
    private OnNativeAdListener _listener;
    private string _clientId;
    private string _scene;

    public NativeAdLoader(string scene)
    {
        _scene = scene;
    }
    public void InitMixViewAd()
    {
        string adUnitId = "YOUR_NATIVE_AD_UNIT_ID";
        var adlayout = new NativeAdLayout("taurusx_ads_nativead_large_1.xml");
        mixViewAd = new TaurusXAdSdk.Api.MixViewAd(adUnitId);

        // Limits the clickable parts of the native layout to the body, call-to-action, custom view
        // and title.
        adlayout.SetInteractiveArea(InteractiveArea.Builder()
            .AddBody()
            .AddCallToAction()
            .AddCustomView()
            .AddTitle());
        mixViewAd.SetNativeAdLayout(adlayout);
        mixViewAd.SetBannerAdSize(BannerAdSize.BANNER_300_250);
        mixViewAd.SetPositionRelative(AdPosition.Bottom, 0, -50);

        mixViewAd.OnAdLoaded += HandleOnAdLoaded;
        mixViewAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        mixViewAd.OnAdShown += HandleOnAdShown;
        mixViewAd.OnAdClicked += HandleOnAdClicked;
        mixViewAd.OnAdClosed += HandleOnAdClosed;
        // Stays the same until InitMixViewAd runs again, so every recordNativeAD call for this ad
        // passes the same id.
        _clientId = Guid.NewGuid().ToString();
    }

    public void loadAd(OnNativeAdListener listener)
    {
        _listener = listener;
        mixViewAd.LoadAd();
        Player.getPlayer().logI("NativeAdLoader", "loadAd");
    }

    #region banner callback handlers

    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        Player.getPlayer().logI("NativeAdLoader", "HandleOnAdLoaded");
        Loom.QueueOnMainThread((param) =>
        {
            if (_listener != null)
            {
                _listener.onAdLoaded(this);
            }
        }, null);
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Player.getPlayer().logI("NativeAdLoader", "HandleOnAdFailedToLoad");
        MonoBehaviour.print("HandleOnAdFailedToLoad event received with error: " +
                            args.AdError);
        Loom.QueueOnMainThread((param) =>
        {
            if (_listener != null)
            {
                // Passes -1 rather than an SDK error code; the actual error is only printed.
                _listener.onAdLoadFailure(this, -1);
            }
        }, null);
    }

    public void HandleOnAdShown(object sender, EventArgs args)
    {
        Player.getPlayer().logI("NativeAdLoader", "HandleOnAdShown");
        MonoBehaviour.print("HandleOnAdShown event received");
        Loom.QueueOnMainThread((param) =>
        {
            // The analytics event and the scene record are sent even when no listener is set.
            Player.getPlayer().sendEvent(Event.NativeAd_Show);
            Player.getPlayer().recordNativeAD(_clientId, _scene);
            if (_listener != null)
            {
                _listener.onAdShown(this);
            }
        }, null);
    }

    public void HandleOnAdClicked(object sender, EventArgs args)
    {
        Player.getPlayer().logI("NativeAdLoader", "HandleOnAdClicked");
        MonoBehaviour.print("HandleOnAdClicked event received");
        Loom.QueueOnMainThread((param) =>
        {
            if (_listener != null)
            {
                _listener.onAdClicked(this);
            }
        }, null);
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        Player.getPlayer().logI("NativeAdLoader", "HandleOnAdClosed");
        MonoBehaviour.print("HandleOnAdClosed event received");
        // Closing is only logged; the listener receives no callback.
        Loom.QueueOnMainThread((param) =>
        {
        }, null);
    }

    #endregion
}
