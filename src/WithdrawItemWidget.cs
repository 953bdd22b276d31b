/*
 * Shows one withdrawal option. setModel writes the amount and the novice badge, greys out a novice
 * option that can't be used, and sets whether the option can be chosen. Selection changes the
 * background, and clicks reach the listener only while the option is usable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WithdrawItemWidget : MonoBehaviour
{
    public bool canUse { get; set; } //是否可用

    public WithdrawItemModel withdrawItemModel { get; set; }

    public Text textMoney;

    public Text textSpecial;

    public Image imageBackground;

    public Image imageSpeical;

    public RectTransform rectTransform;

    public Sprite spriteBgNormal;

    public Sprite spriteBgSelected;

    private bool _isNovice = false;

    private OnSingleWithdrawItemClickListener _listener;

    public void setModel(WithdrawItemModel model)
    {
        // Points are shown in thousandths; for example, 2500 points displays as 2.5 with the 元
        // suffix.
        textMoney.text = (model.point / 1000.0f) + "元";
        _isNovice = model.flagNovice;
        imageSpeical.enabled = _isNovice;
        if (_isNovice)
        {
            canUse = model.canUse;
            if (!canUse)
            {
                changeCannotUseStyle();
            }
        }
        else
        {
            // Options without the novice flag are always usable, whatever model.canUse holds.
            canUse = true;
        }

        withdrawItemModel = model;
    }

    public void setSelected(bool isSelected)
    {
        // An unusable option keeps its current background and ignores selection.
        if (this.canUse)
        {
            this.imageBackground.sprite = isSelected ? this.spriteBgSelected : this.spriteBgNormal;
        }
    }

    public void setOnSingleWithdrawItemClickListener(OnSingleWithdrawItemClickListener onSingleWithdrawItemClickListener)
    {
        this._listener = onSingleWithdrawItemClickListener;
    }

    void changeCannotUseStyle()
    {
        this.textMoney.color = new Color(0.6039216f, 0.6f, 0.6f);
        this.imageSpeical.color = new Color(0, 0, 0, 0.6f);
        this.textSpecial.text = "已领取";
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void onWithdrawItemClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();
        LogUtils.Log("onWithdrawItemClicked item id:" + this.withdrawItemModel.itemId);

        // Unusable options still play the click sound and log, but they don't notify the listener.
        if (this.canUse && _listener != null)
        {
            _listener.onWithdrawItemClicked(this.withdrawItemModel);
        }
    }
}
