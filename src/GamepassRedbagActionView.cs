/// <summary>
/// View callbacks for the game pass RB loading state and its receive result.
/// </summary>
public interface GamepassRedbagActionView
{
    public void showReceiveGamePassRedbagLoading();
    public void dismissReceiveGamePassRedbagLoading();
    public void onReceiveGamePassRedbagResult(bool isSuccess, int code, RB redbag);
}
