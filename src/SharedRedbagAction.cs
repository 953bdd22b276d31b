/*
 * Drives the two-step shared red-envelope flow inside the withdraw main dialog.
 * showSharedRedbagTipsDialog stores the RB and shows a tips dialog. Pressing open dismisses that
 * dialog and runs the presenter's receive coroutine on the main dialog. The presenter answers
 * through onReceiveSharedRedbagResult, which either shows the in-the-pocket dialog for the stored
 * RB and clears the saved shared envelope, or shows a failure toast.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class SharedRedbagAction : OnSharedRedbagTipsActionListener, OnRedbagInThePocketDialogActionListener, OnDismissListener, SharedRedbagActionView
{

    private WithdrawMainDialog _withdrawMainDialog;
    private GameObject _gameObjPrefbSharedRedbag;
    private GameObject _gameObjPrefRedbagInThePocket;

    /// <summary>
    /// Non-null only while the matching dialog is on screen. The show methods test these so they
    /// don't create a second copy, and the dismiss methods reset them.
    /// </summary>
    private SharedRedbagTipsDialog _sharedRedbagTipsDialog;
    private RedbagInThePocketDialog _redbagInThePocketDialog;

    private SharedRedbagActionPresenterImpl _presenter;

    /// <summary>
    /// Set by showSharedRedbagTipsDialog and reused for the receive request and the in-the-pocket
    /// dialog; the RB passed back in the result callback is not read.
    /// </summary>
    private RB _redbag;

    public SharedRedbagAction(WithdrawMainDialog withdrawMain,GameObject gameObjPrefbSharedRedbag,GameObject gameObjPrefbRedbagInThePocket)
    {
        _withdrawMainDialog = withdrawMain;
        _gameObjPrefbSharedRedbag = gameObjPrefbSharedRedbag;
        _gameObjPrefRedbagInThePocket = gameObjPrefbRedbagInThePocket;

        _presenter = new SharedRedbagActionPresenterImpl();
        _presenter.Attach(this);
    }

    public void showSharedRedbagTipsDialog(RB redbag)
    {
        // Stored even when a tips dialog is already open, so a second call replaces the RB that a
        // later open click will claim.
        _redbag = redbag;
        if (_sharedRedbagTipsDialog == null)
        {
            GameObject gameObjectSharedRedbagDialog = _withdrawMainDialog.forceInstantiate(_gameObjPrefbSharedRedbag);
            _sharedRedbagTipsDialog = gameObjectSharedRedbagDialog.GetComponent<SharedRedbagTipsDialog>();
            _sharedRedbagTipsDialog.setOnDismissListener(this);
            _sharedRedbagTipsDialog.setOnSharedRedbagTipsActionListener(this);
            _sharedRedbagTipsDialog.show(_withdrawMainDialog.gameObject);
        }
    }

    public void dismissSharedRedbagTipsDialog()
    {
        if (_sharedRedbagTipsDialog != null)
        {
            _sharedRedbagTipsDialog.dismiss();
            _sharedRedbagTipsDialog = null;
        }
    }

    public void showRedbagInThePocketDialog()
    {
        if (_redbagInThePocketDialog == null)
        {
            // The share-success event is sent only when this dialog is newly created.
            Player.getPlayer().sendEvent(Event.Share_Success);
            GameObject gameObjectRedbagInThePocketDialog = _withdrawMainDialog.forceInstantiate(_gameObjPrefRedbagInThePocket);
            _redbagInThePocketDialog = gameObjectRedbagInThePocketDialog.GetComponent<RedbagInThePocketDialog>();
            _redbagInThePocketDialog.setOnDismissListener(this);
            _redbagInThePocketDialog.initWithRedbag(_redbag, "share");
            _redbagInThePocketDialog.setOnRedbagTipsActionListener(this);
            _redbagInThePocketDialog.show(_withdrawMainDialog.gameObject);
        }
    }

    public void dismissRedbagInThePocketDialog()
    {
        if (_redbagInThePocketDialog != null)
        {
            _redbagInThePocketDialog.dismiss();
            _redbagInThePocketDialog = null;
        }
    }

    public void onCloseClicked(SharedRedbagTipsDialog dialog)
    {
        dismissSharedRedbagTipsDialog();
    }

    public void onCloseClicked(RedbagInThePocketDialog dialog)
    {
        dismissRedbagInThePocketDialog();
    }

    public void onOpenClicked(SharedRedbagTipsDialog dialog)
    {
        dismissSharedRedbagTipsDialog();
        // The coroutine runs on the main dialog's MonoBehaviour, so it stops if that component is
        // destroyed or deactivated.
        _withdrawMainDialog.StartCoroutine(_presenter.prepareDoReceiveSharedRedbag(_redbag));
    }

    public void onDismissed(BaseDialog baseDialog)
    {

    }

    public void showReceiveSharedRedbagLoading()
    {

    }

    public void dismissReceiveSharedRedbagLoading()
    {

    }

    public void onReceiveSharedRedbagResult(bool isSuccess, int responseCode, RB redbag)
    {
        if (isSuccess)
        {
            showRedbagInThePocketDialog();
            Prefmanager.get().setShareRedbag(null);

        }
        else
        {
            _withdrawMainDialog.ShowBottomToast("领取失败，请稍后重试");
        }
    }
}
