/*
 * Account profile parsed from server JSON, with checks that classify realNameType against three
 * fixed strings and test whether WeChat info is present.
 */
using System.Collections.Generic;

public class User
{
    public static string REAL_NAME_TYPE_NORMAL = "normal";
    public static string REAL_NAME_TYPE_INVALID = "invalid";

    public static string REAL_NAME_TYPE_inconsistent_with_wechat = "inconsistent_with_wechat";

    public int point { get; set; }
    public string headimgurl { get; set; }
    public string realNameType { get; set; }
    public long regTimestamp { get; set; }
    public int remainCount { get; set; }
    public WechatInfo wechatInfo { get; set; }

    public List<WithdrawResults> cwr { get; set; }

    /// <summary>
    /// Each realNameType check uses the constant as the receiver, so a null realNameType makes all
    /// three return false instead of throwing.
    /// </summary>
    public bool isBindUserInfo()
    {
        return REAL_NAME_TYPE_NORMAL.Equals(realNameType);
    }

    public bool isBindWechatInfo()
    {
        // This depends only on whether the wechatInfo object is present, not on whether its fields
        // are filled.
        return !(wechatInfo == null);
    }

    public bool isWechatError()
    {
        return REAL_NAME_TYPE_inconsistent_with_wechat.Equals(realNameType);
    }

    public bool isUserNameAndIdError()
    {
        return REAL_NAME_TYPE_INVALID.Equals(realNameType);
    }
}
