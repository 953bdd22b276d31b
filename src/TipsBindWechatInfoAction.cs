/*
 * Shows the tips dialog in its showBindWechat state and sends a show event. Close only dismisses
 * it, while OK dismisses it and hands over to the main dialog's gotoBindWechat.
 */
using UnityEngine;

public class TipsBindWechatInfoAction : TipsAction
{
    private WithdrawMainDialog _withdrawMainDialog;

    public TipsBindWechatInfoAction(WithdrawMainDialog withdrawMainDialog, GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
        _withdrawMainDialog = withdrawMainDialog;
    }

    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showBindWechat();
        Player.getPlayer().sendEvent(Event.Alert_BindWechat_Show);
    }

    public override void onCloseClicked()
    {
        dismissDialog();
    }

    public override void onOkClicked()
    {
        dismissDialog();
        _withdrawMainDialog.gotoBindWechat();
    }
}
