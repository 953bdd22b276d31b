// Stand-in for the phone: the Java side of the game's activity, reached through
// AndroidJavaClass("com.unity3d.player.UnityPlayer").currentActivity. Toasts, the browser and the
// shared text print a line; analytics events and logs go to the log file in the save folder; the
// WeChat sign-in and share stand-ins answer their listener on the main thread a frame later.
using System;
using System.IO;
using UnityEngine;

public class UnityPlayerActivity
{
    /// <summary>
    /// The WeChat account the sign-in stand-in signs in as: the setting WECHAT_ACCOUNT.
    /// </summary>
    public static string wechatAccount = Environment.GetEnvironmentVariable("WECHAT_ACCOUNT") ?? "wx_player";

    public static void install()
    {
        AndroidJavaClass.statics["com.unity3d.player.UnityPlayer.currentActivity"] = AndroidJavaObject.wrap(new UnityPlayerActivity());
    }

    public void showLongToast(string message)
    {
        Console.WriteLine("toast: " + message);
    }

    public void showShortToast(string message)
    {
        Console.WriteLine("toast: " + message);
    }

    public void sendEvent(string eventId)
    {
        Engine.log("event " + eventId);
    }

    public void sendEventWithValue(string eventId, string value)
    {
        Engine.log("event " + eventId + " " + value);
    }

    public void sendEventWithParams(string eventId, string json)
    {
        Engine.log("event " + eventId + " " + json);
    }

    public void logI(string tag, string message)
    {
        Engine.log("I/" + tag + ": " + message);
    }

    public void logD(string tag, string message)
    {
        Engine.log("D/" + tag + ": " + message);
    }

    public void logW(string tag, string message)
    {
        Engine.log("W/" + tag + ": " + message);
    }

    public void logE(string tag, string message)
    {
        Engine.log("E/" + tag + ": " + message);
    }

    public void openBrowser(string url)
    {
        Console.WriteLine("browser: " + url);
    }

    public void exits()
    {
        Engine.quit();
    }

    public string getParamsCountry()
    {
        return "CN";
    }

    public string getParamsLanguage()
    {
        return "zh";
    }

    public string getParamsChannel()
    {
        return "official";
    }

    public int getVersionCode()
    {
        return 109;
    }

    /// <summary>
    /// Made once per save folder, like a phone's id per install.
    /// </summary>
    public string getAndroidId()
    {
        string file = Path.Combine(Engine.saveDir, "android_id");
        if (!File.Exists(file))
        {
            File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
        }
        return File.ReadAllText(file);
    }

    public void requestWXLogin(AndroidJavaProxy listener)
    {
        string code = wechatAccount + ":" + Guid.NewGuid().ToString("N");
        Loom.QueueOnMainThread(param => listener.Invoke("onLoginSuccess", new object[] { code }), null);
    }

    public void requestShare(string content, AndroidJavaProxy listener)
    {
        Console.WriteLine("share: " + content);
        Loom.QueueOnMainThread(param => listener.Invoke("onWechatShareSuccess", new object[0]), null);
    }
}
