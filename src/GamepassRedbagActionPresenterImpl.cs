/*
 * Claims a game-pass red bag, optionally marked as earned with a rewarded video, and reports the
 * outcome to the attached view. Attach must run first, because the loading call has no null check.
 * Unlike the other claim flows, it saves the returned user data for every parsed response, even
 * when the code is nonzero. Failure results carry a null red bag: code -1 for HTTP or network
 * errors, otherwise the server's code.
 */
using System.Collections;
using UnityEngine.Networking;

public class GamepassRedbagActionPresenterImpl:GamepassRedbagActionPresenter
{
    private GamepassRedbagActionView _view;

    public void Attach(GamepassRedbagActionView view)
    {
        _view = view;
    }
    public IEnumerator prepareReceiveGamePassRedbag(RB redbag,bool withRewardedVideo)
    {
        _view.showReceiveGamePassRedbagLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        
        using UnityWebRequest postReq =  HttpUtils.postReceivGamepassRedbag(deviceId,redbag.reId,withRewardedVideo);
        yield return postReq.SendWebRequest();
        HttpUtils.printHttpRequestInfo(postReq);
        if(_view != null)
        {
            _view.dismissReceiveGamePassRedbagLoading();
        }
        if (postReq.isHttpError || postReq.isNetworkError)
        {      
            if (_view != null)
            {
                _view.onReceiveGamePassRedbagResult(false, -1,null);
            }
        }
        else
        {
            var response = UserInfoResponse.parse(postReq.downloadHandler.text);
            // This runs before the code check, so a failed claim also overwrites the stored user
            // with response.data.
            Prefmanager.get().setUserInfo(response.data);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onReceiveGamePassRedbagResult(false, response.code, null);
                }
            }
            else
            {
                if (_view != null)
                {
                    _view.onReceiveGamePassRedbagResult(true, 0,redbag);
                }
            }
        }
    }
}
