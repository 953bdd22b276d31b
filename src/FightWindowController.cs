/*
 * Drives the main game screen: it builds the board through the presenter, shows score and level
 * tips, and opens the red bag, withdraw and warning dialogs. Start creates the actions first, then
 * the presenter, then the view wiring, because initView passes _presenter to the game panel as its
 * listener. The presenter calls back through FightWindowView methods such as bindGameCellData,
 * showLevelSuccess and checkGamingRewarded. The current level and scores are kept in Prefmanager,
 * and pending red bags in DataManager. When the game data version matches, money features are
 * shown; otherwise full-screen ads are prepared and shown between levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Networking;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class FightWindowController : BaseWindowController, FightWindowView,OnWithdrawActionListener,OnGamingRedbagActionListener
{
    /// <summary>
    /// Passed to the game panel as its cell move animation time each time a level is bound.
    /// </summary>
    public float moveTime = 0.25f;
    /// <summary>
    /// Each animTime value is how many seconds a tip object lives before Destroy removes it.
    /// animTimeLevelSuccess is also the wait before the stage red bag check, and again before the
    /// next level starts.
    /// </summary>
    public float animTimeAmazing = 2.3f;
    public float animTimeBestInTheWorld = 2.3f;
    public float animTimeLevelSuccess = 2.3f;
    public float animTimeReachTheScore = 2.0f;
    public RectTransform rectTransform;

    public GamingRedbag gamingRedbag;

    public GameObject gamePanel;

    /// <summary>
    /// rowCount and columnCount give the board size passed to the presenter each time a level is
    /// built.
    /// </summary>
    public int rowCount;
    public int columnCount;
    /// <summary>
    /// side and the two margins go to setGameCellSize when a level is bound.
    /// </summary>
    public int side;
    public int marginBottom;
    public int marginRight;
    /// <summary>
    /// Delay used by the parameterless nextLevel() between clearing the board and building the next
    /// one.
    /// </summary>
    public float gameDisappearTime;

    public GameObject gameObjectAmazing;
    public GameObject gameObjectFuckingGood;
    public GameObject gameObjectGoalComplete;
    public GameObject gameObjectLevelSuccess;
    public GameObject gameObjectWithdrawMain;
    public GameObject prefbGameObjeLoading;

    public Text txtGuanka;
    public CurrentMoneyContainer currentMoneyContainer;
    public HighScoreContainer highScoreContainer;
    public Image imgPortrait;

    public GameObject gameObjProgressTexiao;
    public Sprite defaultProtrait;

    public GameObject gameObjectDailyRedbagInfo;
    public GameObject gameObjectGamePassRedbagTips;
    public GameObject gameObjectGamingRedbagInfo;
    public GameObject gameObjectLevelFailure;

    public GameObject prefbRedbagInThePocket;
    public GameObject prefbTipsDialog;

    private DailyRedbagAction _dailyRedbagAction;
    private GamepassRedbagTipsAction _gamepassRedbagAction;
    private GamingRedbagAction _gamingRedbagAction;
    private LevelFailureAction _levelFailureDialAction;
    private WithdrawMainDialogAction _withdrawMainDialogAction;
    private TipsUserIdAndNameNotMatchAction _userIdAndNameNotMatchTipsAction;
    private TipsUserWechatErrorAction _userWechatErrorAction;
    private TipsWithdrawSystemErrorAction _withdrawSystemErrorAction;
    
    /// <summary>
    /// Only the latest loading widget is tracked; showLoading overwrites this reference, and
    /// dismissLoading clears it.
    /// </summary>
    private LoadingWidget _loadingDialog;
    private FightWindowPresenterImpl _presenter;
    private GamePanelController _gamePanelController;

    public FightingGradientImage fightGradientImage;

    /// <summary>
    /// URL of the last portrait that loaded successfully, so an unchanged URL is not downloaded
    /// again.
    /// </summary>
    private string _lastPortraitUrl;

    /// <summary>
    /// Recreated by prepareFullScreenAd, and shown by checkShowFullScreenAd only once it reports
    /// loaded.
    /// </summary>
    private FullScreenBeforeNextLevel _fullScreenBeforeNextLevel;

    private void initPresenter()
    {
        _presenter = new FightWindowPresenterImpl();
       
        // Attaching this lets the presenter call back with the level model and the score events.
        _presenter.attach(this);
    }

    private void initView()
    {
        _gamePanelController = gamePanel.GetComponent<GamePanelController>();
        // Requires initPresenter to have run; otherwise the panel would get a null listener.
        _gamePanelController.setGamePanelListener(_presenter);
        updateHighscore();
        checkMakeMoneyEnable();
    }

    private void checkMakeMoneyEnable()
    {
        // A version match turns on the money display and the in-game red bag widget; a mismatch
        // hides both.
        bool versionMatch = DataManager.get().GetGameData().isVersionMatch();
        currentMoneyContainer.toggleVisible(versionMatch);
        gamingRedbag.gameObject.SetActive(versionMatch);
    }
    public void OnBecameVisible()
    {
        LogUtils.Log("OnBecameVisible");
        // User info is refreshed whenever the window becomes visible, because dialogs may have
        // changed the balance or portrait.
        updateUserInfo();
        gameObjProgressTexiao.SetActive(true);
    }

    public void OnBecameInvisible()
    {
        LogUtils.Log("OnBecameInvisible");
        gameObjProgressTexiao.SetActive(false);
    }

    private void initActions()
    {
        // The red bag and withdraw actions get this controller as their listener; the three tip
        // actions share one dialog prefab.
        _dailyRedbagAction = new DailyRedbagAction(this,gameObjectDailyRedbagInfo,prefbRedbagInThePocket);
        _gamepassRedbagAction = new GamepassRedbagTipsAction(this,gameObjectGamePassRedbagTips,prefbRedbagInThePocket);
        _gamingRedbagAction = new GamingRedbagAction(this,gameObjectGamingRedbagInfo,prefbRedbagInThePocket);
        _levelFailureDialAction = new LevelFailureAction(this,gameObjectLevelFailure);
        _withdrawMainDialogAction = new WithdrawMainDialogAction(this,gameObjectWithdrawMain);

        _userIdAndNameNotMatchTipsAction = new TipsUserIdAndNameNotMatchAction(prefbTipsDialog);
        _userWechatErrorAction = new TipsUserWechatErrorAction(prefbTipsDialog);
        _withdrawSystemErrorAction = new TipsWithdrawSystemErrorAction(prefbTipsDialog);

    }

    private void showWithdrawMain()
    {
        Player.getPlayer().playUIClick();
        // The progress effect is hidden while the withdraw dialog is open; onWithdrawDismiss sets
        // it active again.
        gameObjProgressTexiao.SetActive(false);
        _withdrawMainDialogAction.showDialog(gameObject);
    }

    void Start()
    {
        LogUtils.Log("FightWindowController Start() String:" +"Test String"+",Int:"+100);
        // Order matters: the actions must exist before any dialog can open, and initView depends
        // on the presenter.
        initActions();
        
        initPresenter();
        initView();
        Player.getPlayer().sendEvent(Event.MainPage_Show);
        
        // All three ad scenes start loading at startup.
        AdSceneManager.getInstance().GetFullscreenAdScene().prepare();
        AdSceneManager.getInstance().getRewardedAdSceneInGaming().prepare();
        AdSceneManager.getInstance().getRewardedAdSceneInGamepass().prepare();

    }

    public void initGamePanelData()
    {
        // The board is built after 0.25 s and the daily red bag is checked after 0.3 s, so the
        // board comes first.
        StartCoroutine(prepareGamePanelData(0.25f));
        StartCoroutine(checkDailyRedbag(0.3f));
       
        prepareFullScreenAd();
    }

    IEnumerator checkDailyRedbag(float time)
    {
        yield  return  new WaitForSeconds(time);
        var drb = DataManager.get().getDailyRedbag();
        LogUtils.Log("drb == null? " + (drb == null));
        if (drb != null)
        {
            // The stored bag is cleared before the dialog opens, so it is shown only once.
            DataManager.get().clearDailyRedbag();
            _dailyRedbagAction.showDailyRedbagDialog(drb);
        }
        else
        {
            // Withdraw warnings are checked only when there is no daily red bag, so two dialogs
            // never open together here.
            checkUserState();
        }
    }

    /// <summary>
    /// Only the first withdraw result is examined. For code 21, the WeChat error is checked before
    /// the name/ID mismatch, and at most one tip is shown. The results list is then cleared and
    /// saved, so the tip does not come back. Code 41 shows the system error tip but keeps the list,
    /// so a later call shows it again.
    /// </summary>
    public void checkUserState()
    {
        User user = Prefmanager.get().getUserInfo();
        if (user != null && user.cwr != null && user.cwr.Count > 0)
        {
            WithdrawResults wr = user.cwr[0];
            if (wr.code == 21)
            {
                if (user.isWechatError())
                {
                    _userWechatErrorAction.showDialog(gameObject);
                } else if (user.isUserNameAndIdError())
                {
                    _userIdAndNameNotMatchTipsAction.showDialog(gameObject);
                }

                user.cwr = null;
                Prefmanager.get().setUserInfo(user);
            } else if (wr.code == 41)
            {
                _withdrawSystemErrorAction.showDialog(gameObject);
            }
        }
    }

    public void resetGamePanelData()
    {
        // Explodes all cells now; the same stored level is rebuilt 2 s later.
        _gamePanelController.boomAll();
        StartCoroutine(prepareGamePanelData(2.0f));
    }
    
    IEnumerator prepareGamePanelData(float time)
    {
        yield  return  new WaitForSeconds(time);
        // The level comes from Prefmanager, so a restarted game resumes at the saved level.
        int level = Prefmanager.get().getLastLevel();
        _presenter.initGamePanelData(rowCount,columnCount,level);
        updateUserInfo();
    }
    
    

    public void updateLevelInfo(GameLevelModel gameLevel)
    {
        LogUtils.Log("updateLevelInfo:"+JsonUtility.ToJson(gameLevel));
        // Levels are zero-based, so the title shows level + 1; for example, stored level 0 shows
        // 第1关.
        txtGuanka.text = "第" + (gameLevel.level + 1) + "关";
        LogUtils.Log("关卡信息:"+txtGuanka.text);
        
        
        GameData gameData = DataManager.get().GetGameData();
        // gameLevelDatas must hold an entry for every level index that is reached.
        GameLevelData gameLevelData = gameData.gameLevelDatas[gameLevel.level];
        // The panel background is chosen by name; an unmatched gpanel_bg leaves the current
        // gradient as it is.
        if ("darkBlue".Equals(gameLevelData.gpanel_bg))
        {
            fightGradientImage.applyDarkBlue();
        }  else if ("purple".Equals(gameLevelData.gpanel_bg))
        {
            fightGradientImage.applyPurple();
        }  else if ("red".Equals(gameLevelData.gpanel_bg))
        {
            fightGradientImage.applayRed();
        } else if ("lightBlue".Equals(gameLevelData.gpanel_bg))
        {
            fightGradientImage.applyLightBlue();
        } else if ("green".Equals(gameLevelData.gpanel_bg))
        {
            fightGradientImage.applyGreen();
        }
    }


    public void updateUserInfo()
    {
        User user = Prefmanager.get().getUserInfo();
        if (user == null)
        {
            // With no stored user, the money display and portrait keep their current state.
            return;
        }
        currentMoneyContainer.setMoney(user.point);
        if (!TextUtils.isEmpty(user.headimgurl))
        {
            // A download starts only when the URL differs from the last one that loaded
            // successfully.
            if (!user.headimgurl.Equals(_lastPortraitUrl))
            {
                StartCoroutine(updateUserPortrait(user.headimgurl));
            }
        } else
        {
            // An empty URL falls back to the default sprite.
            imgPortrait.sprite = defaultProtrait;
        }
    }

    /// <summary>
    /// The sprite covers the whole downloaded texture with its pivot at the centre. On error the old
    /// sprite stays and _lastPortraitUrl is not changed, so the next update tries again.
    /// </summary>
    IEnumerator updateUserPortrait(string url)
    {
        using UnityWebRequest www = new UnityWebRequest(url);
        // The texture is requested readable, so texDl.texture can be used for Sprite.Create.
        DownloadHandlerTexture texDl = new DownloadHandlerTexture(true);
        www.downloadHandler = texDl;
        // 发送请求并等待返回
        yield return www.SendWebRequest();
        //检测错误
        if (!www.isHttpError && !www.isNetworkError)
        {
            Texture2D myTexture = texDl.texture;
            Sprite newSprite = Sprite.Create(myTexture, new Rect(0,0,myTexture.width,myTexture.height), new Vector2(0.5f,0.5f));
            imgPortrait.sprite = newSprite;
            _lastPortraitUrl = url;
        }
    }
    
    

    // Update is called once per frame
    void Update()
    {
    }

    public void onUpdateScore(int currentScore)
    {
        
    }

    /// <summary>
    /// Makes the instance a child of this window, centres it at scale 1, and destroys it after
    /// timeDelta seconds.
    /// </summary>
    void showGameTips(GameObject amazingObj,float timeDelta)
    {
        amazingObj.SetActive(true);
        RectTransform amazingRectTransform = amazingObj.GetComponent<RectTransform>();
        amazingRectTransform.SetParent(rectTransform);
        amazingRectTransform.localPosition = new Vector2(0, 0);
        amazingRectTransform.pivot = new Vector2(0.5f,0.5f);
        amazingRectTransform.localScale = new Vector3(1, 1, 1);
        Destroy(amazingObj,timeDelta);
    }
    
    public void showAmazing()
    {
        Player.getPlayer().sendEvent(Event.Amazing);
        GameObject amazingObj = Instantiate(gameObjectAmazing);
        showGameTips(amazingObj,animTimeAmazing);
        Player.getPlayer().playGoodJobAudio();
    }

    public void showBestInTheWorld()
    {
        Player.getPlayer().sendEvent(Event.Global);
        GameObject amazingObj = Instantiate(gameObjectFuckingGood);
        showGameTips(amazingObj,animTimeBestInTheWorld);
        Player.getPlayer().playExellentJobAudio();
    }

    public void showLevelFailure()
    {
        Player.getPlayer().sendEvent(Event.PassGame_Fail);
        var curLevel = Prefmanager.get().getLastLevel();
        var map = new Dictionary<string, string>();
        // The level is sent as a string because the event map holds only strings.
        map.Add("number",curLevel+"");
        Player.getPlayer().sendEventWithValue(Event.Game_Fail_Show,map);
        
        _levelFailureDialAction.showDialog();
        Player.getPlayer().playLevelFailure();
    }

    public void showLevelSuccess()
    {
        Player.getPlayer().sendEvent(Event.PassGame_Success);
        var curLevel = Prefmanager.get().getLastLevel();
        var map = new Dictionary<string, string>();
        map.Add("number",curLevel+"");
        Player.getPlayer().sendEventWithValue(Event.Game_Success_Show,map);
        
        Player.getPlayer().playLevelSuccess();
        GameObject amazingObj = Instantiate(gameObjectLevelSuccess);
        showGameTips(amazingObj,animTimeLevelSuccess);
        // The red bag check waits for the success tip to finish its animation.
        StartCoroutine(checkStageRedbag(animTimeLevelSuccess));
    }

    /// <summary>
    /// A cached stage red bag is cleared and its dialog shown, and this coroutine does not start
    /// the next level on that path. Without a cached bag, it requests bags for level + 2 and starts
    /// the next level after another animTimeLevelSuccess. With the default 2.3 s, the new board
    /// appears 4.6 s after the success tip; with stored level 4, bags for level 6 are requested.
    /// </summary>
    IEnumerator checkStageRedbag(float time)
    {
        yield return new WaitForSeconds(time);
        var redbag = DataManager.get().getStageRedbag();
        if (redbag != null)
        {
            LogUtils.Log("发现过关红包，展示过关红包");
            DataManager.get().clearStageRedbag();
            _gamepassRedbagAction.showGamePassTipsDialog(redbag);
        }
        else
        {
            LogUtils.Log("未发现过关红包");
            var level = Prefmanager.get().getLastLevel();
            fetchStageRedbag(level+2);
            StartCoroutine(nextLevel(animTimeLevelSuccess));

        }
       
    }

    public void showReachedScore()
    {
        GameObject amazingObj = Instantiate(gameObjectGoalComplete);
        showGameTips(amazingObj,animTimeReachTheScore);
    }

    public void nextLevel()
    {
        // Public entry point that uses gameDisappearTime as the delay.
        StartCoroutine(nextLevel(gameDisappearTime));
    }

    public IEnumerator nextLevel(float time)
    {
        // The board is cleared and the current score saved as the last-level score before the
        // wait. The presenter uses that saved score as the next level's starting score.
        _gamePanelController.boomAll();
        Prefmanager.get().setLastLevelScore(Prefmanager.get().getCurrentScore());
        yield return  new WaitForSeconds(time);

        int lastLevel = Prefmanager.get().getLastLevel();
        lastLevel++;
        // The stored level is increased only after the wait, so getLastLevel still returns the
        // finished level during it.
        Prefmanager.get().setLastLevel(lastLevel);
        _presenter.initGamePanelData(rowCount,columnCount,lastLevel);
        
        // The loaded ad is shown before a new one is prepared, because preparing replaces the
        // instance that is not loading.
        checkShowFullScreenAd();
        prepareFullScreenAd();
    }

    private void checkShowFullScreenAd()
    {
        // Shown only when the version does not match and the ad has finished loading.
        if (!DataManager.get().GetGameData().isVersionMatch() &&
            _fullScreenBeforeNextLevel != null && _fullScreenBeforeNextLevel.IsLoaded())
        {
            _fullScreenBeforeNextLevel.Show();
        }
    }

    private void prepareFullScreenAd()
    {
        if (!DataManager.get().GetGameData().isVersionMatch())
        {
            // A new instance replaces the current one unless the current one is still loading. A
            // loaded ad that has not been shown is replaced as well.
            if ( _fullScreenBeforeNextLevel == null || ! _fullScreenBeforeNextLevel.IsLoading())
            {
                _fullScreenBeforeNextLevel = new FullScreenBeforeNextLevel();
                _fullScreenBeforeNextLevel.Prepare();
            }
        }
    }


    public void fetchStageRedbag(int level)
    {
        // Stage red bags are requested only when the version matches; RedbagFetcher stores the
        // results in DataManager.
        if (DataManager.get().GetGameData().isVersionMatch())
        {
            Player.getPlayer().logI("StageRB:", "当前关卡"+level);
            StartCoroutine(RedbagFetcher.fetchStageRedbag(level));
        }
    }
    
    

    public void bindGameCellData(GameLevelModel gameLevelModel)
    {
        LogUtils.Log("bindGameCellData");
        // The timing and cell size are set before the model, so the panel lays out the new cells
        // with them.
        _gamePanelController.setAnimationMoveTime(moveTime);
        _gamePanelController.setGameCellSize(side,marginBottom,marginRight);
        _gamePanelController.setGameLevelModelData(gameLevelModel);
        updateLevelInfo(gameLevelModel);
    }

    IEnumerator getShowReachedScoreDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        showReachedScore();
    }

    public void showReachedScoreDelay(float time)
    {
        StartCoroutine(getShowReachedScoreDelay(time));
    }

    public void onMoneyButtonClicked(BaseEventData baseEventData)
    {
        LogUtils.Log("onMoneyButtonClicked");
        showWithdrawMain();
        Player.getPlayer().sendEvent(Event.MainPage_Withdrawal_Click);
    }
    public void onPortraitImageClicked(BaseEventData baseEventData)
    {
        LogUtils.Log("onPortraitImageClicked");
        showWithdrawMain();
        Player.getPlayer().sendEvent(Event.MainPage_Withdrawal_Click);
    }

    public void updateHighscore()
    {
        int highScore = Prefmanager.get().getHighScore();
        highScoreContainer.setHighScore(highScore);
    }

    public void showLoading()
    {
        // Each call makes a new widget from the prefab and shows it over this window.
        GameObject obj = Instantiate(prefbGameObjeLoading);
        _loadingDialog = obj.GetComponent<LoadingWidget>();
        _loadingDialog.show(this.gameObject);
    }

    public void dismissLoading()
    {
        if (_loadingDialog != null)
        {
            // The reference is cleared after dismissing, so a second call does nothing.
            _loadingDialog.dismiss();
            _loadingDialog = null;
        }
    }

    public void checkGamingRewarded()
    {
        var rb = DataManager.get().getGaingRedbag();
        if (rb == null)
        {
            // Without a gaming red bag, the widget is hidden and the step count is left unchanged.
            gamingRedbag.gameObject.SetActive(false);
            return;
        }
        var gameData = DataManager.get().GetGameData();
        var step = DataManager.get().getCurrentStep();
        var target = gameData.configVerC;
        // Progress is the step count over configVerC as a float; for example, 15 steps with a
        // target of 20 gives 0.75.
        var progress = step * 1.0f / target;
        gamingRedbag.setOnGaingRedbagActionListener(this);
        gamingRedbag.setProgressAnimation(progress,0.25f);

        // Once the step count reaches the target, it restarts from zero for the next round.
        if (DataManager.get().getCurrentStep() >= target)
        {
            DataManager.get().clearCurrentStep();
        }
    }

    public void onWithdrawShow()
    {
        gameObjProgressTexiao.SetActive(false);
        gamingRedbag.gameObject.SetActive(false);
    }

    public void onWithdrawDismiss()
    {
        gameObjProgressTexiao.SetActive(true);
        // The widget comes back only if a gaming red bag is still pending.
        if (DataManager.get().getGaingRedbag() != null)
        {
            gamingRedbag.gameObject.SetActive(true);
        }
        updateUserInfo();
    }

    public void onGamingStepOk()
    {
        // This local RB hides the gamingRedbag widget field inside this method.
        RB gamingRedbag = DataManager.get().getGaingRedbag();
        if (gamingRedbag != null)
        {
            _gamingRedbagAction.showGamingRedbagDialog(gamingRedbag);
        }
    }
}
