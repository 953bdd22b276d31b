using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This tip is shown for withdraw code 21 when the name and ID do not match. Both buttons just
/// close it.
/// </summary>
public class TipsUserIdAndNameNotMatchAction : TipsAction
{
    
    public TipsUserIdAndNameNotMatchAction(GameObject prefbTipsDialog):base(prefbTipsDialog)
    {
    }

    /// <summary>
    /// showTipsDialog must run first, because it sets up the _tipsDialog used on the next line.
    /// </summary>
    public void showDialog(GameObject gameObject)
    {
        
        showTipsDialog(gameObject);
        _tipsDialog.showUserIDAndNameError();
        Player.getPlayer().sendEvent(Event.Alert_NameID_Inconsistent);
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
