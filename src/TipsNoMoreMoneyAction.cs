/*
 * Shows the tips dialog in its low-balance state and sends a show event. Close dismisses only the
 * tips dialog, while OK dismisses it and the withdraw main dialog and sends a click event.
 */
using UnityEngine;

public class TipsNoMoreMoneyAction: TipsAction
{
    private WithdrawMainDialog _withdrawMainDialog;
    public TipsNoMoreMoneyAction(WithdrawMainDialog withdrawMainDialog, GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
        _withdrawMainDialog = withdrawMainDialog;
    }

    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showNomoreMoney();
        Player.getPlayer().sendEvent(Event.Alert_BalanceLow_Show);
    }

    public override void onCloseClicked()
    {
        _tipsDialog.dismiss();
    }

    public override void onOkClicked()
    {
        _tipsDialog.dismiss();
        _withdrawMainDialog.dismiss();
        Player.getPlayer().sendEvent(Event.Alert_BalanceLow_Game_Click);
    }
}
