/*
 * A Unity component that registers itself as a static shared instance in Awake and serves as the
 * game's gateway to sound, dialogs and native platform features. Sounds go to separate
 * AudioSources, so each group only interrupts its own kind. Ad impressions are reported in
 * fire-and-forget coroutines. Most native calls branch on Application.platform to AndroidUtils or
 * IphoneUtils, with fixed fallbacks or no-ops in the editor. On iOS, WeChat login and share
 * results come back later through the public iOSWechat* methods, which forward them to the
 * listener saved when the request was made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so getPlayer returns null until a Player has awoken, and it returns the
    /// most recently awoken one if several exist.
    /// </summary>
    private static Player _player;

    public static Player getPlayer()
    {
        return _player;
    }

    public AudioSource bgAudio; //背景音乐
    public AudioSource uiAudio; //ui音乐
    public AudioSource effectAudio; //effect音乐
    public AudioSource levelAudio; //关卡音乐
    public AudioSource uiClickAudioSource;
    public AudioSource moneyInThePocketAudioSource;

    public AudioClip fightAudioClip;
    public AudioClip clickAudioClip;
    public AudioClip goodJobAudioClip;
    public AudioClip excellentJobAudioClip;
    public AudioClip levelSuccess;
    public AudioClip levelFailure;
    public AudioClip gameUIClickAudio;
    public AudioClip moneyInThePocketAudio;

    public GameObject gameObjectLoadingDialog;

    private LoadingWidget _loadWidget;


    private void Awake()
    {
        // Must come before the next line, which reaches getMode through getPlayer(); with the
        // order reversed, the first Awake would dereference null.
        _player = this;
        // Production mode is chosen only when getMode returns "product": always on Android,
        // whatever IphoneUtils reports on iOS, and never on any other platform.
        HttpUtils.initMode("product".Equals(getPlayer().getMode()));
        Loom.Initialize();
        LogUtils.Log("-------------------------");
        LogUtils.Log("-------------------------");
        LogUtils.Log("-------------------------");
        // getSecretKey
        AESUtils.getSecretKey(Guid.NewGuid().ToString());
        LogUtils.Log("-------------------------");
        LogUtils.Log("-------------------------");
        LogUtils.Log("-------------------------");
    }

    // Start is called before the first frame update
    private void Start()
    {
        LogUtils.Log("Player Start");
        // Called through the shared instance, so background music starts when this object's first
        // frame begins.
        getPlayer().playFightBackgroundAudio();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void playFightBackgroundAudio()
    {
        // The fight clip and looping are set only when bgAudio has no clip, so a clip assigned in
        // the inspector or elsewhere is kept and replayed.
        if (bgAudio.clip == null)
        {
            bgAudio.clip = fightAudioClip;
            bgAudio.loop = true;
        }

        bgAudio.Play();
    }

    public void pauseFightBackgroundAudio()
    {
        // Pausing does nothing when no background source is assigned.
        if (bgAudio != null) bgAudio.Pause();
    }

    public void playClickAudio()
    {
        // uiAudio is reassigned on every click, and calling Play on it cuts off a click that is
        // still sounding.
        uiAudio.clip = clickAudioClip;
        uiAudio.loop = false;
        uiAudio.Play();
    }

    public void playGoodJobAudio()
    {
        // goodJob and excellentJob share effectAudio, so starting one stops the other.
        effectAudio.clip = goodJobAudioClip;
        effectAudio.loop = false;
        effectAudio.Play();
    }

    public void playExellentJobAudio()
    {
        effectAudio.clip = excellentJobAudioClip;
        effectAudio.loop = false;
        effectAudio.Play();
    }

    public void playLevelSuccess()
    {
        // Success and failure share levelAudio, so only one level-result sound plays at a time.
        levelAudio.clip = levelSuccess;
        levelAudio.loop = false;
        levelAudio.Play();
    }

    public void playLevelFailure()
    {
        levelAudio.clip = levelFailure;
        levelAudio.loop = false;
        levelAudio.Play();
    }

    public void playUIClick()
    {
        // Plays clickAudioClip on uiAudio, exactly as playClickAudio does.
        playClickAudio();
    }

    public void playMoneyInThePocket()
    {
        // Uses its own source, so the coin sound never interrupts UI, effect or level sounds.
        moneyInThePocketAudioSource.clip = moneyInThePocketAudio;
        moneyInThePocketAudioSource.loop = false;
        moneyInThePocketAudioSource.Play();
    }

    public void showLoadingWidget(GameObject gameObject)
    {
        // Each call creates a new dialog from the prefab. _loadWidget keeps only the newest, and
        // that one is the widget dismissLoadingWidget closes.
        GameObject obj = Instantiate(gameObjectLoadingDialog);
        _loadWidget = obj.GetComponent<LoadingWidget>();
        _loadWidget.show(gameObject);
    }

    public void dismissLoadingWidget()
    {
        // Clearing the reference after dismissing makes repeated calls harmless, because every
        // call after the first does nothing.
        if (_loadWidget != null)
        {
            _loadWidget.dismiss();
            _loadWidget = null;
        }
    }

    /// <summary>
    /// Goes through JNI: it reads UnityPlayer.currentActivity and invokes the Java method
    /// showLongToast on it. The using declarations release both Java references when the method
    /// returns.
    /// </summary>
    public void showAndroidToast(string str)
    {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (jc != null)
        {
            using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (jo != null)
            {
                jo.Call("showLongToast", str);
            }
        }
    }

    /**
     * 记录全屏广告
     */
    public void recordFullscreenAD(string scene)
    {
        // The caller does not wait. The request runs in a coroutine on this component, and its
        // outcome is only printed.
        StartCoroutine(prepareRecordFullscreenAD(scene));
    }

    IEnumerator prepareRecordFullscreenAD(string scene)
    {
        // The device id comes from stored preferences rather than from getDeviceId, and
        // PlayerPrefs returns the null default here if none was ever saved.
        string deviceId = Prefmanager.get().getDeviceId();
        // A new request id is made for every fullscreen record, while the native and open-screen
        // variants use the id the caller passes.
        string requestid = Guid.NewGuid().ToString();
        using UnityWebRequest httpRequest = HttpUtils.doRecordGE(deviceId, requestid, true, scene);
        // The coroutine suspends until the request completes. There is no retry, and success and
        // failure alike are only logged; the using declaration disposes the request afterwards.
        yield return httpRequest.SendWebRequest();

        HttpUtils.printHttpRequestInfo(httpRequest);
    }

    /**
     * 记录原生广告
     */
    public void recordNativeAD(string clientRequestId, string scene)
    {
        StartCoroutine(prepareRecordNativeAD(clientRequestId, scene));
    }

    IEnumerator prepareRecordNativeAD(string clientRequestId, string scene)
    {
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest httpRequest = HttpUtils.doRecordNative(deviceId, clientRequestId, true, scene);
        yield return httpRequest.SendWebRequest();

        HttpUtils.printHttpRequestInfo(httpRequest);
    }

    /**
     * 记录开屏广告
     */
    public void recordOpenScreenAD(string clientRequestId)
    {
        StartCoroutine(prepareRecordOpenScreenAD(clientRequestId));
    }

    IEnumerator prepareRecordOpenScreenAD(string clientRequestId)
    {
        string deviceId = Prefmanager.get().getDeviceId();
        using UnityWebRequest httpRequest = HttpUtils.doRecordFS(deviceId, clientRequestId, true);
        yield return httpRequest.SendWebRequest();

        HttpUtils.printHttpRequestInfo(httpRequest);
    }

    public void showNetworkErrorToast()
    {
        showToast("当前网络状况不佳，查看网络是否已连接哦");
    }

    /// <summary>
    /// Android always reports "product", iOS defers to native code, and every other platform, the
    /// editor included, reports "test".
    /// </summary>
    public string getMode()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return "product";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IphoneUtils.GetMode();
        }
        else
        {
            return "test";
        }
    }

    /// <summary>
    /// Off-device this is a no-op. On Android it goes through AndroidUtils, not showAndroidToast.
    /// </summary>
    public void showToast(string toast)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.showLongToast(toast);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.ShortToast(toast);
        }
    }

    //deviceId
    public string getDeviceId()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return AndroidUtils.getAndroidId();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IphoneUtils.GetDeviceId(); //实现GetDeviceId的办法
        }
        else
        {
            return "android_" + Guid.NewGuid().ToString();
        }
    }

    /// <summary>
    /// The event is logged on every platform but forwarded only on Android and iOS.
    /// </summary>
    public void sendEvent(string eventId)
    {
        LogUtils.Log("sendEvent:" + eventId);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.sendEvent(eventId);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.SendEvent(eventId);
        }
    }

    public void sendEventWithValue(string eventId, string value)
    {
        LogUtils.Log("sendEventWithValue:" + eventId + ",Value:" + value);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.sendEventWithValue(eventId, value);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.SendEventWithLabel(eventId, value);
        }
    }

    public void sendEventWithValue(string eventId, Dictionary<string, string> value)
    {
        LogUtils.Log("sendEventWithValue:" + eventId + ",Value:" + value);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.sendEventWithParams(eventId, value);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The dictionary is passed as-is on Android, but iOS receives it serialized to a JSON
            // string by LitJson.
            IphoneUtils.SendEventWithParams(eventId, JsonMapper.ToJson(value));
        }
    }

    public void exitApp()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.exits();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.ExitApp();
        }
    }

    public void openBrowser(string url)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.openBrowser(url);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.OpenBrowser(url);
        }
    }

    /// <summary>
    /// On Android the listener goes straight to native code. On iOS it is stored first, so the
    /// later iOSWechatLoginSuccess/Error callback can find it. On other platforms nothing happens,
    /// and the listener is never called.
    /// </summary>
    public void retriveWechatInfo(WXLoginListener listener)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.retriveWechatInfo(listener);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            setWechatLoginListener(listener);
            IphoneUtils.RequestWechatLogin();
        }
    }

    public void requestShare(string content, WXShareListener listener)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.requestShare(content, listener);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The listener must be stored before the request so the asynchronous iOS share
            // callback has somewhere to deliver its result.
            setWechatShareListener(listener);

            IphoneUtils.RequestWechatShare(content);
        }
    }

    /// <summary>
    /// The getParams* methods return fixed placeholder strings off-device, so editor runs never
    /// reach native code.
    /// </summary>
    public string getParamsCountry()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return AndroidUtils.getParamsCountry();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IphoneUtils.GetParamsCountry();
        }
        else
        {
            return "test_ios_country";
        }
    }

    public string getParamsChannel()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return AndroidUtils.getParamsChannel();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IphoneUtils.GetParamsChannel();
        }
        else
        {
            return "test_ios_channel";
        }
    }

    public int getVersionCode()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return AndroidUtils.getVersionCode();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IphoneUtils.GetVersionCode();
        }
        else
        {
            return 109;
        }
    }

    public string getParamsLanguage()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            return AndroidUtils.getParamsLanguage();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return IphoneUtils.GetParamsLanguage();
        }
        else
        {
            return "test_ios_language";
        }
    }

    /// <summary>
    /// The log* methods route by platform: Android has its own level-specific calls, while iOS
    /// receives every level through LogI.
    /// </summary>
    public void logI(string tag, string message)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.logI(tag, message);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.LogI(tag, message);
        }
        else
        {
            LogUtils.Log(tag + "," + message);
        }
    }

    /**
     * 设置赚钱按钮的是否显示
     */
    public void setMakeMoneyEnable(int enableFlag)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            IphoneUtils.SetMakeMoneyEnable(enableFlag);
        }
    }

    public void logE(string tag, string message)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.logE(tag, message);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // On iOS the message is logged both locally and through IphoneUtils at info level.
            LogUtils.Log(tag + "," + message);
            IphoneUtils.LogI(tag, message);
        }
        else
        {
            LogUtils.Log(tag + "," + message);
        }
    }


    public void logD(string tag, string message)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.logD(tag, message);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Debug log goes straight to Debug.Log rather than LogUtils.Log, which the other
            // levels use.
            Debug.Log(tag + "," + message);
            IphoneUtils.LogI(tag, message);
        }
        else
        {
            Debug.Log(tag + "," + message);
        }
    }

    public void logW(string tag, string message)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidUtils.logW(tag, message);
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            LogUtils.Log(tag + "," + message);
            IphoneUtils.LogI(tag, message);
        }
        else
        {
            LogUtils.Log(tag + "," + message);
        }
    }


    /// <summary>
    /// Each field holds only the latest listener, so a new request replaces the earlier one.
    /// Listeners are not cleared after a callback, so a later callback reaches the same object.
    /// </summary>
    private WXShareListener _WXShareListener;
    private WXLoginListener _WXLoginListener;

    //iOS微信操作回调
    public void setWechatShareListener(WXShareListener wXShareListener)
    {
        _WXShareListener = wXShareListener;
    }

    public void setWechatLoginListener(WXLoginListener wXLoginListener)
    {
        _WXLoginListener = wXLoginListener;
    }

    //iOS微信登陆错误信息回调
    public void iOSWechatLoginError(string reason)
    {
        // A callback that arrives before any login listener has been set is dropped.
        if (_WXLoginListener != null)
        {
            _WXLoginListener.onLoginFailure(reason);
        }
    }

    //iOS微信登录成功回调，获取到微信code
    public void iOSWechatLoginSuccess(string code)
    {
        if (_WXLoginListener != null)
        {
            _WXLoginListener.onLoginSuccess(code);
        }
    }

    //iOS微信分享成功回调
    public void iOSWechatShareSuccess(string msg)
    {
        // The msg argument is not passed on, because the share listener is only told that the
        // share succeeded.
        if (_WXShareListener != null)
        {
            _WXShareListener.onWechatShareSuccess();
        }
    }

    //iOS微信分享失败回调
    public void iOSWechatShareError(string reason)
    {
        if (_WXShareListener != null)
        {
            //wechat fail callback
            _WXShareListener.onWechatShareError(reason);
        }
    }
}
