/// <summary>
/// OK and close button actions from a tips dialog, both without arguments.
/// </summary>
public interface OnTipsDialogActionListener
{
    public void onOkClicked();
    public void onCloseClicked();
}
