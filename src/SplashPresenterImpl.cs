/*
 * Runs the splash-screen network requests as coroutines started on the attached view, so Attach
 * must come before any fetch. The user info, secret key and red envelope requests share one
 * pattern: code -1 for a network or HTTP error, the server's nonzero code otherwise, and on code 0
 * the data is stored before the success callback. Once Detach clears the view, callbacks are
 * skipped but received data is still saved. Game level data falls back to a cached copy and then
 * to a bundled JSON configuration.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class SplashPresenterImpl : SplashPresenter
{
    private SplashView _view;
    /// <summary>
    /// Both request IDs are created once per presenter and reused on every retry, so repeated
    /// fetches from one presenter send the same ID.
    /// </summary>
    private string _clientRequestIdDailyRedbag;
    private string _clientRequestIdStageRedbag;

    public SplashPresenterImpl()
    {
        _clientRequestIdDailyRedbag = System.Guid.NewGuid().ToString();
        _clientRequestIdStageRedbag = System.Guid.NewGuid().ToString();
    }

    public void Attach(SplashView view)
    {
        this._view = view;
    }

    public void Detach()
    {
        _view = null;
    }

    public void fetchGameLevelData()
    {
        float lastTime = Prefmanager.get().getLastFetchGameDataTime();
        long currentTime = Timestamp.GetTimeStamp();
        GameData gameData = Prefmanager.get().GetGameData();
        LogUtils.Log("------------------------timeStamp - lastFetchTime：" + (currentTime - lastTime));
        // Goes to the network when nothing is cached or when more than 300000 Timestamp units have
        // passed since the last successful fetch. Otherwise it replies at once with the cached
        // data and fromNet false.
        if (gameData==null || currentTime - lastTime > 300000f)
        {
            _view.StartCoroutine(prepareGetGameLevelData());
        }
        else
        {
            _view.onFetchedGameLevelDataResult(true, 0,gameData,false);
        }
    }

    public void fetchUserInfo()
    {
        _view.StartCoroutine(prepareGetUserInfo());
    }

    public GameData gameDataFromConfiguration()
    {
        string dataString = Constants.LOCAL_CONFIG;
        // A null or empty bundled configuration yields null, which the error path turns into a
        // failure result.
        if (dataString==null || "".Equals(dataString))
        {
            return null;
        }
        return LitJson.JsonMapper.ToObject<GameData>(dataString);
    }

    private IEnumerator prepareGetGameLevelData()
    {
        using UnityWebRequest http = HttpUtils.getGameDataRequest();
        yield return http.SendWebRequest();
        HttpUtils.printHttpRequestInfo(http);
        // On failure the cached data is preferred, then the bundled configuration. Only when both
        // are missing does the view get a failure with code -1.
        if (http.isNetworkError || http.isHttpError)
        {
            if (_view != null)
            {
                GameData localGameData = Prefmanager.get().GetGameData();
                if (localGameData != null)
                {
                    _view.onFetchedGameLevelDataResult(true, 0, localGameData, false);
                    yield break;
                } else
                {
                    localGameData = gameDataFromConfiguration();
                    if (localGameData == null)
                    {
                        _view.onFetchedGameLevelDataResult(false,-1,null,false);
                    }
                    else
                    {
                        _view.onFetchedGameLevelDataResult(true, 0, localGameData, false);
                    }
                }
            }
        }
        else
        {
            GameData data = GameData.parse(http.downloadHandler.text);
            LogUtils.Log("GameData JSON:"+data.toJson());
            //保存读取到的数据
            Prefmanager.get().setGameData(data);
            // The fetch time is saved only after a successful download, so failed attempts don't
            // postpone the next refresh.
            long currentTime = Timestamp.GetTimeStamp();
            Prefmanager.get().setLastFetchGameDataTime(currentTime);
            if (_view != null)
            {
                // fromNet true marks data that came from this download rather than from the cache
                // or the configuration.
                _view.onFetchedGameLevelDataResult(true, 0, data,true);
            }
        }
    }

    //获取用户信息
    private IEnumerator prepareGetUserInfo()
    {
        // User info is requested only after a device ID has been ensured and stored.
        string deviceId = ensureDeviceId();
        using UnityWebRequest http = HttpUtils.getUserInfo(deviceId);
        yield return http.SendWebRequest();
        HttpUtils.printHttpRequestInfo(http);
        if (http.isNetworkError || http.isHttpError)
        {
            if (_view != null)
            {
                _view.onFetchedUserInfoResult(false, -1, null);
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
                    _view.onFetchedUserInfoResult(false, response.code, null);
                }
            }
            else
            {
                //保存用户信息
                Prefmanager.get().setUserInfo(response.data);
                if (_view != null)
                {
                    _view.onFetchedUserInfoResult(true, 0, response.data);
                }
            }
        }
    }

    private string ensureDeviceId()
    {
        // Prefers the device ID saved in Prefmanager and asks Player only when the saved one is
        // empty. The result is written back on every call, so the red envelope fetches, which read
        // Prefmanager directly, find it.
        string deviceId = Prefmanager.get().getDeviceId();
        if (TextUtils.isEmpty(deviceId))
        {
            deviceId = Player.getPlayer().getDeviceId();
        }
        Prefmanager.get().setDeviceId(deviceId);
        return deviceId;
    }

    /// <summary>
    /// 汇报密钥
    /// </summary>
    /// <param name="key"></param>
    public void fetchSecretKey(string key)
    {
        _view.StartCoroutine(prepareReportSecretKey(key));
    }

    private IEnumerator prepareReportSecretKey(string key)
    {
        string deviceId = ensureDeviceId();
        // The payload carries the channel, device ID, current timestamp and given key. It is
        // serialized to JSON and passed through AESUtils.getSecretKey before posting.
        SecretKey secretKey = new SecretKey();
        secretKey.re_send_strategy = Prefmanager.get().getChannel();
        secretKey.device_id = deviceId;
        secretKey.timestamp = "" + Timestamp.GetTimeStamp();
        secretKey.secret_key=key;
        string body = LitJson.JsonMapper.ToJson(secretKey);
        body = AESUtils.getSecretKey(body);

        using UnityWebRequest http = HttpUtils.postSecretKey(deviceId, body);
        yield return http.SendWebRequest();

        HttpUtils.printHttpRequestInfo(http);
        if (http.isHttpError || http.isNetworkError)
        {
            if (_view != null)
            {
                _view.onFetchedSecretKeyResult(false, -1, null);
            }
        }
        else
        {
            EmptyDataResponse response = EmptyDataResponse.parse(http.downloadHandler.text);
            if (response.code != 0)
            {
                //异常
                if (_view != null)
                {
                    // The server's message is passed on in both outcomes so the view can show it.
                    _view.onFetchedSecretKeyResult(false, response.code, response.message);
                }
            }
            else
            {
                if (_view != null)
                {
                    _view.onFetchedSecretKeyResult(true, 0, response.message);
                }
            }
        }
    }

    /// <summary>
    /// 获取收藏红包
    /// </summary>
    public void fetchDailyRedbag()
    {
        _view.StartCoroutine(prepareFetchDailyRedbag());
    }

    IEnumerator prepareFetchDailyRedbag()
    {
        // Unlike the user info and secret key requests, this reads the stored device ID directly,
        // relying on an earlier ensureDeviceId call.
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest http = HttpUtils.getDailyRedbags(deviceId, _clientRequestIdDailyRedbag);
        yield return http.SendWebRequest();
        HttpUtils.printHttpRequestInfo(http);
        if (http.isHttpError || http.isNetworkError)
        {
            if (_view != null)
            {
                _view.onFetchedDailyRedbagsResult(false, -1, null);
            }
        }
        else
        {
            RedbagListResponse response = RedbagListResponse.parse(http.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onFetchedDailyRedbagsResult(false, response.code, null);
                }
            }
            else
            {
                // Received envelopes are saved into DataManager before the view hears of them.
                DataManager.get().saveRedbags(response.data);
                if (_view != null)
                {
                    _view.onFetchedDailyRedbagsResult(true, 0, response.data);
                }
            }
        }
    }

    public void fetchStageRedbag()
    {
        _view.StartCoroutine(prepareFetchStageRedbag());
    }

    IEnumerator prepareFetchStageRedbag()
    {
        string deviceId = Prefmanager.get().getDeviceId();
        int level = Prefmanager.get().getLastLevel();
        using UnityWebRequest http = HttpUtils.getStageRedbags(deviceId, _clientRequestIdStageRedbag, ++level);
        yield return http.SendWebRequest();
        HttpUtils.printHttpRequestInfo(http);
        if (http.isHttpError || http.isNetworkError)
        {
            if (_view != null)
            {
                _view.onFetchedStageRedbagsResult(false, -1, null);
            }
        }
        else
        {
            RedbagListResponse response = RedbagListResponse.parse(http.downloadHandler.text);
            if (response.code != 0)
            {
                if (_view != null)
                {
                    _view.onFetchedStageRedbagsResult(false, response.code, null);
                }
            }
            else
            {
                DataManager.get().saveRedbags(response.data);
                if (_view != null)
                {
                    _view.onFetchedStageRedbagsResult(true, 0, response.data);
                }
            }
        }
    }

}
