/*
 * Sends single backend calls by hand and logs what comes back. Each public method is a coroutine,
 * run for example with StartCoroutine, because its yield suspends it between sending and
 * completion. Each one gets a prepared request from HttpUtils using one fixed device id, logs the
 * current time, waits for SendWebRequest to finish, then logs either the error or the raw body.
 * Some methods also parse the body with the matching response type and log selected fields. The
 * methods share only the device id and do not depend on one another's order.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

public class HttpTestUtils {
    /// <summary>
    /// Every test sends this same device id, so all calls are made for one device.
    /// </summary>
    private static string androidId = "android_0123456789";

    public static IEnumerator testUserInfo() {
        UnityWebRequest www = HttpUtils.getUserInfo(androidId);
        // This time is read after getUserInfo has already stamped its own timestamp, so the logged
        // value can be slightly later than the one sent.
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        // Suspends the coroutine until the request completes, so the checks below see its final
        // state.
        yield return www.SendWebRequest();
        // Either flag means the body is not used: connection failures and responses with status
        // 400 or higher both take this branch.
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            // Show results as text
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
            String res = www.downloadHandler.text;
            // Only the data member of the parsed response is kept, and its code and message are
            // not checked here.
            User user = UserInfoResponse.parse(res).data;
            LogUtils.Log("user.point" + user.point);
            LogUtils.Log("user.regTimestamp" + user.regTimestamp);
        }
    }

    //提现物品列表
    public static IEnumerator testWithdrawItems() {
        UnityWebRequest www = HttpUtils.getWithdrawItems(androidId);
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            // Show results as text
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
            String res = www.downloadHandler.text;
            WithdrawItemModelsResponse itemResponse = WithdrawItemModelsResponse.parse(res);
            // Logs how many entries the cwItems list of the parsed data holds.
            LogUtils.Log("user.withdrawItemsCount" + itemResponse.data.cwItems.Count);
        }
    }

    //领取红包列表
    public static IEnumerator testRedbags() {
        // A fresh Guid on each call gives every listing request its own clientRequestId.
        UnityWebRequest www = HttpUtils.getDailyRedbags(androidId, Guid.NewGuid().ToString());
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            // Show results as text
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
            String res = www.downloadHandler.text;

            RedbagListResponse response = RedbagListResponse.parse(res);
            // Here data is itself the list, so Count is the number of entries returned.
            LogUtils.Log("user.withdrawItemsCount" + response.data.Count);
        }
    }

    //领取红包
    public static IEnumerator testGetDailyRedbag() {
        // Claims one fixed entry by id and logs only the raw reply, without parsing it.
        UnityWebRequest www = HttpUtils.postReceiveDailyRedbag(androidId, "1262676209716858881");
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
        }
    }

    //4.6提现申请
    public static IEnumerator testDoApplyWithdrawItem() {
        // Applies to withdraw one fixed item id and logs the raw reply, without parsing it.
        UnityWebRequest www = HttpUtils.postWithdrawApply(androidId, "1257879078083473411");
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
        }
    }

    //4.3绑定身份证号
    public static IEnumerator testBindIdAndName() {
        // The request builder masks idCard and name in its own log, so this method's logs show
        // only the response.
        UnityWebRequest www = HttpUtils.postBindUserInfo(androidId, "110101199001011234", "测试用户");
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            // The body is parsed before the raw text is logged, and then code, message and data
            // are each logged on their own line.
            EmptyDataResponse response = EmptyDataResponse.parse(www.downloadHandler.text);
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
            LogUtils.Log("Code:" + response.code);
            LogUtils.Log("Message:" + response.message);
            LogUtils.Log("data:" + response.data);
        }
    }

    //4.4绑定微信账号
    public static IEnumerator testBindWechat() {
        // Sends a fixed test code for binding, and handles the reply the same way
        // testBindIdAndName does.
        UnityWebRequest www = HttpUtils.postBindWechat(androidId, "wechatTestCode");
        LogUtils.Log("timestamp:" + Timestamp.GetTimeStamp());

        yield return www.SendWebRequest();
        if (www.isNetworkError || www.isHttpError) {
            LogUtils.Log("HttpTestUtils:isNetworkError " + www.error);
        } else {
            EmptyDataResponse response = EmptyDataResponse.parse(www.downloadHandler.text);
            LogUtils.Log("HttpTestUtils:" + www.downloadHandler.text);
            LogUtils.Log("Code:" + response.code);
            LogUtils.Log("Message:" + response.message);
            LogUtils.Log("data:" + response.data);
        }
    }
}
