/// <summary>
/// Close and open actions from a GamepassRedbagTipsDialog, each passing that dialog back.
/// </summary>
public interface OnGamepassRedbagTipsActionListener
{
    public void onCloseClicked(GamepassRedbagTipsDialog dialog);
    public void onOpenClicked(GamepassRedbagTipsDialog dialog);
}
