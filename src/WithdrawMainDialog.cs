/*
 * Drives a withdrawal screen: the player picks an amount from a list, and submitting checks
 * balance, identity binding and WeChat binding before the presenter files the request. Start
 * builds the presenter, the item list view and the dialog actions in that order, then replays any
 * RB stored earlier. The presenter runs its network calls as coroutines on this object and answers
 * through the WithdrawMainView callbacks here, which update labels, toasts and dialogs. User state
 * is reread from Prefmanager at each check, so data the presenter stores shows up on the next
 * read.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WithdrawMainDialog : BaseWindowController, WithdrawMainView,
OnWithdrawItemClickListener
{
    /// <summary>
    /// 提现绑定个人信息
    /// </summary>
    public GameObject gameObjectWithdrawBindUserInfo;

    /// <summary>
    /// 提示对话框
    /// </summary>
    public GameObject prefbTipsGameObject;

    /// <summary>
    /// 激活校验Loading
    /// </summary>
    public GameObject prefbGameObjeLoading;

    /// <summary>
    /// 红包包中页
    /// </summary>
    public GameObject prefbRedbagInThePocket;

    /// <summary>
    /// 分享红包页提示
    /// </summary>
    public GameObject prefbSharedRedbagTips;

    /// <summary>
    /// 提现子容器
    /// </summary>
    public GameObject gameObjetWithdrawItemsContainer;

    public Button btnWithdraw;

    /// <summary>
    /// Shows the withdrawable amount in rich text; a -- placeholder stays until the item list
    /// loads.
    /// </summary>
    public Text txtWithdrawMoney;

    /// <summary>
    /// resetWechatInfo switches this label between the bound and unbound texts and hides imageRight
    /// once WeChat is bound.
    /// </summary>
    public Text wechatBindTips;

    public Image imageRight;

    //加载中窗口对话框
    LoadingWidget _loadingDialog;

    //提现子页面对象
    private WithdrawItemsWidget _withdrawItemsWidget;

    //提现界面动作监听
    private OnWithdrawActionListener _onWithdrawMainActionListener;

    // 绑定个人信息Action
    private BindUserinfoAction _bindUserInfoAction;
    // 提现申请成功Action
    private TipsApplyWithdrawSuccessAction _tipsApplyWithdrawSuccessAction;
    // 绑定个人信息按钮Action
    private TipsBindUserInfoAction _tipsBindUserInfoAction;
    // 绑定微信按钮Action
    private TipsBindWechatInfoAction _tipsBindWechatInfoAction;
    // 余额不足Action
    private TipsNoMoreMoneyAction _tipsNoMoreMoneyAction;

    // 分享后立即拿到的红包
    private SRB _shareRedbag;

    // 申请提现界面
    private WithdrawMainPresenterImpl _presenter;
    private SharedRedbagAction _sharedRedbagAction;
    /// <summary>
    /// The amount picked by onWithdrawItemClicked; it stays null until a pick, and
    /// onSubmitButtonClicked refuses to submit while it is null.
    /// </summary>
    private WithdrawItemModel _withdrawItemModel;

    /// <summary>
    /// Attach hands this view to the presenter and creates the WeChat listeners; every other
    /// presenter call assumes this has run, since _presenter is null before it.
    /// </summary>
    private void initPresenter()
    {
        _presenter = new WithdrawMainPresenterImpl();
        _presenter.Attach(this);
    }

    public void setOnWithdrawActionListener(OnWithdrawActionListener onWithdrawActionListener)
    {
        _onWithdrawMainActionListener = onWithdrawActionListener;
    }

    /// <summary>
    /// Shows or hides the whole GameObject and tells the listener; hiding also stops any coroutines
    /// running on it, including the presenter's requests and the fetch retry.
    /// </summary>
    public void toggleVisible(bool isVisible)
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
            if (_onWithdrawMainActionListener != null)
            {
                _onWithdrawMainActionListener.onWithdrawShow();
            }
        }
        else
        {
            gameObject.SetActive(false);
            if (_onWithdrawMainActionListener != null)
            {
                _onWithdrawMainActionListener.onWithdrawDismiss();
            }
        }
    }

    /// <summary>
    /// Runs from Start and again from prepareInitData; it re-registers this as the item listener
    /// and resets the amount text to the placeholder until fetched items arrive.
    /// </summary>
    private void initView()
    {
        _withdrawItemsWidget = gameObjetWithdrawItemsContainer.GetComponent<WithdrawItemsWidget>();
        _withdrawItemsWidget.setWithdrawItemListener(this);
        resetWechatInfo();
        txtWithdrawMoney.text = "可提现金额:<size=50>--元</size>";
    }
    /// <summary>
    /// The four tips actions share prefbTipsGameObject as their prefab; the shared red bag action
    /// gets its tips prefab and the in-pocket page.
    /// </summary>
    private void initActions()
    {
        _bindUserInfoAction = new BindUserinfoAction(this, gameObjectWithdrawBindUserInfo);
        _tipsApplyWithdrawSuccessAction = new TipsApplyWithdrawSuccessAction(this, prefbTipsGameObject);
        _tipsBindUserInfoAction = new TipsBindUserInfoAction(this, prefbTipsGameObject);
        _tipsBindWechatInfoAction = new TipsBindWechatInfoAction(this, prefbTipsGameObject);
        _tipsNoMoreMoneyAction = new TipsNoMoreMoneyAction(this, prefbTipsGameObject);
        _sharedRedbagAction = new SharedRedbagAction(this, prefbSharedRedbagTips, prefbRedbagInThePocket);

    }
    /// <summary>
    /// With no stored user the labels keep whatever they showed before.
    /// </summary>
    private void resetWechatInfo()
    {
        LogUtils.Log("resetWechatInfo");
        User user = Prefmanager.get().getUserInfo();
        if (user == null)
        {
            return;
        }
        if (user.isBindWechatInfo())
        {
            wechatBindTips.text = "已绑定";
            imageRight.enabled = false;
        }
        else
        {
            wechatBindTips.text = "去绑定";
            imageRight.enabled = true;
        }
    }
    IEnumerator delayStart()
    {
        yield return new WaitForSeconds(2f);
        _presenter.retriveWechatInfo();
    }

    /// <summary>
    /// Public entry that reloads the screen: after a 0.25 second wait it resets the view and
    /// fetches the withdrawal items, which Start does not do itself.
    /// </summary>
    public void initData()
    {
        StartCoroutine(prepareInitData());
    }

    private IEnumerator prepareInitData()
    {
        yield return new WaitForSeconds(0.25f);
        initView();
        _presenter.fetchWithItems();
    }

    /// <summary>
    /// initActions must come before checkSharedRedbag, which calls _sharedRedbagAction and would
    /// hit a null reference if the actions did not exist yet.
    /// </summary>
    void Start()
    {
        initPresenter();
        initView();
        initActions();
        checkSharedRedbag();
        // 申请提现界面
        Player.getPlayer().sendEvent(Event.Withdrawal_Page_Show);
    }

    void Update()
    {
    }

    /// <summary>
    /// The value comes from Prefmanager, where onShareMessageResult stores it, so its tips dialog
    /// reappears each time Start runs while it stays stored.
    /// </summary>
    void checkSharedRedbag()
    {
        RB shareRedbag = Prefmanager.get().getShareRedbag();
        if (shareRedbag != null)
        {
            _sharedRedbagAction.showSharedRedbagTipsDialog(shareRedbag);
        }
    }

    /// <summary>
    /// The BaseEventData parameter lets it be bound to an EventTrigger; the window is hidden, not
    /// destroyed.
    /// </summary>
    public void onBackButtonClicked(BaseEventData baseEventData)
    {
        LogUtils.Log("onBackButtonClicked");
        toggleVisible(false);
        // 点击返回 申请提现
        Player.getPlayer().sendEvent("WithDraw_Main_Back");
    }
    /// <summary>
    /// Checks run in a fixed order and the first failing one shows its dialog: amount picked,
    /// enough points, identity bound, WeChat bound. With 500 points and a 1000 point item the
    /// no-money dialog appears even if identity is also unbound.
    /// </summary>
    public void onSubmitButtonClicked()
    {
        Player.getPlayer().playUIClick();
        // 立即提现 申请提现
        Player.getPlayer().sendEvent(Event.Withdrawal_Page_WithdrawalNow_Click);
        LogUtils.Log("onSubmitButtonClicked");
        User user = Prefmanager.get().getUserInfo();
        if (_withdrawItemModel == null)
        {
            LogUtils.Log("请选择一个提现金额");
            ShowBottomToast("请选择一个提现金额");
        }
        else if (user.point < _withdrawItemModel.point)
        {
            _tipsNoMoreMoneyAction.showDialog(gameObject);
        }
        else if (!user.isBindUserInfo())
        {
            LogUtils.Log("请绑定用户信息");
            _bindUserInfoAction.showDialog(gameObject);
        }
        else if (user.wechatInfo == null)
        {
            LogUtils.Log("请绑定微信信息");
            _tipsBindWechatInfoAction.showDialog(gameObject);
        }
        else
        {
            _presenter.applyWithdraw(_withdrawItemModel);
        }
    }

    public void onWithdrawItemsResult(bool isSuccess, int errorCode, WithdrawItems withdrawItems)
    {
        if (isSuccess)
        {
            // Points are divided by 1000 to show yuan, so 2500 points shows as 2.5.
            txtWithdrawMoney.text = "可提现金额:<size=50>" + withdrawItems.point / 1000f + "元</size>";
            var withdrawItemModels = withdrawItems.cwItems;
            _withdrawItemsWidget.setWithdrawItems(withdrawItemModels);
        }
        else
        {
            // A failed fetch retries after a pause while the screen stays shown.
            StartCoroutine(retryFetchWithItems());
        }


    }

    /// <summary>
    /// Each failure schedules another fetch two seconds later, so retries repeat until a fetch
    /// succeeds or the object is deactivated.
    /// </summary>
    private IEnumerator retryFetchWithItems()
    {
        yield return new WaitForSeconds(2f);
        _presenter.fetchWithItems();
    }

    /// <summary>
    /// Only fetches the share message here; the share itself starts in onShareMessageResult once
    /// that message arrives.
    /// </summary>
    public void onShareClicked(BaseEventData baseEventData)
    {
        LogUtils.Log("onShareClicked");
        // 分享
        Player.getPlayer().sendEvent(Event.Share_Click);
        Player.getPlayer().playUIClick();
        _presenter.fetchSharedMessage();
    }


    /// <summary>
    /// Starts WeChat login only when the stored user is not yet bound; a bound user gets just the
    /// click sound and event.
    /// </summary>
    public void onBindWechatClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();
        Player.getPlayer().sendEvent(Event.Withdrawal_Page_BindWechat_Click);
        User user = Prefmanager.get().getUserInfo();
        if (!user.isBindWechatInfo())
        {
            Player.getPlayer().playUIClick();
            gotoBindWechat();
        }
    }
   

    public void onWithdrawItemClicked(WithdrawItemModel withdraw)
    {
        _withdrawItemModel = withdraw;
        // 选择提现金额 申请提现
        Player.getPlayer().sendEvent(Event.Withdrawal_Page_Option_Click);
    }

    /// <summary>
    /// errorCode -1 is the presenter's code for an HTTP or network failure; either failure path
    /// closes the window, while success keeps it open under the success dialog.
    /// </summary>
    public void onApplyWithdrawResult(bool isSuccess, int errorCode, string message)
    {

        if (isSuccess)
        {
            _tipsApplyWithdrawSuccessAction.showDialog(gameObject);
        }
        else
        {
            if (errorCode == -1)
            {
                ShowBottomToast("网络异常，请重试");
                dismiss();
            }
            else
            {
                ShowBottomToast(message);
                dismiss();
            }
        }

    }

    public void dismiss()
    {
        toggleVisible(false);
    }
    /// <summary>
    /// On failure the bind dialog stays open so the details can be corrected and sent again.
    /// </summary>
    public void onBindUserInfoResult(bool isSuccess, int errorCode, User user)
    {
        if (isSuccess)
        {
            _bindUserInfoAction.dismissDialog();
            ShowBottomToast("个人信息绑定成功");
            // 绑定身份证 申请提现
            Player.getPlayer().sendEvent(Event.BindID_Success);
        }
        else
        {
            ShowBottomToast("个人信息绑定错误，请核验相关信息并重新绑定");
        }

    }

    public void onBindWechatInfoResult(bool isSuccess, int errorCode, User user)
    {
        // Refreshes the label first, from the user the presenter stored on success; error codes
        // other than -1, 402, 403 and 405 produce no toast.
        resetWechatInfo();
        if (isSuccess)
        {
            ShowBottomToast("微信绑定成功");
        }
        else
        {
            if (errorCode == -1)
            {
                ShowBottomToast("网络异常");
            }
            else if (errorCode == 402)
            {
                ShowBottomToast("微信已绑定其他账号");
            }
            else if (errorCode == 403)
            {
                ShowBottomToast("获取微信授权失败");
            }
            else if (errorCode == 405)
            {
                ShowBottomToast("账号已绑定微信");
            }
        }
    }


    public void bindUserInfo(string userId, string name)
    {
        _presenter.bindIdCardAndName(userId, name);
    }

    public void showBindUserInfoDialog()
    {
        _bindUserInfoAction.showDialog(gameObject);
    }

    public void gotoBindWechat()
    {
        _presenter.retriveWechatInfo();
    }

    public void showLoading()
    {

        GameObject loadingObject =
              GameObject.Instantiate(prefbGameObjeLoading);
        _loadingDialog = loadingObject.GetComponent<LoadingWidget>();
        _loadingDialog.show(gameObject);
    }
    public void dismissLoading()
    {
        if (_loadingDialog != null)
        {
            _loadingDialog.dismiss();
            _loadingDialog = null;
        }
    }

    /// <summary>
    /// Called from WXLoginListener; on success bindCode carries the login message, which
    /// bindWechatInfo sends to the server.
    /// </summary>
    public void onBindWechatResult(bool isSucceee, string errorCode, string bindCode)
    {
        if (isSucceee)
        {
            ShowBottomToast("获取微信信息成功");
            _presenter.bindWechatInfo(bindCode);
            // 绑定微信 申请提现
            Player.getPlayer().sendEvent(Event.BindWechat_Success);
        }
        else
        {
            ShowBottomToast("获取微信信息失败");
        }

    }

    public void onShareResult(bool isSuccess, string errorCode)
    {
        if (isSuccess)
        {
            // 分享 申请提现
            Player.getPlayer().sendEvent(Event.Share_Success);
        }
        else
       {
            // 分享 申请提现
            Player.getPlayer().sendEvent(Event.Share_failure);
        }

        // _shareRedbag was set by onShareMessageResult before the share started, so its reInfo is
        // the RB tied to this share.
        if (isSuccess)
        {
            RB shareBag = _shareRedbag.reInfo;
            if (shareBag != null)
            {
                _sharedRedbagAction.showSharedRedbagTipsDialog(shareBag);
            }
        }
    }

    /** 请求分享消息  */
    public void onShareMessageResult(bool isSuccess, int errorCode, SRB shareRedbag)
    {
        // A failed fetch or null data is ignored. reInfo is stored before the share outcome is
        // known, so checkSharedRedbag shows it on the next Start whatever the outcome.
        if (isSuccess && shareRedbag != null)
        {
            _shareRedbag = shareRedbag;
            Player.getPlayer().requestShare(_shareRedbag.text,
              _presenter.getWXSHareListener());
            Prefmanager.get().setShareRedbag(_shareRedbag.reInfo);
        }
    }
}
