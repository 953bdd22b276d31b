using UnityEngine;

/// <summary>
/// Cheat dialog; both buttons exit the app before dismissing the dialog.
/// </summary>
public class TipsUserCheatAction : TipsAction
{
    public TipsUserCheatAction(GameObject prefbTipsDialog) : base(prefbTipsDialog)
    {
    }

    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showUserCheat();
        Player.getPlayer().sendEvent(Event.Alert_Fraud_Show);
    }

    public override void onCloseClicked()
    {
        Player.getPlayer().exitApp();
        dismissDialog();
    }

    public override void onOkClicked()
    {
        Player.getPlayer().exitApp();
        dismissDialog();
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
