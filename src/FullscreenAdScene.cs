/*
 * Tracks one fullscreen ad through three flags that the loader's callbacks update. prepare builds
 * and starts a new FullscreenAdLoader unless an unused ad is already loaded. The loaded callback
 * sets the loaded flag, the shown callback marks the ad used, and the dismissed callback releases
 * the loader. Because the flags stay loaded and used after dismissal, the next prepare loads a
 * fresh ad.
 */
using UnityEngine;
public class FullscreenAdScene : OnFullScreenLoadListener{
    private FullscreenAdLoader _fullscreenAdLoader;
    private bool _loadedFlag;
    private bool _usedFlag;
    private bool _loadingFlag;
    
    private string _scene;


    public FullscreenAdScene()
    {
    }
  
    public void prepare()
    {
        // The loaded flag is also false while a load is in progress, so calling prepare during
        // loading discards the pending loader and starts another one.
        if (_loadedFlag == false || _usedFlag == true)
        {
            destroy();
            _fullscreenAdLoader = new FullscreenAdLoader();
            _fullscreenAdLoader.InitAd();
            // This object is passed as the listener, so the callbacks below change the flags.
            _fullscreenAdLoader.LoadAd(this);
            _loadedFlag = false;
            _loadingFlag = true;
            _usedFlag = false;
        }
    }

    public FullscreenAdLoader getFullscreenAdLoader()
    {
        // Returns null before the first prepare and after a dismissal.
        return _fullscreenAdLoader;
    }

    private void destroy()
    {
        if (_fullscreenAdLoader != null)
        {
            _fullscreenAdLoader.destroy();
            _fullscreenAdLoader = null;
        }
    }

    public bool isLoaded()
    {
        return _loadedFlag;
    }

    public bool isLoading()
    {
        return _loadingFlag;
    }

    public bool isUsed()
    {
        return _usedFlag;
    }

    public void onFullscreenLoaded(FullscreenAdLoader loader)
    {
        _loadedFlag = true;
        _loadingFlag = false;
    }

    /// <summary>
    /// The error code is ignored. Both flags are cleared, so the next prepare retries.
    /// </summary>
    public void onFullscreenLoadFailure(FullscreenAdLoader loader, int errorCode)
    {
        _loadedFlag = false;
        _loadingFlag = false;
    }

    public void onFullscreenAdShowd(FullscreenAdLoader loader)
    {
        _usedFlag = true;
    }

    public void onFullscreenAdDismissed(FullscreenAdLoader loader)
    {
        // Only the loader is released here. The used flag stays true, which is what makes the next
        // prepare rebuild.
        destroy();
    }

    public void onFullscreenAdClicked(FullscreenAdLoader loader)
    {
    }
}
