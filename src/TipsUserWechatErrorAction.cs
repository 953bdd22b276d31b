using UnityEngine;

/// <summary>
/// This tip is shown for withdraw code 21 when there is a WeChat account error. Close and OK both
/// just close it.
/// </summary>
public class TipsUserWechatErrorAction:TipsAction
{
    public TipsUserWechatErrorAction(GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
    }


    public void showDialog(GameObject gameObject)
    {
        showTipsDialog(gameObject);
        _tipsDialog.showWechatInfoError();
        Player.getPlayer().sendEvent(Event.Alert_Name_Inconsistent);
    }

    public override void onCloseClicked()
    {
        dismissDialog();
    }
    public override void onOkClicked()
    {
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
