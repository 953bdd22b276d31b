/*
 * Models the server's response envelope (code, message, data) and its typed variants. Each
 * subclass fixes the data type so its static parse can give LitJson a concrete class. Parsing
 * never inspects code, so callers test isResponseOK before trusting data, which may be null or
 * default.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class BalanceResponse : Response<Balance>
{
    public static BalanceResponse parse(string response)
    {
        return JsonMapper.ToObject<BalanceResponse>(response);
    }
}

public class EmptyDataResponse : Response<EmptyData>
{
    public static EmptyDataResponse parse(string data)
    {
        return JsonMapper.ToObject<EmptyDataResponse>(data);
    }
}

/// <summary>
/// data deserializes as a list of RB; an empty JSON array yields an empty list.
/// </summary>
public class RedbagListResponse : Response<List<RB>>
{
    public static RedbagListResponse parse(string response)
    {
        return JsonMapper.ToObject<RedbagListResponse>(response);
    }
}

public class Response<T>
{
    /// <summary>
    /// 服务器返回的响应码
    /// </summary>
    public int code { get; set; }

    /// <summary>
    /// 响应提示信息
    /// </summary>
    public string message { get; set; }

    /// <summary>
    /// 响应数据
    /// </summary>
    public T data { get; set; }

    public bool isResponseOK()
    {
        // 200 is the only code accepted, and every other value, including other 2xx codes, counts
        // as a failure.
        return code == 200;
    }
}

public class ShareRedbagResponse : Response<SRB>
{
    public static ShareRedbagResponse parse(string response)
    {
        return JsonMapper.ToObject<ShareRedbagResponse>(response);
    }
}

public class UserInfoResponse : Response<User>
{
    public static UserInfoResponse parse(string response)
    {
        return JsonMapper.ToObject<UserInfoResponse>(response);
    }
}

public class WithdrawItemModelsResponse : Response<WithdrawItems>
{
    public static WithdrawItemModelsResponse parse(string data)
    {
        return JsonMapper.ToObject<WithdrawItemModelsResponse>(data);
    }
}
