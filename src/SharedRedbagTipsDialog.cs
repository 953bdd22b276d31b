/*
 * Tips dialog for a shared red packet that passes open and close taps, with itself as argument, to
 * an OnSharedRedbagTipsActionListener. Unlike the sibling dialogs, it plays no click sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


public class SharedRedbagTipsDialog : BaseDialog
{
    public Image imageHongbaoBtn;

    private OnSharedRedbagTipsActionListener _tipsActionListener;

    bool _isHongbaoTeXiaoAttached = false;

    public void setOnSharedRedbagTipsActionListener(OnSharedRedbagTipsActionListener listener)
    {
        _tipsActionListener = listener;
    }

    public void setHongbaoBtnPrefb(GameObject prefbHongbaoBtn)
    {

   
    }
    private void attachHongbaoBtn()
    {

        
    }

        // Use this for initialization
        void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// A tap with no listener set does nothing at all.
    /// </summary>
    public void onOpenClicked(BaseEventData baseEvent)
    {
        if(_tipsActionListener!=null)
        {
            _tipsActionListener.onOpenClicked(this);
        }
    }
    public void onCloseClicked(BaseEventData baseEventData)
    {
        if(_tipsActionListener!=null)
        {
            _tipsActionListener.onCloseClicked(this);
        }
    }


}
