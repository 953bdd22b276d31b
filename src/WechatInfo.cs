/*
 * Holds a WeChat nickname and avatar URL as two string properties.
 */
using UnityEngine;

/// <summary>
/// 微信信息，暂时用到昵称(nickname)和头像信息(headimgurl)
/// </summary>
public class WechatInfo
{
    public string headimgurl { get; set; }
    public string nickname { get; set; }
}
