/*
 * Failure screen whose restart button calls onRestartClicked on the listener set through
 * setOnRestartClickListener.
 */
using UnityEngine.UI;


public class LevelFailureWidget : BaseDialog
{

    public Button btnRestar;
    private OnLevelFailureActionListener _restartClickListener;

    public void setOnRestartClickListener(OnLevelFailureActionListener onRestartClickListener)
    {
        _restartClickListener = onRestartClickListener;
    }
    // Use this for initialization
        void Start()
    {
        // Wired in Start. The listener is read at tap time, so it may be set before or after this.
        btnRestar.onClick.AddListener(onBtnClicked);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void onBtnClicked()
    {
        if(_restartClickListener!=null)
        {
            _restartClickListener.onRestartClicked();
        }
    }
}
