/// <summary>
/// Reports a close click from a RedbagInThePocketDialog, passing that dialog.
/// </summary>
public interface OnRedbagInThePocketDialogActionListener
{
    public void onCloseClicked(RedbagInThePocketDialog dialog);
}
