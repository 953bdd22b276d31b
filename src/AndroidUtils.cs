/*
 * Bridges Unity C# code to methods on the running Android activity. Every method looks up
 * UnityPlayer.currentActivity through JNI and invokes a Java method on it, mostly of the same
 * name, passing strings, a JSON string or an AndroidJavaProxy callback object, or reading back a
 * string or int. The toast, event, browser and exit helpers skip the call when the activity is
 * null; the rest call it directly. No state is kept between calls, so each call repeats the
 * lookup.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 安卓相关工具类
/// </summary>
public class AndroidUtils
{

    /// <summary>
    /// 调用Android显示长Toast
    /// </summary>
    /// <param name="message"></param>
    public static void showLongToast(string message)
    {
        // The using declarations release the JNI references to the class and activity when the
        // method returns; the event, browser and exit helpers below create the same references
        // without using.
        using var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            // currentActivity is a static field of UnityPlayer holding the activity Unity runs in;
            // the activity class must declare a showLongToast method taking one String for this
            // call to resolve.
            using var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                unityContext.Call("showLongToast", message);
            }
        }
    }

    /// <summary>
    /// 调用Android显示短Toast
    /// </summary>
    /// <param name="message"></param>
    public static void showShortToast(string message)
    {
        using var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            using var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                unityContext.Call("showShortToast", message);
            }
        }
    }

    /// <summary>
    /// Hands the event id string unchanged to the activity's sendEvent method.
    /// </summary>
    public static void sendEvent(string eventId)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                unityContext.Call("sendEvent", eventId);
            }
        }
    }

    /// <summary>
    /// Sends the event id and a single string value, in that argument order, to the activity's
    /// sendEventWithValue.
    /// </summary>
    public static void sendEventWithValue(string eventId, string value)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                unityContext.Call("sendEventWithValue", eventId, value);
            }
        }
    }

    /// <summary>
    /// JNI calls cannot pass a C# Dictionary, so the pairs are flattened to one JSON object string
    /// first; for example the pairs level=3 and mode=easy become the text
    /// {"level":"3","mode":"easy"}.
    /// </summary>
    public static void sendEventWithParams(string eventId, Dictionary<string, string> data)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                string valueString = JsonMapper.ToJson(data);
                unityContext.Call("sendEventWithParams", eventId, valueString);
            }
        }
    }


    /// <summary>
    /// Passes the url string unchanged to the activity's openBrowser.
    /// </summary>
    public static void openBrowser(string url)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                unityContext.Call("openBrowser", url);
            }
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    public static void exits()
    {
        // Asks the activity to run its exits method; no C# quit call is made here.
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        if (unityClass != null)
        {
            var unityContext = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            if (unityContext != null)
            {
                unityContext.Call("exits");
            }
        }
    }

    /// <summary>
    /// Starts the activity's requestWXLogin, a different name from this method, handing it the
    /// proxy so the Java side can call back into the proxy's C# methods once login finishes.
    /// </summary>
    public static void retriveWechatInfo(AndroidJavaProxy listener)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
         unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityContext.Call("requestWXLogin", listener);
    }

    /// <summary>
    /// Passes the share text and a callback proxy to the activity's requestShare; results arrive
    /// through methods on the proxy, not through a return value.
    /// </summary>
    public static void requestShare(string content, AndroidJavaProxy listener)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
    unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityContext.Call("requestShare", content, listener);
    }

    /// <summary>
    /// 获取地区参数
    /// </summary>
    public static string getParamsCountry()
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        // Call<string> converts the Java String result to a C# string.
        return unityContext.Call<string>("getParamsCountry");
    }

    /// <summary>
    /// 获取语言参数
    /// </summary>
    public static string getParamsLanguage()
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        return unityContext.Call<string>("getParamsLanguage");
    }

    /// <summary>
    /// 获取渠道参数
    /// </summary>
    public static string getParamsChannel()
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        return unityContext.Call<string>("getParamsChannel");
    }

    /// <summary>
    /// 获取应用versionCode
    /// </summary>
    /// <returns></returns>
    public static int getVersionCode()
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        // Call<int> expects the Java method to return a primitive int, the versionCode the
        // activity reports.
        return unityContext.Call<int>("getVersionCode");
    }

    /// <summary>
    /// The four log helpers differ only in which activity method they reach, logI, logD, logW or
    /// logE, each taking a tag and a message.
    /// </summary>
    public static void logI(string tag, string message)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityContext.Call("logI", tag, message);
    }

    public static void logD(string tag, string message)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityContext.Call("logD", tag, message);
    }
    public static void logW(string tag, string message)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityContext.Call("logW", tag, message);
    }
    public static void logE(string tag, string message)
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        unityContext.Call("logE", tag, message);
    }

    /// <summary>
    /// Returns whatever string the activity's getAndroidId method produces.
    /// </summary>
    public static string getAndroidId()
    {
        var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject unityContext =
        unityClass.GetStatic<AndroidJavaObject>("currentActivity");
        return unityContext.Call<string>("getAndroidId");
    }
}
