/*
 * Builds a splash ad from the configured unit id with a fresh GUID as client id. Show displays it
 * in portrait and records that id, so InitSplashAd must run first.
 */
using System;
using TaurusXAdSdk.Api;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Object = UnityEngine.Object;


public class SplashAdLoader
{
    TaurusXAdSdk.Api.SplashAd splashAd;
    private string _clientId;

    public void InitSplashAd()
    {
        string adUnitId = DataManager.get().GetAdConfig().getTaurusXSplashAdId();
        splashAd = new TaurusXAdSdk.Api.SplashAd(adUnitId);
        _clientId = Guid.NewGuid().ToString();
    }

    public void Show()
    {
        splashAd.Show(SplashOrientation.Portrait);
        Player.getPlayer().recordOpenScreenAD(_clientId);
    }
}
