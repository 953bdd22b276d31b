/// <summary>
/// Reports the WithdrawItemModel of a clicked single withdraw item.
/// </summary>
public interface OnSingleWithdrawItemClickListener
{
    public void onWithdrawItemClicked(WithdrawItemModel withdrawItemModel);
}
