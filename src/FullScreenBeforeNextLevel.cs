/// <summary>
/// Preloads one interstitial to show between levels and tracks whether it is ready.
/// </summary>
public class FullScreenBeforeNextLevel : OnFullScreenLoadListener
{
    private FullscreenAdLoader _loader;
    private bool _isLoadSuccess = false;
    private bool _isLoading = false;

    /// <summary>
    /// Each call destroys the old loader and builds a new one, so a prepared ad is replaced, not
    /// reused.
    /// </summary>
    public void Prepare()
    {
        if (_loader != null)
        {
            _loader.destroy();
        }
        _loader = new FullscreenAdLoader();
        _loader.InitAd();
        _loader.LoadAd(this);
        _isLoadSuccess = false;
        _isLoading = true;
    }

    public bool IsLoaded()
    {
        return _isLoadSuccess;
    }

    public bool IsLoading()
    {
        return _isLoading;
    }

    /// <summary>
    /// Does nothing until the load callback has set the success flag.
    /// </summary>
    public void Show()
    {
        if (_isLoadSuccess)
        {
            _loader.ShowAd();
        }
    }

    public void onFullscreenAdClicked(FullscreenAdLoader loader)
    {
    }

    /// <summary>
    /// The loader is destroyed; Prepare must run again before the next Show.
    /// </summary>
    public void onFullscreenAdDismissed(FullscreenAdLoader loader)
    {
        _loader.destroy();
        _isLoadSuccess = false;
    }

    public void onFullscreenAdShowd(FullscreenAdLoader loader)
    {
    }

    public void onFullscreenLoaded(FullscreenAdLoader loader)
    {
        _isLoadSuccess = true;
        _isLoading = false;
    }

    /// <summary>
    /// A failure leaves _isLoadSuccess false, so IsLoaded and IsLoading both report false until the
    /// next Prepare.
    /// </summary>
    public void onFullscreenLoadFailure(FullscreenAdLoader loader, int errorCode)
    {
        _isLoading = false;
    }
}
