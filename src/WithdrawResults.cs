/*
 * Pairs a withdrawal amount with a result code; User.cwr holds a list of these.
 */
using LitJson;

public class WithdrawResults
{
    public int amount { get; set; }

    public int code { get; set; }
}
