/*
 * Base for tips-dialog actions. showTipsDialog creates a fresh dialog from the prefab, registers
 * this object as its listener and shows it on the given object. Subclasses choose the dialog's
 * content and handle its two buttons.
 */
using UnityEngine;

public abstract class TipsAction : OnTipsDialogActionListener
{
    private GameObject _prefbTipsDialog;
    protected TipsDialog _tipsDialog;

    public TipsAction(GameObject prefbTipsDialog)
    {
        _prefbTipsDialog = prefbTipsDialog;
    }

    protected void showTipsDialog(GameObject gameObject)
    {
        GameObject tipsGameObject = GameObject.Instantiate(_prefbTipsDialog);
        _tipsDialog = tipsGameObject.GetComponent<TipsDialog>();
        _tipsDialog.setOnTipsDialogActionListener(this);
        _tipsDialog.show(gameObject);
    }

    public abstract void onOkClicked();

    public abstract void onCloseClicked();

    public void dismissDialog()
    {
        if (_tipsDialog != null)
        {
            _tipsDialog.dismiss();
            _tipsDialog = null;
        }
    }
}
