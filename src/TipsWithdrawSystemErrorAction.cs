using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This tip is shown for withdraw code 41. showTipsDialog must run before _tipsDialog is used. Both
/// buttons just close it.
/// </summary>
public class TipsWithdrawSystemErrorAction: TipsAction
{
    
    public TipsWithdrawSystemErrorAction(GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
    }
    

    public void showDialog(GameObject gameObject)
    {
        
        showTipsDialog(gameObject);
        _tipsDialog.showSystemError();
        Player.getPlayer().sendEvent(Event.Alert_SystemError_Show);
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
