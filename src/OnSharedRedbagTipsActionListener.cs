/// <summary>
/// Open and close actions from a SharedRedbagTipsDialog, each passing that dialog.
/// </summary>
public interface OnSharedRedbagTipsActionListener
{
    public void onOpenClicked(SharedRedbagTipsDialog dialog);
    public void onCloseClicked(SharedRedbagTipsDialog dialog);
}
