/*
 * Receives TaurusX fullscreen ad events for a FullscreenAdLoader: loaded, load failure with an
 * integer error code, shown, dismissed and clicked. Each callback passes the loader that raised
 * it.
 */
using TaurusXAdSdk;
using UnityEngine;
using UnityEngine.SceneManagement;

public interface OnFullScreenLoadListener
{
    public void onFullscreenLoaded(FullscreenAdLoader loader);
    public void onFullscreenLoadFailure(FullscreenAdLoader loader, int errorCode);
    public void onFullscreenAdShowd(FullscreenAdLoader loader);
    public void onFullscreenAdDismissed(FullscreenAdLoader loader);
    public void onFullscreenAdClicked(FullscreenAdLoader loader);
}
