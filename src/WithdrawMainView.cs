/// <summary>
/// Withdraw screen view with loading show and hide, plus results for user info and WeChat binding,
/// withdraw items, withdrawal application, share message and share. Most results carry an int error
/// code, but the WeChat bind and share results use a string.
/// </summary>
public interface WithdrawMainView
{
    public void showLoading();
    public void dismissLoading();
    public void onBindUserInfoResult(bool isSuccess, int errorCode, User user);
    public void onBindWechatInfoResult(bool isSuccess, int erroCode, User user);
    public void onWithdrawItemsResult(bool isSuccess, int errorCode, WithdrawItems withdrawItems);
    public void onApplyWithdrawResult(bool isSuccess, int errorCode, string message);
    public void onBindWechatResult(bool isSucceee, string errorCode, string bindCode);
    public void onShareMessageResult(bool isSuccess, int errorCode, SRB shareRedbag);
    public void onShareResult(bool isSuccess, string errorCode);
}
