/*
 * Runs the withdrawal screen's server calls and relays WeChat callbacks. Each public request
 * method starts a coroutine on the attached view, cast to a MonoBehaviour; the coroutine sends a
 * request built by HttpUtils with the stored device id, parses the JSON reply, stores returned
 * user data in Prefmanager where the reply holds it, and reports to the view with code 0, the
 * server's code, or -1 for HTTP and network failures. Two AndroidJavaProxy classes forward Java
 * share and login callbacks to the same view. Attach must run before any other call, since it sets
 * the view and creates both listeners.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Implements the Java interface named in the base constructor; the Java side reaches these methods
/// by name, so renaming them breaks the callbacks.
/// </summary>
public class WXShareListener : AndroidJavaProxy
{
    WithdrawMainView _view;
    public WXShareListener(WithdrawMainView view) : base("com.telnorix.orca.leisuregame.wxapi.WXShareListener")
    {
        _view = view;
    }


    /// <summary>
    /// Shows the failure reason in a toast, then forwards it to the view as the error code.
    /// </summary>
    public void onWechatShareError(string reason)
    {
        ((WithdrawMainDialog)_view).ShowBottomToast("onWechatShareError:" + reason);
        LogUtils.Log("onWechatShareError!!!");
        if (_view != null)
        {
            _view.onShareResult(false, reason);
        }
    }

    /// <summary>
    /// Success carries no error code, so null is passed.
    /// </summary>
    public void onWechatShareSuccess()
    {
        LogUtils.Log("onWechatShareSuccess!!!");

        if (_view != null)
        {
            _view.onShareResult(true, null);
        }
    }
}


/// <summary>
/// On success the message string becomes the bind code that onBindWechatResult sends to
/// bindWechatInfo.
/// </summary>
public class WXLoginListener : AndroidJavaProxy
{
    WithdrawMainView _view;
    public WXLoginListener(WithdrawMainView view) : base("com.telnorix.orca.leisuregame.wxapi.WXLoginListener")
    {
        _view = view;
    }

    public void onLoginSuccess(string message)
    {
        LogUtils.Log("onWechatLoginSuccess " + message);
        if (_view != null)
        {
            _view.onBindWechatResult(true, null, message);
        }
    }
    public void onLoginFailure(string erroCode)
    {
        LogUtils.Log("onWechatLoginFailure " + erroCode);
        if (_view != null)
        {
            _view.onBindWechatResult(false, erroCode, null);
        }
    }
}


public class WithdrawMainPresenterImpl : WithdrawMainPresenter
{


    /// <summary>
    /// Null after Detach; each coroutine rechecks it after its request returns, since the view may
    /// be detached while a request is in flight. Calls made before the first yield assume it is
    /// set.
    /// </summary>
    WithdrawMainView _view;
    /// <summary>
    /// Created once per Attach around the view given there; Detach leaves them holding that view.
    /// </summary>
    WXShareListener _wxShareListener;
    WXLoginListener _wxLoginListener;


    /// <summary>
    /// The dialog passes this proxy along with the share text when it starts a share.
    /// </summary>
    public WXShareListener getWXSHareListener()
    {
        return _wxShareListener;
    }

    public WXLoginListener GetWXLoginListener()
    {
        return _wxLoginListener;
    }


    public void applyWithdraw(WithdrawItemModel withdrawItemModel)
    {
        ((BaseWindowController)_view).StartCoroutine(prepareWithdrawApply(withdrawItemModel));
    }

    /// <summary>
    /// Shows loading, posts the chosen item's id, and on a zero code stores the returned user so
    /// later reads of Prefmanager see the server's copy.
    /// </summary>
    IEnumerator prepareWithdrawApply(WithdrawItemModel withdrawItemModel)
    {
        _view.showLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest request = HttpUtils.postWithdrawApply(deviceId, withdrawItemModel.itemId);
        // Execution resumes on a later frame once the request finishes or fails.
        yield return request.SendWebRequest();
        HttpUtils.printHttpRequestInfo(request);
        if (_view != null)
        {
            _view.dismissLoading();
        }
        // isHttpError covers error status codes and isNetworkError connection failures; both
        // become code -1 without reading the body.
        if (request.isHttpError || request.isNetworkError)
        {
            if (_view != null)
            {
                _view.onApplyWithdrawResult(false, -1, "");
            }
        }
        else
        {
            UserInfoResponse response = UserInfoResponse.parse(request.downloadHandler.text);
            // A nonzero code is the server's own error, passed on with its message.
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onApplyWithdrawResult(false, response.code, response.message);
                }
            }
            else
            {
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onApplyWithdrawResult(true, 0, "");
                }
            }
        }
    }


    public void Attach(WithdrawMainView view)
    {
        _view = view;
        _wxShareListener = new WXShareListener(_view);
        _wxLoginListener = new WXLoginListener(_view);
    }

    /// <summary>
    /// Only clears the view; coroutines already running keep going and skip their callbacks.
    /// </summary>
    public void Detach()
    {
        _view = null;
    }

    public void fetchWithItems()
    {
        ((MonoBehaviour)_view).StartCoroutine(prepareFetchWithdrawItems());
    }

    /// <summary>
    /// Unlike the other requests, loading is dismissed inside each branch, after the body is parsed
    /// on the success path.
    /// </summary>
    IEnumerator prepareFetchWithdrawItems()
    {
        _view.showLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest request = HttpUtils.getWithdrawItems(deviceId);

        yield return request.SendWebRequest();
        HttpUtils.printHttpRequestInfo(request);
        if ((request.isHttpError || request.isNetworkError))
        {
            if (_view != null)
            {
                _view.dismissLoading();
                _view.onWithdrawItemsResult(false, -1, null);
            }
        }
        else
        {
            WithdrawItemModelsResponse response =
             WithdrawItemModelsResponse.parse(request.downloadHandler.text);
            if (_view != null)
            {
                _view.dismissLoading();
            }
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onWithdrawItemsResult(false, response.code, null);
                }
            }
            else
            {
                if (_view != null)
                {
                    _view.onWithdrawItemsResult(true, 0, response.data);
                }
            }
        }
    }


    /// <summary>
    /// Same flow as the withdraw request, posting the id and name and passing the stored user back
    /// on success.
    /// </summary>
    IEnumerator prepareBindIdCardAndName(string id, string name)
    {
        _view.showLoading();
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest request = HttpUtils.postBindUserInfo(deviceId, id, name);
        yield return request.SendWebRequest();
        HttpUtils.printHttpRequestInfo(request);
        if (_view != null)
        {
            _view.dismissLoading();
        }
        if (request.isHttpError || request.isNetworkError)
        {
            if (_view != null)
            {
                _view.onBindUserInfoResult(false, -1, null);
            }
        }
        else
        {
            UserInfoResponse response = UserInfoResponse.parse(request.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onBindUserInfoResult(false, response.code, null);
                }
            }
            else
            {
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onBindUserInfoResult(true, 0, response.data);
                }
            }
        }
    }

    /// <summary>
    ///  绑定Wechat的信息（构造）
    /// </summary>
    /// <param name="wechatCode"></param>
    public void bindWechatInfo(string wechatCode)
    {
        ((MonoBehaviour)_view).StartCoroutine(prepareBindWechatInfo(wechatCode));
    }

    /// <summary>
    /// Shows no loading dialog, unlike the withdraw and identity requests.
    /// </summary>
    IEnumerator prepareBindWechatInfo(string wechatCode)
    {
        string deviceId = Prefmanager.get().getDeviceId();

        using UnityWebRequest request = HttpUtils.postBindWechat(deviceId, wechatCode);
        yield return request.SendWebRequest();
        HttpUtils.printHttpRequestInfo(request);
        if (request.isHttpError || request.isNetworkError)
        {
            if (_view != null)
            {
                _view.onBindWechatInfoResult(false, -1, null);
            }
        }
        else
        {
            UserInfoResponse response = UserInfoResponse.parse(request.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onBindWechatInfoResult(false, response.code, null);
                }
            }
            else
            {
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onBindWechatInfoResult(true, 0, response.data);
                }
            }
        }
    }
    //绑定用户的账号和身份信息
    public void bindIdCardAndName(string id, string name)
    {
        ((MonoBehaviour)_view).StartCoroutine(prepareBindIdCardAndName(id, name));
    }

    /// <summary>
    /// The login result returns through WXLoginListener to the view's onBindWechatResult, which
    /// calls bindWechatInfo with the received code.
    /// </summary>
    public void retriveWechatInfo()
    {
        Player.getPlayer().retriveWechatInfo(GetWXLoginListener());
    }

    public void fetchSharedMessage()
    {

        ((MonoBehaviour)_view).StartCoroutine(prepareFetchShareMessage());
    }

    /// <summary>
    /// No loading dialog; on success the view receives response.data and starts the share from it.
    /// </summary>
    IEnumerator prepareFetchShareMessage()
    {
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest request = HttpUtils.getSharedRedbags(deviceId);
        yield return request.SendWebRequest();
        HttpUtils.printHttpRequestInfo(request);
        if (request.isHttpError || request.isNetworkError)
        {
            if (_view != null)
            {
                _view.onShareMessageResult(false, -1, null);
            }
        }
        else
        {
            ShareRedbagResponse response = ShareRedbagResponse.parse(request.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onShareMessageResult(false, response.code, null);
                }
            }
            else
            {
                if (_view != null)
                {
                    _view.onShareMessageResult(true, 0, response.data);
                }
            }
        }
    }
}
