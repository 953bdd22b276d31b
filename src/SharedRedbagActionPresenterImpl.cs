/*
 * Claims a shared red envelope by posting the device ID and the envelope's reId, as a coroutine
 * the caller must start. It reports to the attached view: a network or HTTP failure gives code -1,
 * and a nonzero response code is passed on. Code 0 saves the returned user data, then reports
 * success with the original RB.
 */
using System.Collections;
using UnityEngine.Networking;

public class SharedRedbagActionPresenterImpl : SharedRedbagActionPresenter
{
    private SharedRedbagActionView _view;
    
    public void Attach(SharedRedbagActionView view)
    {
        this._view = view;
    }
    
    public IEnumerator prepareDoReceiveSharedRedbag(RB redbag)
    {
        // This call has no null check, unlike the later ones, so Attach must run before the
        // coroutine starts.
        _view.showReceiveSharedRedbagLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest http = HttpUtils.postReceivShareRedbag(deviceId, redbag.reId);
        yield return http.SendWebRequest();
        HttpUtils.printHttpRequestInfo(http);
        if (_view != null)
        {
            _view.dismissReceiveSharedRedbagLoading();
        }
        if (http.isHttpError || http.isNetworkError)
        {
            if (_view != null)
            {
                _view.onReceiveSharedRedbagResult(false, -1, null);
            }

        }
        else
        {
            UserInfoResponse response = UserInfoResponse.parse(http.downloadHandler.text);
            if (response.code != 0)
            {
                //异常
                if (_view != null)
                {
                    _view.onReceiveSharedRedbagResult(false, response.code, null);
                }
            }
            else
            {
                //保存用户信息
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onReceiveSharedRedbagResult(true, 0, redbag);
                }
            }
        }
    }

}
