/*
 * Shows the tips dialog in its user-blocked state and sends a show event. Either button dismisses
 * it and exits the app, and on OK the click event is sent after the exit call.
 */
using UnityEngine;

public class TipsUserBlockAction : TipsAction
{
    public TipsUserBlockAction(GameObject prefbTipsDialog) : base(prefbTipsDialog)
    {
    }

    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showUserBlocked();
        Player.getPlayer().sendEvent(Event.Alert_Abnormal_Show);
    }

    public override void onCloseClicked()
    {
        dismissDialog();
        Player.getPlayer().exitApp();
    }

    public override void onOkClicked()
    {
        dismissDialog();
        Player.getPlayer().exitApp();
        Player.getPlayer().sendEvent(Event.Alert_Abnormal_Quit_Click);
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
