/*
 * Exposes native functions compiled into the iOS app to C# code. Each extern is resolved by name
 * from the app binary through the "__Internal" library name. Each public wrapper passes its
 * arguments on unchanged and returns the native result. Nothing is cached or checked, so every
 * call goes into native code. The wrappers cover toasts, build and device values, login and share
 * requests, analytics events, logging, exiting and opening a URL.
 */
using System.Runtime.InteropServices;

public class IphoneUtils {

    /// <summary>
    /// "__Internal" binds to code statically linked into the player itself, which is how native
    /// plugins are bound on iOS, so outside an iOS build these symbols cannot be resolved.
    /// </summary>
    [DllImport("__Internal")]
    private static extern void setMakeMoneyEnable(int enableFlag);

    [DllImport("__Internal")]
    private static extern int getVersionCode();

    [DllImport("__Internal")]
    private static extern void longToast(string message);

    [DllImport("__Internal")]
    private static extern void shortToast(string message);

    /// <summary>
    /// The interop marshaller converts returned native strings into managed strings.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string getDeviceId();

    [DllImport("__Internal")]
    private static extern void requestWechatLogin();

    [DllImport("__Internal")]
    private static extern void requestWechatShare(string content);

    [DllImport("__Internal")]
    private static extern void sendEvent(string eventId);

    [DllImport("__Internal")]
    private static extern void sendEventWithLabel(string eventId, string label);

    [DllImport("__Internal")]
    private static extern void sendEventWithParams(string eventId, string param);

    [DllImport("__Internal")]
    private static extern void logI(string tag, string msg);

    [DllImport("__Internal")]
    private static extern void logD(string tag, string msg);

    [DllImport("__Internal")]
    private static extern void exitApp();

    [DllImport("__Internal")]
    private static extern void openBrowser(string url);

    /// <summary>
    /// The country, channel and language values are read fresh from native code on every call.
    /// </summary>
    [DllImport("__Internal")]
    private static extern string getParamsCountry();

    [DllImport("__Internal")]
    private static extern string getParamsChannel();

    [DllImport("__Internal")]
    private static extern string getParamsLanguage();

    [DllImport("__Internal")]
    private static extern string getMode();

    /// <summary>
    /// The wrappers only forward their arguments; for example, the int flag is passed through
    /// without any range check.
    /// </summary>
    public static void SetMakeMoneyEnable(int enableFlag) {
        setMakeMoneyEnable(enableFlag);
    }

    public static int GetVersionCode() {
        return getVersionCode();
    }

    public static void LongToast(string message) {
        longToast(message);
    }

    public static void ShortToast(string message) {
        shortToast(message);
    }

    public static string GetDeviceId() {
        return getDeviceId();
    }

    public static void RequestWechatLogin() {
        requestWechatLogin();
    }

    public static void RequestWechatShare(string content) {
        requestWechatShare(content);
    }

    public static void SendEvent(string eventId) {
        sendEvent(eventId);
    }

    public static void SendEventWithLabel(string eventId, string label) {
        sendEventWithLabel(eventId, label);
    }

    public static void SendEventWithParams(string eventId, string param) {
        sendEventWithParams(eventId, param);
    }

    public static void LogI(string tag, string msg) {
        logI(tag, msg);
    }

    public static void LogD(string tag, string msg) {
        logD(tag, msg);
    }

    public static void ExitApp() {
        exitApp();
    }

    public static void OpenBrowser(string url) {
        openBrowser(url);
    }

    public static string GetParamsCountry() {
        return getParamsCountry();
    }

    public static string GetParamsChannel() {
        return getParamsChannel();
    }

    public static string GetParamsLanguage() {
        return getParamsLanguage();
    }

    /// <summary>
    /// Unlike the other wrappers this one is internal, so only code in the same assembly can read
    /// the mode.
    /// </summary>
    internal static string GetMode() {
        return getMode();
    }
}
