/*
 * Withdrawal options payload: a point total plus the list of items.
 */
using System.Collections.Generic;
using UnityEngine;

public class WithdrawItems
{
    public int point { get; set; }
    public List<WithdrawItemModel> cwItems { get; set; }
}
