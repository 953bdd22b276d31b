/*
 * Dialog that shows a daily red packet's amount and type title, and forwards its get and close
 * taps to an OnDailyRedbagInfoActionListener after the click sound. initWithRedbag fills the
 * texts. With no listener set, a tap only plays the sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class DailyRedbagInfoDialog : BaseDialog
{
    public Text txtRedbagTitle;
    public Text txtRdbagMoney;
    
 

    public Image imageHongbaoBtn;

    bool _isHongbaoTeXiaoAttached = false;

    private OnDailyRedbagInfoActionListener _listener;


    public void initWithRedbag(RB redbag)
    {
        // The point value is in thousandths of the unit, so a point of 1500 displays as "1.5元".
        txtRdbagMoney.text = (redbag.point / 1000f).ToString() + "元";

        txtRedbagTitle.text = redbag.getRedbagType();

    }

    public void setOnDailyRedbagInfoActionListener(OnDailyRedbagInfoActionListener listener)
    {
        _listener = listener;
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

    public void OnGetClicked(BaseEventData baseEvent)
    {
        Player.getPlayer().playUIClick();
        if(_listener!=null)
        {
            _listener.onDailyRedbagGetClicked();
        }
    }

    public void onCloseClicked(BaseEventData baseEvent)
    {
        Player.getPlayer().playUIClick();
        if (_listener != null)
        {
            _listener.onCloseClicked();
        }
    }
    
}
