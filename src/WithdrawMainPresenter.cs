/// <summary>
/// Withdraw screen presenter that fetches items and a share message, binds ID card and name or
/// WeChat info, and applies a withdrawal.
/// </summary>
public interface WithdrawMainPresenter
{
    public void fetchWithItems();
    public void bindIdCardAndName(string id, string name);
    public void retriveWechatInfo();
    public void bindWechatInfo(string wechatCode);
    public void applyWithdraw(WithdrawItemModel withdrawItemModel);
    public void fetchSharedMessage();
}
