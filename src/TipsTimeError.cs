using UnityEngine;

/// <summary>
/// Wrong-clock dialog; both buttons close the dialog and exit the app.
/// </summary>
public class TipsTimeError : TipsAction
{
    public TipsTimeError(GameObject prefbTipsDialog) : base(prefbTipsDialog)
    {
    }

    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showTimeError();
        // The show event is sent after the dialog is built.
        Player.getPlayer().sendEvent(Event.Alert_WrongTime_Show);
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
