/*
 * Base MonoBehaviour for dialogs. show attaches the dialog's RectTransform under a given parent
 * and forces a fixed layout. dismiss notifies an optional listener and then destroys the dialog's
 * GameObject.
 */
using UnityEngine;
using System;

public class BaseDialog : MonoBehaviour {
    
  
    private OnDismissListener _onDismissListener;

    // Use this for initialization
    private void Start () {
	}
	
	// Update is called once per frame
	private void Update () {
	}

    public void setOnDismissListener(OnDismissListener onDismissListener)
    {
        _onDismissListener = onDismissListener;
    }

    /// <summary>
    /// Both the parent and this dialog must carry a RectTransform, because GetComponent would
    /// otherwise return null and SetParent would fail.
    /// </summary>
    public void show(GameObject parentGameObject)
    {
        LogUtils.Log(this.GetType()+"------------------show");
        RectTransform rectTransPatent = parentGameObject.GetComponent<RectTransform>();
        RectTransform rectTransSelf =  this.gameObject.GetComponent<RectTransform>();
        // SetParent keeps the world position here, but onSetRectTransform then overwrites the
        // local position, size, pivot and scale.
        rectTransSelf.SetParent(rectTransPatent);
  
        onSetRectTransform(rectTransSelf, rectTransPatent);
    }

    public void dismiss()
    {
        // The listener runs before Destroy is called. Unity defers the actual destruction to the
        // end of the frame, so the listener can still read this dialog.
        if (_onDismissListener != null)
        {
            _onDismissListener.onDismissed(this);
        }

        Destroy(gameObject);
    }

    protected void onSetRectTransform(RectTransform transformself, RectTransform transformParent)
    {
        LogUtils.Log("onSetRectTransform++++++++++++++++size.x:"+ transformParent.sizeDelta.x+",size.y:"+ transformParent.sizeDelta.y);
        transformself.localPosition = new Vector2(0,0);
        // The size is a fixed 2160x3840 whatever the parent's size is. The parent's sizeDelta is
        // only logged.
        transformself.sizeDelta = new Vector2(2160, 3840);
        transformself.pivot = new Vector2(0.5f, 0.5f);
        transformself.localScale = new Vector3(1, 1, 1);
    }

    public GameObject forceInstantiate(GameObject gameObject)
    {
        return GameObject.Instantiate(gameObject);
    }

    public void ShowBottomToast(String str)
    {
        // The toast is delegated to the Player singleton, so Player.getPlayer() must be available
        // when this is called.
        Player.getPlayer().showToast(str);
    }
    
}
