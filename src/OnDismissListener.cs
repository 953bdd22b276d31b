/// <summary>
/// Receives the BaseDialog that reports being dismissed.
/// </summary>
public interface OnDismissListener
{
    public void onDismissed(BaseDialog baseDialog);
}
