/*
 * In-game red packet dialog offering single get, double get and close. Each tap plays the click
 * sound and is forwarded, with the dialog itself, to an OnGamingRedbagInfoActionListener. With no
 * listener set, a tap only plays the sound and, for the get buttons, logs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class GamingRedbagInfoDialog : BaseDialog
{

    public Text txtMoney;
    OnGamingRedbagInfoActionListener _listener;
    public Image imageHongbaoBtn;
    bool _isHongbaoTeXiaoAttached = false;
    public void initWithRedbag(RB redbag)
    {
        // The amount is in thousandths and shown as a bare number with no unit suffix, so a point
        // of 2500 shows as 2.5.
        txtMoney.text =  (redbag.point/1000f).ToString();

    }

    public void setOnGamingRedbagInfoActionListener(OnGamingRedbagInfoActionListener listener )
    {
        _listener = listener;
    }

    public void setHongbaoBtnPrefb(GameObject prefbHongbaoBtn)
    {

      
    }
    void Start()
    {
        attachHongbaoBtn();
    }

    private void attachHongbaoBtn()
    {

      



    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnGetClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();
        LogUtils.Log("OnGetClicked");
        if (_listener!=null)
        {
            _listener.onGamingRedbagGetClicked(this);
        }
    }

    public void OnGetDoubleClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();
        LogUtils.Log("OnGetDoubleClicked");
        if(_listener!=null)
        {
            _listener.onGamingRedbagGetDoubleClicked(this);
        }
        
    }

    public void onCloseClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();
        if(_listener!=null)
        {
            _listener.onCloseClicked(this);
        }
    }
}
