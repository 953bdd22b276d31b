/*
 * Wraps one banner ad for one scene and passes its events on to registered listeners.
 * RequestBanner and destroy need InitAdLoader to have run first, because InitAdLoader builds the
 * BannerAd from the configured ad id and subscribes the Handle methods to its events.
 * RequestBanner registers its caller and starts a load. Each ad callback is queued through Loom to
 * the main thread, where the listeners in _listeners are notified in list order. A shown ad is
 * also recorded against this loader's scene and its per-instance request id.
 */
using System;
using System.Collections.Generic;
using TaurusXAdSdk.Api;

public class BannerAdLoader
{
	private BannerAd _bannerAd;

	private string _scene;

	private string _clientRequestId;

	/// <summary>
	/// addOnBannerAdLoaderListener does not check for duplicates, so a listener added twice there
	/// is notified twice for each event.
	/// </summary>
	private List<OnBannerAdLoaderListener> _listeners = new List<OnBannerAdLoaderListener>();

	public BannerAdLoader(string scene)
	{
		_scene = scene;
		// Generated once per loader, so every shown event from this instance is recorded under the
		// same id.
		_clientRequestId = Guid.NewGuid().ToString();
	}

	public void InitAdLoader()
	{
		log("InitAdLoader");
		string taurusXBannerAdId = DataManager.get().GetAdConfig().getTaurusXBannerAdId();
		_bannerAd = new BannerAd(taurusXBannerAdId);
		_bannerAd.SetPosition(BannerAdPosition.Bottom);
		_bannerAd.OnAdLoaded += HandleOnAdLoaded;
		_bannerAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		_bannerAd.OnAdShown += HandleOnAdShown;
		_bannerAd.OnAdClicked += HandleOnAdClicked;
		_bannerAd.OnAdClosed += HandleOnAdClosed;
	}

	public void addOnBannerAdLoaderListener(OnBannerAdLoaderListener onBannerAdLoaderListener)
	{
		_listeners.Add(onBannerAdLoaderListener);
	}

	/// <summary>
	/// The same listener asked twice is kept once.
	/// </summary>
	public void RequestBanner(OnBannerAdLoaderListener listener)
	{
		log("RequestBanner");
		_listeners.Remove(listener);
		_listeners.Add(listener);
		// Size and position are set again before each load, so every request uses a 300x250 banner
		// at the bottom.
		_bannerAd.SetAdSize(BannerAdSize.BANNER_300_250);
		_bannerAd.SetPosition(BannerAdPosition.Bottom);
		_bannerAd.LoadAd();
	}

	public void HandleOnAdLoaded(object sender, EventArgs args)
	{
		log("OnAdLoaded");
		// Listeners are called from the main-thread queue rather than directly inside the ad
		// callback.
		Loom.QueueOnMainThread(delegate
		{
			for (int i = 0; i < _listeners.Count; i++)
			{
				_listeners[i].onBannerAdLoaded(this);
			}
		}, null);
	}

	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		log("OnAdFailedToLoad event received with error: " + args.AdError);
		Loom.QueueOnMainThread(delegate
		{
			for (int i = 0; i < _listeners.Count; i++)
			{
				// Listeners receive only the numeric error code; the full error appears only in
				// the log.
				_listeners[i].onBannerAdLoadFailure(this, args.AdError.GetCode());
			}
		}, null);
	}

	public void HandleOnAdShown(object sender, EventArgs args)
	{
		log("OnAdShown");
		Loom.QueueOnMainThread(delegate
		{
			for (int i = 0; i < _listeners.Count; i++)
			{
				_listeners[i].onBannerAdShown(this);
			}
			// The shown ad is recorded only after every listener has been notified.
			Player.getPlayer().recordNativeAD(_clientRequestId, _scene);
		}, null);
	}

	public void HandleOnAdClicked(object sender, EventArgs args)
	{
		log("OnAdClicked");
		Loom.QueueOnMainThread(delegate
		{
			for (int i = 0; i < _listeners.Count; i++)
			{
				_listeners[i].onBannerAdClicked(this);
			}
		}, null);
	}

	public void HandleOnAdClosed(object sender, EventArgs args)
	{
		// Close is only logged, and no listener method is called for it.
		log("HandleOnAdClosed event received");
	}

	public void destroy()
	{
		// Nulling the field makes a second destroy call a no-op. After that, InitAdLoader must run
		// again before RequestBanner.
		if (_bannerAd != null)
		{
			_bannerAd.Destroy();
			_bannerAd = null;
		}
	}

	private void log(string message)
	{
		LogUtils.Log(string.Format("[BannerAdLoader]-[{0}]", message));
	}
}
