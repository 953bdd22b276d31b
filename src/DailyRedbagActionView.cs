/// <summary>
/// View callbacks for the loading state and the daily RB receive outcome.
/// </summary>
public interface DailyRedbagActionView
{
    public void showReceiveDailyBagLoading();
    public void dismissReceiveDailyBagLoading();
    public void onReceiveDailyRedbagResult(bool isSuccess, int responseCode, RB redbag);
}
