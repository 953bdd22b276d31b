using UnityEngine;

/// <summary>
/// 用户余额
/// </summary>
public class Balance
{
    /// <summary>
    /// Balance amount as an integer, in the same point units the other replies use.
    /// </summary>
    public int availableBalance { get; set; }
}
