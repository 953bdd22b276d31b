/// <summary>
/// Close, get and get-double actions from a GamingRedbagInfoDialog, each passing that dialog back.
/// </summary>
public interface OnGamingRedbagInfoActionListener
{
    public void onCloseClicked(GamingRedbagInfoDialog dialog);
    public void onGamingRedbagGetDoubleClicked(GamingRedbagInfoDialog dialog);
    public void onGamingRedbagGetClicked(GamingRedbagInfoDialog dialog);
}
