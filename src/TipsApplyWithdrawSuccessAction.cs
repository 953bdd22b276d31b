/*
 * Shows the tips dialog in its apply-success state and sends a show event. Either button closes
 * both the tips dialog and the withdraw main dialog, and OK also sends a click event.
 */
using UnityEngine;

public class TipsApplyWithdrawSuccessAction: TipsAction
{
    private WithdrawMainDialog _withdrawMainDialog;
    public TipsApplyWithdrawSuccessAction(WithdrawMainDialog withdrawMainDialog, GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
        _withdrawMainDialog = withdrawMainDialog;
    }


    public override void onCloseClicked()
    {
        dismissDialog();
        _withdrawMainDialog.dismiss();
    }

    public override void onOkClicked()
    {
        dismissDialog();
        _withdrawMainDialog.dismiss();
        Player.getPlayer().sendEvent(Event.Alert_Withdrawal_Success_OKClick);
    }

    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showApplySuccess();
        Player.getPlayer().sendEvent(Event.Alert_Withdrawal_Success);
    }
}
