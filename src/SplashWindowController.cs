/*
 * Runs the splash screen as a chain of presenter callbacks. Start stores launch parameters and
 * sets up the loading bar, presenter, tips dialogs, ad SDK, splash ad and crash reporting. It then
 * reports a new secret key if none is saved, or goes straight to user info. Each success moves the
 * bar forward and starts the next step: user info, game level data, daily envelopes, stage
 * envelopes, then the fight window. Failures retry, skip ahead or show a blocking tips dialog,
 * depending on the code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TaurusXAdSdk.Api;

public class SplashWindowController : BaseWindowController,SplashView
{

    public GameObject splashLoadingGameobject;
    public RectTransform rectTransform;

    private SplashPresenterImpl _splashPresenter;

    private SplashLoading _splashLoading;

    //战斗窗口
    public GameObject gameobjectFightWindow;
    public GameObject prefbTipsDialog;
    private TipsTimeError _tipsTimeErrorAction;
    private TipsUserBlockAction _tipsUserBlockAction;
    private TipsUserCheatAction _tipsUserCheatAction;

    /// <summary>
    /// Generated only when no key is saved. It is stored in Prefmanager only after the server
    /// accepts it, so a failed report means a new key on the next launch.
    /// </summary>
    private string _secretKey = null;

    private SplashAdLoader _splahAdLoader;

    private void initSecretKey()
    {
        _secretKey = System.Guid.NewGuid().ToString();
    }

    public void  initPresenter()
    {
        _splashPresenter = new SplashPresenterImpl();
        _splashPresenter.Attach(this);
    }

    void setParams()
    {
        //国家、语言、渠道号
        string country = Player.getPlayer().getParamsCountry();
        string language = Player.getPlayer().getParamsLanguage();
        string channel = Player.getPlayer().getParamsChannel();
        int versionCode = Player.getPlayer().getVersionCode();
        //缓存下来
        Prefmanager.get().setChannel(channel);
        Prefmanager.get().setCountry(country);
        Prefmanager.get().setLanguage(language);
        Prefmanager.get().setVersionCode(versionCode);
    }

    private void initActions()
    {
        _tipsUserBlockAction = new TipsUserBlockAction(prefbTipsDialog);
        _tipsUserCheatAction = new TipsUserCheatAction(prefbTipsDialog);
        _tipsTimeErrorAction = new TipsTimeError(prefbTipsDialog);
    }

    public void onFetchedDailyRedbagsResult(bool isSuccess, int errorCode, List<RB> redbags)
    {
        LogUtils.Log("onFetchedDailyRedbagsResult,isSuccess:"+isSuccess+",errorCode:"+errorCode);
        if (isSuccess)
        {
            _splashLoading.showProgress(0.6f, 0.25f);
            _splashPresenter.fetchStageRedbag();
        }
        else
        {
            // A daily envelope failure with -1 retries the same fetch; any other code skips ahead
            // to stage envelopes.
            if (errorCode == -1)
            {
                _splashPresenter.fetchDailyRedbag();
            }
            else
            {
                _splashPresenter.fetchStageRedbag();
            }
        }
    }

    public void onFetchedGameLevelDataResult(bool isSuccess, int errorCode, GameData gameData, bool fromNet)
    {
        LogUtils.Log("onFetchedGameLevelDataResult,isSuccess:" + isSuccess + ",errorCode:" + errorCode);
        if (isSuccess)
        {
            DataManager.get().setGameData(gameData);
            // The version match flag decides both the make-money switch and whether the envelope
            // steps run at all.
            Player.getPlayer().setMakeMoneyEnable(gameData.isVersionMatch() ? 1 : 0);
            _splashLoading.showProgress(0.6f, 0.25f);
            if (DataManager.get().GetGameData().isVersionMatch())
            {
                //自身平台
                _splashPresenter.fetchDailyRedbag();
            } else
            {
                //第三方平台
                _splashLoading.showProgress(1.0f, 0.25f);
                // Without a version match the envelope fetches are skipped: the bar fills and the
                // fight window opens after half a second.
                StartCoroutine(gotoFightingDelay(0.5f));
            }
            

        }
        else
        {
            //拉取不成功，需要重试
            _splashPresenter.fetchGameLevelData();
        }
    }

    public void onFetchedSecretKeyResult(bool isSuccess, int errorCode, string message)
    {
        LogUtils.Log("onFetchedSecretKeyResult,isSuccess:" + isSuccess + ",errorCode:" + errorCode);
        // The bar moves to 20 percent whether or not the report succeeded.
        _splashLoading.showProgress(0.2f, 0.25f);
        if (isSuccess)
        {
            LogUtils.Log("onFetchedSecretKeyResult");
            //汇报成功，保存密钥，下次不用汇报了
            Prefmanager.get().setSecretKey(_secretKey);
            _splashPresenter.fetchUserInfo();
        }
        else
        {
            //是否是因为时间错误造成的
            checkTimeError(errorCode);
            //检查是否是因为网络问题导致
            HttpUtils.checkNetworkError(errorCode);
            // A failed report is not retried. Code -1 shows no toast, while any server code shows
            // its message after the time-error check.
            if (errorCode != -1)
            {
                //提示消息
                Player.getPlayer().showToast(message);
            }
        }
    }

    public void onFetchedUserInfoResult(bool isSuccess, int errorCode, User user)
    {
        LogUtils.Log("onFetchedUserInfoResult,isSuccess:" + isSuccess + ",errorCode:" + errorCode);
        if (isSuccess)
        {
            _splashLoading.showProgress(0.4f, 0.25f);
            _splashPresenter.fetchGameLevelData();
        }
        else
        {
            // A user info failure is never retried. Server code 102 shows the time-error dialog,
            // 401 sends an event and shows the blocked dialog, and 407 shows the cheat dialog. Any
            // other code leaves the splash where it is.
            if (errorCode == -1)
            {
                //检查是否是因为网络问题导致
                HttpUtils.checkNetworkError(errorCode);
            } else
            {
                //是否是因为时间错误造成的
                checkTimeError(errorCode);
                if (errorCode == 401)
                {
                    Player.getPlayer().sendEvent(Event.User_Forbid);
                    _tipsUserBlockAction.showDialog(gameObject);
                }else if (errorCode == 407)
                {
                    _tipsUserCheatAction.showDialog(gameObject);
                }
            }
        }
    }

    private void checkTimeError(int errorCode)
    {
        // Code 102 is the only one that opens the time-error dialog, and both of that dialog's
        // buttons exit the app.
        if(errorCode == 102)
        {
            _tipsTimeErrorAction.showDialog(gameObject);
        }
    }

    private void initView()
    {
        _splashLoading = splashLoadingGameobject.GetComponent<SplashLoading>();
    }

    void loadSplash()
    {
        // The splash ad loads only when user info was saved on an earlier launch, since this runs
        // before this launch's user info fetch returns.
        if (Prefmanager.get().getUserInfo() != null)
        {
            _splahAdLoader = new SplashAdLoader();
            _splahAdLoader.InitSplashAd();
            _splahAdLoader.Show();
        }
    }

    void StoreInstallDay()
    {
        //记录安装时间
        long time = Prefmanager.get().getInstallTimeStamp();
        // Install time is recorded once; a stored value of zero or less counts as not yet
        // recorded.
        if(time <= 0)
        {
            time = Timestamp.GetTimeStamp();
            Prefmanager.get().setInstallTimeStamp(time);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        LogUtils.Log("Splash Start");
        Player.getPlayer().sendEvent(Event.SPLASH_SHOW);
        setParams();
        initView();
        initPresenter();
        initActions();
        // Order matters: setParams stores the channel before loadPlateform reads it for the ad SDK
        // segment. initView and initPresenter must run before any callback touches the bar or the
        // presenter.
        loadPlateform();
        initBugly();
        StoreInstallDay();
        if (TextUtils.isEmpty(Prefmanager.get().getSecretKey()))
        {
            initSecretKey();
            _splashPresenter.fetchSecretKey(_secretKey);
        }
        else
        {
            _splashPresenter.fetchUserInfo();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnBecameInvisible()
    {
        LogUtils.Log("OnBecameInvisible");
        // After Detach the presenter's coroutines still store their data but no longer call back
        // here, so the chain stops.
        _splashPresenter.Detach();
    }

    void gotoFighting()
    {
        gameobjectFightWindow.SetActive(true);
        FightWindowController fwc = gameobjectFightWindow.GetComponent<FightWindowController>();
        gameObject.SetActive(false);
        fwc.initGamePanelData();
    }

    IEnumerator gotoFightingDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        gotoFighting();
    }

    private void loadPlateform()
    {
        initTaurusSDK();
        loadSplash();
    }

    private void initTaurusSDK()
    {
        string taurusXAppId = DataManager.get().GetAdConfig().getTaurusXAppId();
        //Set GDPR (Europe privacy)
        //GDPR consent
        TaurusXAds.SetGdprConsent(true);
        // log switch
        TaurusXAds.SetLogEnable(true);
        // Channel Collect (optional)
        Segment segment = new Segment();
        segment.SetChannel(Prefmanager.get().getChannel());
        TaurusXAds.SetSegment(segment);

        // Init
        TaurusXAds.Init(taurusXAppId);
    }
    void initBugly()
    {
        BuglyAgent.ConfigDebugMode(true);
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
    }

    public void onFetchedStageRedbagsResult(bool isSuccess, int errorCode, List<RB> redbags)
    {
        LogUtils.Log("onFetchedStageRedbagsResult,isSuccess:" + isSuccess + ",errorCode:" + errorCode);
        if (isSuccess)
        {
            _splashLoading.showProgress(1f, 0.25f);
            gotoFighting();
        }
        else
        {
            // A stage envelope failure with -1 retries; any other code still goes on to the fight
            // window.
            if (errorCode == -1)
            {
                _splashPresenter.fetchStageRedbag();
            }
            else
            {
                gotoFighting();
            }
        }
    }
}
