/// <summary>
/// View callbacks for in-game RB loading and results, with separate result callbacks for the normal
/// and double claims.
/// </summary>
public interface GamingRedbagView
{
    public void showReceiveGamingRedbagLoading();
    public void dismissReceiveGamingRedbagLoading();
    public void onReceiveGamingRedbagResult(bool isSuccess, int code, RB redbag);
    public void onReceiveGamingDoubleRedbagResult(bool isSuccess, int code, RB redbag);
}
