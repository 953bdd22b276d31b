/*
 * Builds the game's backend requests as UnityWebRequest objects without sending them. Endpoint
 * URLs are public static fields that start on the product host. initMode rebuilds them for the
 * chosen host, so it has to run before any request meant for the test host is built. Most public
 * request methods fill a dictionary with their own fields and pass it to buildGetWebRequest or
 * buildPostWebRequest. Those call FillDictionary, which appends the shared package, version,
 * channel, country and language fields and, when signing, an MD5 sign over all values, before the
 * data becomes a query string or a form. Callers send the request themselves and may pass it to
 * printHttpRequestInfo afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class HttpUtils {
    /// <summary>
    /// These defaults point at the product host. initMode overwrites every one of them, so a string
    /// copied out of these fields before initMode keeps the old host.
    /// </summary>
    public static string HTTP_SECRET_KEY_POST = Constants.HOST_PRODUCT + "v1/user/secret-key";
    public static string HTTP_USER_INFO_GET = Constants.HOST_PRODUCT + "v1/user/info";
    public static string HTTP_USER_BINDID_NAME = Constants.HOST_PRODUCT + "v1/user/bind/realname";
    public static string HTTP_USER_BIND_WECHAT = Constants.HOST_PRODUCT + "v1/user/bind/wechat";
    public static string HTTP_USER_WITHDRAW_APPLY = Constants.HOST_PRODUCT + "v1/user/cw/apply";
    public static string HTTP_USER_WITHDRAW_ITEMS = Constants.HOST_PRODUCT + "v1/user/cw/item-info";
    public static string HTTP_REDBAG_DAILY_GET = Constants.HOST_PRODUCT + "v1/re/daily";
    public static string HTTP_REDBAG_DAILY_DORECEIVE_POST = Constants.HOST_PRODUCT + "v1/re/daily/r";
    public static string HTTP_REDBAG_STAGE_GET = Constants.HOST_PRODUCT + "v1/re/stage";
    public static string HTTP_REDBAG_STAGE_GAMEPASS_DORECEIVE_VIDEO_POST = Constants.HOST_PRODUCT + "v1/re/stage/gp/rv";
    public static string HTTP_REDBAG_STAGE_GAMING_DORECEIVE_POST = Constants.HOST_PRODUCT + "v1/re/stage/ig/r";
    public static string HTTP_REDBAG_STAGE_GAMING_DORECEIVE_VIDEO_POST = Constants.HOST_PRODUCT + "v1/re/stage/ig/rv";
    public static string HTTP_SHARED_REDBAG_GET = Constants.HOST_PRODUCT + "v1/share/text";
    public static string HTTP_SHARED_REDBAG_POST = Constants.HOST_PRODUCT + "v1/re/share/r";
    public static string HTTP_AD_FS = Constants.HOST_PRODUCT + "v1/ad/fs";
    public static string HTTP_AD_GE = Constants.HOST_PRODUCT + "v1/ad/ge";
    public static string HTTP_AD_NATIVE = Constants.HOST_PRODUCT + "v1/ad/native";

    /// <summary>
    /// The builders read these fields when they are called, so this must run before requests are
    /// built. Requests created before a later call keep the URL they were built with.
    /// </summary>
    public static void initMode(bool isProduct) {
        LogUtils.Log("Current Mode is Product?" + isProduct);
        string host = isProduct ? Constants.HOST_PRODUCT : Constants.HOST_TEST;
        // RSA_KEY is switched together with the host, so the key in use matches the chosen server.
        Constants.RSA_KEY = isProduct ? Constants.RSA_KEY_PRODUCT : Constants.RSA_KEY_TEST;
        HTTP_SECRET_KEY_POST = host + "v1/user/secret-key";
        HTTP_USER_INFO_GET = host + "v1/user/info";
        HTTP_USER_BINDID_NAME = host + "v1/user/bind/realname";
        HTTP_USER_BIND_WECHAT = host + "v1/user/bind/wechat";
        HTTP_USER_WITHDRAW_APPLY = host + "v1/user/cw/apply";
        HTTP_USER_WITHDRAW_ITEMS = host + "v1/user/cw/item-info";
        HTTP_REDBAG_DAILY_GET = host + "v1/re/daily";
        HTTP_REDBAG_DAILY_DORECEIVE_POST = host + "v1/re/daily/r";
        HTTP_REDBAG_STAGE_GET = host + "v1/re/stage";
        HTTP_REDBAG_STAGE_GAMEPASS_DORECEIVE_VIDEO_POST = host + "v1/re/stage/gp/rv";
        HTTP_REDBAG_STAGE_GAMING_DORECEIVE_POST = host + "v1/re/stage/ig/r";
        HTTP_REDBAG_STAGE_GAMING_DORECEIVE_VIDEO_POST = host + "v1/re/stage/ig/rv";
        HTTP_SHARED_REDBAG_GET = host + "v1/share/text";
        HTTP_SHARED_REDBAG_POST = host + "v1/re/share/r";

        HTTP_AD_FS = host + "v1/ad/fs";
        HTTP_AD_GE = host + "v1/ad/ge";
        HTTP_AD_NATIVE = host + "v1/ad/native";
    }

    /// <summary>
    /// This URL comes from Constants and not from the fields that initMode rewrites, so it does not
    /// follow the test/product switch.
    /// </summary>
    public static UnityWebRequest getGameDataRequest() {
        String url = Constants.HTTP_GAMEDATA;
        // Puts the stored version code in place of the ${pkg_ver} placeholder: with version 12,
        // ".../${pkg_ver}/..." becomes ".../12/...".
        url = url.Replace("${pkg_ver}", Prefmanager.get().getVersionCode() + "");
        LogUtils.Log("Request game data Url:" + url);
        // Null data skips FillDictionary, so this URL gets no common fields, no sign and no query
        // string.
        return buildGetWebRequest(url, null);
    }

    /// <summary>
    /// Hashes the UTF-8 bytes and writes each of the 16 digest bytes as two lowercase hex digits,
    /// 32 characters in all. For example, byte 0x0A becomes "a" from Convert.ToString and "0a"
    /// after PadLeft(2).
    /// </summary>
    private static string MD5(string message) {
        System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
        byte[] fromData = System.Text.Encoding.UTF8.GetBytes(message);
        byte[] targetData = md5.ComputeHash(fromData, 0, fromData.Length);
        md5.Clear();

        string resStr = "";
        for (int i = 0; i < targetData.Length; i++) {
            resStr += System.Convert.ToString(targetData[i], 16).PadLeft(2, '0');
        }
        resStr = resStr.PadLeft(32, '0');

        return resStr;
    }

    //广告统计相关-------------------------------------------------------------------
    public static UnityWebRequest doRecordFS(String deviceId, String clientRequestId, bool displayState) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("clientRequestId", clientRequestId);
        // A bool concatenated with "" gives "True" or "False", and that exact text is sent and
        // hashed.
        data.Add("displayState", displayState + "");
        // The "0" is only a placeholder. This builder signs, so FillDictionary removes it and adds
        // the real MD5 sign.
        data.Add("sign", "0");
        return buildPostWebRequest(HTTP_AD_FS, data);
    }

    public static UnityWebRequest doRecordGE(String deviceId, String clientRequestId, bool displayState, String scene) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("clientRequestId", clientRequestId);
        data.Add("displayState", displayState + "");
        data.Add("sceneCode", scene);
        // As above, the placeholder sign is replaced during signing.
        data.Add("sign", "0");
        return buildPostWebRequest(HTTP_AD_GE, data);
    }

    public static UnityWebRequest doRecordNative(String deviceId, String clientRequestId, bool displayState, String scene) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("clientRequestId", clientRequestId);
        data.Add("displayState", displayState + "");
        data.Add("sceneCode", scene);
        data.Add("sign", "0");
        return buildPostWebRequest(HTTP_AD_NATIVE, data);
    }

    //-------------------------------------------4.2
    public static UnityWebRequest postSecretKey(String deviceId, String secretKey) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("secretData", secretKey);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        // This is the only request built with withSign false. The common fields are still added,
        // but no sign is computed and the stored secret key is not read.
        return buildPostWebRequest(false, HTTP_SECRET_KEY_POST, data);
    }

    //-------------------------------------------4.3
    public static UnityWebRequest getUserInfo(String deviceId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        // The result looks like <host>v1/user/info?deviceId=...&timestamp=...&pkg=...&sign=<32 hex
        // chars>, with the parameter order taken from the dictionary.
        return buildGetWebRequest(HTTP_USER_INFO_GET, data);
    }

    //-------------------------------------------4.4
    public static UnityWebRequest getWithdrawItems(String deviceId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        return buildGetWebRequest(HTTP_USER_WITHDRAW_ITEMS, data);
    }

    //4.5绑定身份证号
    public static UnityWebRequest postBindUserInfo(String deviceId, string idCard, string name) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("idCard", idCard);
        data.Add("name", name);
        // idCard and name go into the form as given; only the request log replaces them with ***.
        return buildPostWebRequest(HTTP_USER_BINDID_NAME, data);
    }

    //4.6绑定微信账号
    public static UnityWebRequest postBindWechat(String deviceId, string wechat) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("code", wechat);
        return buildPostWebRequest(HTTP_USER_BIND_WECHAT, data);
    }

    //4.6提现申请
    public static UnityWebRequest postWithdrawApply(String deviceId, string withdrawItemId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("itemId", withdrawItemId);
        // requestIp is sent as a fixed literal, not the device's own address.
        data.Add("requestIp", "192.168.0.1");
        return buildPostWebRequest(HTTP_USER_WITHDRAW_APPLY, data);
    }

    //-------------------------------------------4.8
    public static UnityWebRequest getDailyRedbags(String deviceId, String clientRequestId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("clientRequestId", clientRequestId);
        // This placeholder sign is replaced too, because the GET overload used here signs by
        // default.
        data.Add("sign", "0");
        return buildGetWebRequest(HTTP_REDBAG_DAILY_GET, data);
    }

    //-------------------------------------------4.9
    public static UnityWebRequest getStageRedbags(String deviceId, String clientRequestId, int stage) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("clientRequestId", clientRequestId);
        data.Add("stage", stage + "");
        // The stage number is sent as its decimal text, e.g. 3 becomes "3".
        data.Add("sign", "0");
        return buildGetWebRequest(HTTP_REDBAG_STAGE_GET, data);
    }

    //-------------------------------------------4.11
    public static UnityWebRequest getSharedRedbags(String deviceId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("sign", "0");
        return buildGetWebRequest(HTTP_SHARED_REDBAG_GET, data);
    }

    //-------------------------------------------4.12
    public static UnityWebRequest postReceiveDailyRedbag(String deviceId, String redbagId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("reId", redbagId);
        // Passing true explicitly gives the same signing as the two-argument overload.
        return buildPostWebRequest(true, HTTP_REDBAG_DAILY_DORECEIVE_POST, data);
    }

    //-------------------------------------------4.14
    public static UnityWebRequest postReceivGamepassRedbag(String deviceId, String redbagId, bool displayState) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("reId", redbagId);
        data.Add("displayState", displayState + "");
        return buildPostWebRequest(true, HTTP_REDBAG_STAGE_GAMEPASS_DORECEIVE_VIDEO_POST, data);
    }

    //-------------------------------------------4.15
    public static UnityWebRequest postReceivGamingRedbag(String deviceId, String redbagId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("reId", redbagId);
        // This method uses the two-argument overload, which signs just as the explicit true in the
        // neighbouring methods does.
        return buildPostWebRequest(HTTP_REDBAG_STAGE_GAMING_DORECEIVE_POST, data);
    }

    //-------------------------------------------4.16
    public static UnityWebRequest postReceivShareRedbag(String deviceId, String redbagId) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("reId", redbagId);
        return buildPostWebRequest(true, HTTP_SHARED_REDBAG_POST, data);
    }

    //-------------------------------------------4.17
    public static UnityWebRequest postReceivGamingRedbagWithVideo(String deviceId, String redbagId, bool displayState) {
        Dictionary<string, string> data = new Dictionary<string, string>();
        data.Add("deviceId", deviceId);
        data.Add("timestamp", Timestamp.GetTimeStamp() + "");
        data.Add("reId", redbagId);
        data.Add("displayState", displayState + "");
        return buildPostWebRequest(true, HTTP_REDBAG_STAGE_GAMING_DORECEIVE_VIDEO_POST, data);
    }

    /// <summary>
    /// Changes the caller's dictionary in place. Dictionary.Add throws on an existing key, so a
    /// request method must not set pkg, verCode, reSendStrategy, country or language itself, and
    /// the same dictionary cannot be filled twice.
    /// </summary>
    private static void FillDictionary(bool withSign, Dictionary<string, string> keyValues) {
        LogUtils.Log("FillDictionary");
        keyValues.Add("pkg", Constants.PKG_NAME);
        keyValues.Add("verCode", Prefmanager.get().getVersionCode() + "");
        // The channel value is sent under the key reSendStrategy.
        keyValues.Add("reSendStrategy", Prefmanager.get().getChannel());
        keyValues.Add("country", Prefmanager.get().getCountry());
        keyValues.Add("language", Prefmanager.get().getLanguage());

        // The sign is MD5(sec + every value in key order + sec). For example, if the data were
        // only {b:"2", a:"1"} and sec were "k", the keys sort to a, b and the hashed text is
        // "k12k".
        if (withSign) {
            // An earlier sign, such as the "0" placeholder, is dropped so that it neither enters
            // the hash nor collides with the Add at the end.
            if (keyValues.ContainsKey("sign")) {
                keyValues.Remove("sign");//首先skip sign
            }
            string sec = Prefmanager.get().getSecretKey();//加密算法有点问题，sec==null的情况下设置为空字符串
            List<string> secList = new List<string>();
            foreach (string key in keyValues.Keys) {
                LogUtils.Log("FillDictionary:Findkey:" + key);
                secList.Add(key);
            }

            // Ordinal order compares UTF-16 code units, so uppercase sorts before lowercase and
            // the result does not depend on device culture. The server must order the keys the
            // same way for the signs to match.
            secList.Sort(string.CompareOrdinal);//按照key进行排序
            string keyString = "";
            // A null secret counts as empty at the front. Concatenating null at the end also adds
            // nothing, so both ends of the string agree.
            string valueString = sec ?? "";
            foreach (string indexKey in secList) {
                LogUtils.Log("FillDictionary:Findkey2:" + indexKey);
                keyString = keyString + indexKey + ",";
                valueString = valueString + keyValues[indexKey];
            }
            valueString = valueString + sec;
            string md5Str = MD5(valueString);
            LogUtils.Log("FillDictionary KeyString:," + keyString + ",MD5:" + md5Str);
            // The sign is added after the key list was copied, so it never takes part in its own
            // hash.
            keyValues.Add("sign", md5Str);
        }
    }

    /// <summary>
    /// Every GET that carries data goes through this overload, so all of them are signed.
    /// </summary>
    private static UnityWebRequest buildGetWebRequest(String url, Dictionary<string, string> data) {
        return buildGetWebRequest(true, url, data);
    }

    /// <summary>
    /// Builds the query string by hand. "?" is added once, unless the URL already ends with it, and
    /// "&amp;" goes before each pair except the first. For example, ".../v1/re/stage" with
    /// deviceId=d and stage=3 becomes ".../v1/re/stage?deviceId=d&amp;stage=3&amp;...".
    /// </summary>
    private static UnityWebRequest buildGetWebRequest(bool withSign, String url, Dictionary<string, string> data) {
        if (data != null) {
            FillDictionary(withSign, data);
        }

        if (data != null) {
            if (url.EndsWith("?") == false) {
                url = url + "?";
            }
            foreach (string key in data.Keys) {
                if (url.EndsWith("?") == false) {
                    url = url + "&";
                }
                url = url + key + "=" + data[key];
            }
        }
        // Logs the complete URL, including every parameter and the sign.
        Player.getPlayer().logI("XiaoXiaoLe.Http", "buildGetWebRequest URL:" + url);
        return UnityWebRequest.Get(url);
    }

    /// <summary>
    /// The default POST overload, which signs.
    /// </summary>
    private static UnityWebRequest buildPostWebRequest(string url, Dictionary<string, string> data) {
        return buildPostWebRequest(true, url, data);
    }

    /// <summary>
    /// FillDictionary runs first, so the common fields and the sign become part of the form. Each
    /// dictionary entry becomes one form field.
    /// </summary>
    private static UnityWebRequest buildPostWebRequest(bool withSign, string url, Dictionary<string, string> data) {
        FillDictionary(withSign, data);

        WWWForm form = new WWWForm();
        string datastr = "";
        if (data != null) {
            foreach (string key in data.Keys) {
                // The log text shows *** for secretData, idCard and name, while the form keeps the
                // real values.
                datastr = datastr + "[key:" + key + ",value:" + (key == "secretData" || key == "idCard" || key == "name" ? "***" : data[key]) + "]";
                form.AddField(key, data[key]);
            }
        }
        Player.getPlayer().logI("XiaoXiaoLe.Http", "Post url:" + url + ",data:" + datastr);
        // UnityWebRequest.Post with a WWWForm sends the fields as a form-encoded body.
        return UnityWebRequest.Post(url, form);
    }

    /**http请求结果统一处理打印函数*/
    public static void printHttpRequestInfo(UnityWebRequest unityWebRequest) {
        // Only logs. On an HTTP or network error the body is not read, and the log shows the URL
        // but not the error text.
        string url = unityWebRequest.url;
        if (unityWebRequest.isHttpError || unityWebRequest.isNetworkError) {
            Player.getPlayer().logE("XiaoXiaoLe.Http", "Response Error. URL:" + url + "Error!!!!");
            return;
        }
        string content = unityWebRequest.downloadHandler.text;
        Player.getPlayer().logI("XiaoXiaoLe.Http", "Response Sucess.URL:" + url + ",Success.Response:" + content);

    }

    /**http公用部分错误码统一处理*/
    public static void checkNetworkError(int errorCode) {
        // Only -1 triggers the network-error toast; any other code is ignored here.
        if (errorCode == -1) {
            //提示network error
            Player.getPlayer().showNetworkErrorToast();
        }
    }


}
