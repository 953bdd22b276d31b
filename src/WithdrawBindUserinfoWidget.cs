/*
 * Form for a name and an ID card number, with an agreement checkbox that starts checked. Each
 * end-edit and each checkbox toggle recomputes _canSubmit and swaps the submit button's sprite.
 * Submit passes both values to the listener only when both are non-empty and the box is checked.
 * Agreement and close taps go to the same listener.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WithdrawBindUserinfoWidget:BaseDialog
{
    public InputField inputFieldName;
    public InputField inputFieldIDCardNumber;
    public Button buttonSubmit;
    public Button buttonCheckbox;
    public Text textAgreement;
    public Image imageSelected;

    public Sprite btnSpriteNormal;
    public Sprite btnSpriteDisable;
    public Image btnSubmitImage;
    public int textWidth;


    /// <summary>
    /// Starts checked; setCheckedState mirrors it onto imageSelected on each toggle.
    /// </summary>
    private bool _checked = true;
    private OnBindUserInfoActionListener _onBindUserInfoActionListener;

    private string _username;
    private string _userId;

    /// <summary>
    /// False until checkButtonState first runs, so submit is ignored until a field has been edited
    /// or the box toggled.
    /// </summary>
    private bool _canSubmit;



    public void setOnBindUserInfoActionListener(OnBindUserInfoActionListener listener)
    {
        _onBindUserInfoActionListener = listener;
    }


    public void onAgreementClicked(BaseEventData baseEventData)
    {
        
        Player.getPlayer().playUIClick();
        if(_onBindUserInfoActionListener!=null)
        {
            _onBindUserInfoActionListener.onUserPrivacyClicked();
        }
    }

        // Use this for initialization
        void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void onCheckBoxButtonClicked()
    {
        _checked = !_checked;
        setCheckedState(_checked);
        checkButtonState();
    }
    private void setCheckedState(bool isChecked)
    {
        imageSelected.enabled = isChecked;
    }

    private void checkButtonState()
    {
        bool nameEmtpy = TextUtils.isEmpty(_username);
        bool idEmtpy = TextUtils.isEmpty(_userId);
        // Example: name "A", an empty ID and a checked box give false and the disabled sprite;
        // filling the ID then gives true.
        _canSubmit =!nameEmtpy && ! idEmtpy && _checked;
        LogUtils.Log("_username:***");
        LogUtils.Log("Check Button State is " + _canSubmit + ",isNameEmpty:" + nameEmtpy + ",isUserIDEmpty:" + idEmtpy + ",Checked:" + _checked);
        if (_canSubmit)
        {
            btnSubmitImage.sprite = btnSpriteNormal;
        }
        else
        {
            btnSubmitImage.sprite = btnSpriteDisable;
        }

    }

    public void onSubmitButtonClicked()
    {
        LogUtils.Log("onSubmitButtonClicked");

        // A disabled submit returns before the click sound, so the tap is silent. The empty checks
        // below repeat part of the _canSubmit test as a second guard.
        if (!_canSubmit)
        {
            return;
        }
        // 点击提交
        Player.getPlayer().playUIClick();
        if (TextUtils.isEmpty(_username))
        {
            ShowBottomToast("姓名不能为空");
            return;
        }
        if (TextUtils.isEmpty(_userId))
        {
            ShowBottomToast("身份证号码不能为空");
            return;
        }
        if(_onBindUserInfoActionListener!=null)
        {
            _onBindUserInfoActionListener.onUserInfoComes(_username, _userId);
        }
    }

    public void onCloseButtonClicked( BaseEventData baseEventData)
    {
        LogUtils.Log("onCloseButtonClicked");
        Player.getPlayer().playUIClick();
        if(_onBindUserInfoActionListener!=null)
        {
            _onBindUserInfoActionListener.onCloseClicked();
        }
 
    }
    public void onNameEndEdit(string value)
    {
        LogUtils.Log("onNameEndEdit");
        // Reads the field's text rather than the value argument and stores it as-is, with no
        // trimming.
        _username = inputFieldName.text;
        checkButtonState();
    }

    public void onIdEndEdit(string value)
    {
        Debug.Log("onIdEndEdit");
        _userId = inputFieldIDCardNumber.text;
        checkButtonState();
    }
}
