/// <summary>
/// View callbacks for the shared RB loading state and its receive result.
/// </summary>
public interface SharedRedbagActionView
{
    public void showReceiveSharedRedbagLoading();
    public void dismissReceiveSharedRedbagLoading();
    public void onReceiveSharedRedbagResult(bool isSuccess, int responseCode, RB redbag);
}
