/*
 * Claims a daily red bag for this device on the server and reports the outcome to the attached
 * view. Attach must run before the coroutine starts, because the loading call at the start has no
 * null check; the calls made after the request are guarded. An HTTP or network error reports code
 * -1. A nonzero server code is passed through, and only code 0 stores the returned user data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class DailyRedbagActionPresenterImpl : DailyRedbagActionPresenter
{
    private DailyRedbagActionView _view;

    public void Attach(DailyRedbagActionView dailyRedbagView)
    {
        _view = dailyRedbagView;
    }

    public IEnumerator prepareDoReceiveDailyRedbag(RB redbag)
    {
        _view.showReceiveDailyBagLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest postReq =  HttpUtils.postReceiveDailyRedbag(deviceId,redbag.reId);
        yield return postReq.SendWebRequest();
        HttpUtils.printHttpRequestInfo(postReq);
        if (_view != null)
        {
            _view.dismissReceiveDailyBagLoading();
        }
        // The loading indicator is dismissed before this branch, so it closes on success and on
        // failure alike.
        if (postReq.isHttpError || postReq.isNetworkError)
        {
            if (_view != null)
            {
                _view.onReceiveDailyRedbagResult(false, -1, redbag);
            }
        }
        else
        {
            var response = UserInfoResponse.parse(postReq.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onReceiveDailyRedbagResult(false, response.code, redbag);
                }
            }
            else
            {
                // The user data is saved before the view is told of success, so a handler that
                // reads Prefmanager sees the new balance.
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onReceiveDailyRedbagResult(true, 0, redbag);
                }
            }
           
        }      
    }
}
