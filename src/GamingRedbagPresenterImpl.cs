/*
 * Claims a gaming red bag, as a normal or a doubled (video) claim, and reports the outcome to the
 * attached view. Both coroutines need a view when they start, because the loading call is
 * unguarded. After the request, each view call is skipped if Detach has cleared _view in the
 * meantime. Failures pass a null red bag with code -1 for transport errors or the server's code.
 * User data is saved only on code 0.
 */
using System.Collections;
using UnityEngine.Networking;

public class GamingRedbagPresenterImpl : GamingRedbagPresenter
{
    private GamingRedbagView _view;

    public void Attach(GamingRedbagView gamingRedbagView)
    {
        _view = gamingRedbagView;
    }

    /// <summary>
    /// Calling this while a request is in flight stops its result from reaching the view, although
    /// the request still completes.
    /// </summary>
    public void Detach()
    {
        _view = null;
    }

    
    public IEnumerator prepareReceiveGamingRedbag(RB redbag)
    {
        _view.showReceiveGamingRedbagLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        
        using UnityWebRequest postReq =  HttpUtils.postReceivGamingRedbag(deviceId,redbag.reId);
        yield return postReq.SendWebRequest();
        HttpUtils.printHttpRequestInfo(postReq);
        if(_view != null)
        {
            _view.dismissReceiveGamingRedbagLoading();
        }
        if (postReq.isHttpError || postReq.isNetworkError)
        {      
            if (_view != null)
            {
                _view.onReceiveGamingRedbagResult(false, -1,null);
            }
        }
        else
        {
            var response = UserInfoResponse.parse(postReq.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onReceiveGamingRedbagResult(false, response.code, null);
                }
            }
            else
            {
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onReceiveGamingRedbagResult(true, 0,redbag);
                }
            }

        }
    }


    /// <summary>
    /// Same flow as prepareReceiveGamingRedbag, but it posts with the video flag set to true and
    /// reports through onReceiveGamingDoubleRedbagResult.
    /// </summary>
    public IEnumerator prepareReceiveGamingDoubleRedbag(RB redbag)
    {
        _view.showReceiveGamingRedbagLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        
        using UnityWebRequest postReq =  HttpUtils.postReceivGamingRedbagWithVideo(deviceId,redbag.reId,true);
        yield return postReq.SendWebRequest();
        HttpUtils.printHttpRequestInfo(postReq);
        if (_view != null)
        {
            _view.dismissReceiveGamingRedbagLoading();
        }
        if (postReq.isHttpError || postReq.isNetworkError)
        {
            if (_view != null)
            {
                _view.onReceiveGamingDoubleRedbagResult(false, -1,null);
            }
        }
        else
        {
            var response = UserInfoResponse.parse(postReq.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onReceiveGamingDoubleRedbagResult(false, response.code, null);
                }
            }
            else
            {
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onReceiveGamingDoubleRedbagResult(true, 0,redbag);
                }
            }

        }
    }
    
    
}
