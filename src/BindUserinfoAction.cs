/*
 * Bridges the bind-user-info widget and the withdraw main dialog. showDialog creates the widget
 * from its prefab through the main dialog, registers this object as its listener, shows it and
 * sends a show event. The widget then calls back into this object. Entered name and ID number go
 * on to the main dialog, the privacy link opens in the browser, and close dismisses the widget.
 */
using UnityEngine;
using UnityEngine.Networking;

public class BindUserinfoAction : OnBindUserInfoActionListener
{
    private WithdrawMainDialog _withdrawMainDialog;
    private GameObject _prefbBindUserInfo;
    //绑定身份信息
    WithdrawBindUserinfoWidget _widthdrawBindUserInfoWidget;
    public BindUserinfoAction(WithdrawMainDialog withdrawMainDialog,GameObject prefbBindUserInfo)
    {
        _withdrawMainDialog = withdrawMainDialog;
        _prefbBindUserInfo = prefbBindUserInfo;
    }

    /*UserInfoLayout.OnBindUserInfoActionListener*/
    public void onCloseClicked()
    {
        dismissDialog();
    }

    public void onUserInfoComes(string username, string idnumber)
    {
        // The main dialog takes the ID number first and the name second, the reverse of this
        // callback's parameter order.
        _withdrawMainDialog.bindUserInfo(idnumber,username);
    }

    public void onUserPrivacyClicked()
    {
        LogUtils.Log("onUserPrivacyClicked");
        Player.getPlayer().openBrowser(Constants.PRIVACY_POLICY);
    }

    public void showDialog(GameObject gameObject)
    {
        GameObject prefbDialog = _withdrawMainDialog.forceInstantiate(_prefbBindUserInfo);
        _widthdrawBindUserInfoWidget = prefbDialog.GetComponent<WithdrawBindUserinfoWidget>();
        _widthdrawBindUserInfoWidget.setOnBindUserInfoActionListener(this);
        _widthdrawBindUserInfoWidget.show(gameObject);
        Player.getPlayer().sendEvent(Event.Alert_BindID_Show);
    }

    public void dismissDialog()
    {
        if (_widthdrawBindUserInfoWidget != null)
        {
            _widthdrawBindUserInfoWidget.dismiss();
            _widthdrawBindUserInfoWidget = null;
        }
    }
}
