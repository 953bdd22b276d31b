/*
 * Shows the tips dialog asking for ID and name. Close only dismisses it, while OK dismisses it and
 * then opens the bind-user-info dialog through the withdraw main dialog.
 */
using UnityEngine;

public class TipsBindUserInfoAction : TipsAction
{
    private WithdrawMainDialog _withdrawMainDialog;
    public TipsBindUserInfoAction(WithdrawMainDialog withdrawMainDialog, GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
        _withdrawMainDialog = withdrawMainDialog;
    }

    public void showDialog(GameObject gameObject)
    {
        LogUtils.Log("TipsBindUserInfoAction");
        showTipsDialog(gameObject);
        _tipsDialog.showBindIdAndName();
    }

    public override void onCloseClicked()
    {
        dismissDialog();
    }

    public override void onOkClicked()
    {
        dismissDialog();
        _withdrawMainDialog.showBindUserInfoDialog();
    }
}
