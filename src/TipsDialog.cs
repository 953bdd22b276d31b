/*
 * A message dialog that each show method refills with its own title, description and button label.
 * The two particle effect objects are switched on only by the success message. Ok-button and
 * close-image events are passed to a single optional listener. With no listener set, clicks are
 * only logged. The listener is read when the click happens, so it can be set before or after
 * Start.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TipsDialog : BaseDialog
{
    public Text txtTitle;
    public Text txtDescription;
    public Button btnOk;
    public Text textBtn;
    public GameObject liziTexiao;
    public GameObject lizeTexiao2;

    /// <summary>
    /// Optional receiver for both click events. Null is allowed, and both handlers check for it
    /// before calling.
    /// </summary>
    private OnTipsDialogActionListener _listener;

    public void setOnTipsDialogActionListener(OnTipsDialogActionListener listener)
    {
        this._listener = listener;
    }


    // Use this for initialization
    void Start()
    {
        // The Ok handler is registered in Start, so the button forwards nothing until this
        // component has started.
        btnOk.onClick.AddListener(onBtnClickedListener);
    }


    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Forwards the Ok click to the listener. Which action follows depends on the listener, not on
    /// which show method filled the dialog.
    /// </summary>
    void onBtnClickedListener()
    {
        LogUtils.Log("onBtnClickedListener");
        if (this._listener != null)
        {
            this._listener.onOkClicked();
        }
    }


    /// <summary>
    /// Takes BaseEventData so it can be bound to an event trigger on the close image instead of a
    /// Button. The argument itself is never read.
    /// </summary>
    public void onImageCloseClicked(BaseEventData baseEventData)
    {
        Debug.Log("onImageCloseClicked");
        if (this._listener != null)
        {
            this._listener.onCloseClicked();
        }
    }

    /// <summary>
    /// Always sets both effect objects to the same state. Both fields must be assigned, or every
    /// show method throws here.
    /// </summary>
    private void toggleTeXiao(bool withTexiao)
    {
        if (withTexiao)
        {
            this.liziTexiao.SetActive(true);
            this.lizeTexiao2.SetActive(true);
        }
        else
        {
            this.liziTexiao.SetActive(false);
            this.lizeTexiao2.SetActive(false);
        }
    }

    /// <summary>
    /// The only show method that enables the effects. Every other show method disables them, so
    /// calling any of them after this one clears the effects.
    /// </summary>
    public void showApplySuccess()
    {
        this.txtTitle.text = "操作成功";
        this.txtDescription.text = "已经成功为您提交提现申请，我们将在7天内完成审核并打款到您绑定的微信号上.";
        this.textBtn.text = "好的";
        this.toggleTeXiao(true);
    }

    public void showBindIdAndName()
    {
        this.txtTitle.text = "绑定身份信息";
        this.txtDescription.text = "为了您的资金安全，您需要绑定身份信息之后，才能提现.";
        this.textBtn.text = "去绑定";
        this.toggleTeXiao(false);
    }

    public void showBindWechat()
    {
        this.txtTitle.text = "提现失败";
        this.txtDescription.text = "为了您能安全收到奖励，需要您先绑定实名认证后的微信账号";
        this.textBtn.text = "去绑定";
        this.toggleTeXiao(false);
    }


    public void showNomoreMoney()
    {
        this.txtTitle.text = "余额不足";
        this.txtDescription.text = "抱歉，余额不足.赶紧去玩游戏赚钱吧";
        this.textBtn.text = "去游戏";
        this.toggleTeXiao(false);
    }

    public void showUserDisable()
    {
        this.txtTitle.text = "余额不足";
        this.txtDescription.text = "抱歉，余额不足.赶紧去玩游戏赚钱吧";
        this.textBtn.text = "去游戏";
        this.toggleTeXiao(false);
    }

    public void showUserBlocked()
    {
        this.txtTitle.text = "行为异常";
        this.txtDescription.text = "发现异常行为，无法正常游戏。请退出重试";
        this.textBtn.text = "退出";
        this.toggleTeXiao(false);
    }

    public void showUserCheat()
    {
        this.txtTitle.text = "提现失败";
        this.txtDescription.text = "发现您游戏中存在欺骗行为";
        this.textBtn.text = "退出";
        this.toggleTeXiao(false);
    }

    public void showWechatInfoError()
    {
        this.txtTitle.text = "处理异常";
        this.txtDescription.text = "在打款过程中遇到异常情况，请稍后重试";
        this.textBtn.text = "好的";
        this.toggleTeXiao(false);
    }


    public void showUserIDAndNameError()
    {
        this.txtTitle.text = "提现失败";
        this.txtDescription.text = "经审核您提交的身份信息不一致，您可以到提现页面重新提现，请输入与收款人一致的身份证号哦";
        this.textBtn.text = "好的";
        this.toggleTeXiao(false);
    }

    public void showTimeError()
    {
        this.txtTitle.text = "本地时间异常";
        this.txtDescription.text = "请到系统设置中确认时间是否准确";
        this.textBtn.text = "知道了";
        this.toggleTeXiao(false);
    }

    public void showSystemError()
    {
        this.txtTitle.text = "本地时间异常";
        this.txtDescription.text = "请到系统设置中确认时间是否准确";
        this.textBtn.text = "知道了";
        this.toggleTeXiao(false);
    }


}
