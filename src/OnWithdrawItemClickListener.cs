/*
 * Reports the WithdrawItemModel of a clicked withdraw item.
 */
using UnityEngine;
using UnityEngine.UI;

public interface OnWithdrawItemClickListener
{
    public void onWithdrawItemClicked(WithdrawItemModel withdraw);
}
