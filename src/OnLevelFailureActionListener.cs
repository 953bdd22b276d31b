/// <summary>
/// Reports the restart button click from the level failure screen.
/// </summary>
public interface OnLevelFailureActionListener
{
    public void onRestartClicked();
}
