/// <summary>
/// Button actions from the daily RB info dialog: close and get.
/// </summary>
public interface OnDailyRedbagInfoActionListener
{
    public void onCloseClicked();
    public void onDailyRedbagGetClicked();
}
