/*
 * Tips dialog for the pass-game red packet. It shows how many packets the user has left today and
 * hands open and close taps, with itself as argument, to an OnGamepassRedbagTipsActionListener
 * after the click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class GamepassRedbagTipsDialog : BaseDialog
{

    public Image imageHongbaoBtn;
    public Text textRemain;
    bool _isHongbaoTeXiaoAttached = false;
    private OnGamepassRedbagTipsActionListener _listener;
    public void setOnGamepassRedbagTipsActionListener(OnGamepassRedbagTipsActionListener listener)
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

    /// <summary>
    /// The redbag argument is not read; the count comes from the saved user info. A rich-text color
    /// tag wraps it, so a remainCount of 3 renders the 3 in #FFAE35.
    /// </summary>
    public void initWithRedbag(RB redbag)
    {
        User info = Prefmanager.get().getUserInfo();
        textRemain.text = "今日红包剩余 <color=#FFAE35>" + info.remainCount + "</color> 个";
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCloseClicked(BaseEventData eventData)
    {
        Player.getPlayer().playUIClick();
        if(_listener!=null)
        {
            _listener.onCloseClicked(this);
        }
    }


    public void OnOpenClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();
        if(_listener!=null)
        {
            _listener.onOpenClicked(this);  
        }
        
    }
    
}
