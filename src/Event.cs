/**
 * 
 * SPLASH_SHOW:闪屏页展示
RewardVideo_Show:激活视频展示
InterstitialAd_Show:弹窗广告展示
NativeAd_Show:信息流广告展示
PassGame_Success:游戏结束且成功，注无论用户是否领取红包
PassGame_Fail:游戏结束且失败
 */

public class Event
{
    /// <summary>
    /// Every value repeats its field name exactly, except SPLASH_SHOW, whose value is
    /// "Splash_Show". The fields are static but neither const nor readonly, so they are not
    /// compile-time constants and cannot be switch case labels. An assignment anywhere changes the
    /// name used from then on.
    /// </summary>
    public static string SPLASH_SHOW = "Splash_Show";
    public static string RewardVideo_Show = "RewardVideo_Show";
    public static string InterstitialAd_Show = "InterstitialAd_Show";
    public static string NativeAd_Show = "NativeAd_Show";
    public static string PassGame_Success = "PassGame_Success";
    public static string PassGame_Fail = "PassGame_Fail";

    public static string Global = "Global";
    public static string Amazing = "Amazing";


    /// <summary>
    /// Random_HongBao_ has four names (show, get click, close click, get success), so a tap on get
    /// and a completed get are counted apart.
    /// </summary>
    public static string Random_HongBao_Show = "Random_HongBao_Show";
    public static string Random_HongBao_Get_Click = "Random_HongBao_Get_Click";
    public static string Random_HongBao_Close_Click = "Random_HongBao_Close_Click";
    public static string Random_HongBao_Get_Success = "Random_HongBao_Get_Success";
    /// <summary>
    /// Main page and withdrawal names, including the prompts for binding WeChat or an ID and for a
    /// low balance.
    /// </summary>
    public static string MainPage_Show = "MainPage_Show";
    public static string MainPage_Withdrawal_Click = "MainPage_Withdrawal_Click";
    public static string MainPage_GameStep_Click = "MainPage_GameStep_Click";
    public static string Withdrawal_Page_Show = "Withdrawal_Page_Show";
    public static string Withdrawal_Page_Option_Click = "Withdrawal_Page_Option_Click";
    public static string Withdrawal_Page_WithdrawalNow_Click = "Withdrawal_Page_WithdrawalNow_Click";
    public static string Alert_BindWechat_Show = "Alert_BindWechat_Show";
    public static string BindWechat_Success = "BindWechat_Success";
    public static string Alert_BindID_Show = "Alert_BindID_Show";
    public static string BindID_Success = "BindID_Success";
    public static string Alert_BalanceLow_Show = "Alert_BalanceLow_Show";
    public static string Alert_BalanceLow_Game_Click = "Alert_BalanceLow_Game_Click";
    public static string Alert_Withdrawal_Success = "Alert_Withdrawal_Success";
    public static string Alert_Withdrawal_Success_OKClick = "Alert_Withdrawal_Success_OKClick";
    public static string Withdrawal_Page_BindWechat_Click = "Withdrawal_Page_BindWechat_Click";
    /// <summary>
    /// Blocked or rejected cases: forbidden user, abnormal state, wrong time, name or ID mismatch,
    /// fraud, withdraw system error.
    /// </summary>
    public static string User_Forbid = "User_Forbid";
    public static string Alert_Abnormal_Show = "Alert_Abnormal_Show";
    public static string Alert_Abnormal_Quit_Click = "Alert_Abnormal_Quit_Click";
    public static string Alert_WrongTime_Show = "Alert_WrongTime_Show";
    public static string Alert_Name_Inconsistent = "Alert_Name_Inconsistent";
    public static string Alert_NameID_Inconsistent = "Alert_NameID_Inconsistent";
    public static string Alert_Fraud_Show = "Alert_Fraud_Show";
    public static string Alert_SystemError_Show = "Alert_SystemError_Show";
    
    /// <summary>
    /// Pass-game ad names split one ad into loading, loading success, show and click, so each step
    /// is reported on its own.
    /// </summary>
    public static string Game_Success_Show="Game_Success_Show";
    public static string Game_Fail_Show="Game_Fail_Show";
    public static string Game_Fail_TryAgain_Click="Game_Fail_TryAgain_Click";
    public static string PassGame_HongBao_Show="PassGame_HongBao_Show";
    public static string PassGame_HongBao_Close_Click="PassGame_HongBao_Close_Click";
    public static string PassGame_AdInterstitial_Loading="PassGame_AdInterstitial_Loading";
    public static string PassGame_AdInterstitial_Loading_Success="PassGame_AdInterstitial_Loading_Success";
    public static string PassGame_AdInterstitial_Show="PassGame_AdInterstitial_Show";
    public static string PassGame_AdInterstitial_Click="PassGame_AdInterstitial_Click";
    public static string PassGame_HongBao_Get_Click="PassGame_HongBao_Get_Click";
    public static string PassGame_HongBao_RewardVideo_Show="PassGame_HongBao_RewardVideo_Show";
    public static string PassGame_HongBao_RewardVideo_Finish="PassGame_HongBao_RewardVideo_Finish";
    public static string PassGame_HongBao_Get_Success="PassGame_HongBao_Get_Success";
    /// <summary>
    /// The PassGameHongBao_ and InGameHongBao_ prefixes have no underscore between game and
    /// HongBao, unlike PassGame_HongBao_ and InGame_HongBao_. Since each value copies its field
    /// name, these are distinct strings and must be matched exactly.
    /// </summary>
    public static string PassGameHongBao_GetSuccess_NativeAd_Loading="PassGameHongBao_GetSuccess_NativeAd_Loading";
    public static string PassGameHongBao_GetSuccess_NativeAd_Loading_Success="PassGameHongBao_GetSuccess_NativeAd_Loading_Success";
    public static string PassGameHongBao_GetSuccess_NativeAd_Show="PassGameHongBao_GetSuccess_NativeAd_Show";
    public static string InGameHongBao_GetSuccess_NativeAd_Loading="InGameHongBao_GetSuccess_NativeAd_Loading";
    public static string InGameHongBao_GetSuccess_NativeAd_Loading_Success="InGameHongBao_GetSuccess_NativeAd_Loading_Success";
    public static string InGameHongBao_GetSuccess_NativeAd_Show="InGameHongBao_GetSuccess_NativeAd_Show";
    /// <summary>
    /// RedbagInThePocketDialog sends GetSuccess_NativeAd_Loading when it starts a native ad load.
    /// It sends the Loading_Success and Show names from its banner ad callbacks.
    /// </summary>
    public static string GetSuccess_NativeAd_Loading="GetSuccess_NativeAd_Loading";
    public static string GetSuccess_NativeAd_Loading_Success="GetSuccess_NativeAd_Loading_Success";
    public static string GetSuccess_NativeAd_Show="GetSuccess_NativeAd_Show";
    public static string Splash_Ad_Loading="Splash_Ad_Loading";
    public static string Splash_Ad_Loading_Success="Splash_Ad_Loading_Success";
    public static string Splash_Ad_Show="Splash_Ad_Show";
    public static string Splash_Ad_Click="Splash_Ad_Click";
    /// <summary>
    /// BindWechatPage_Show names the bind page itself, separate from Alert_BindWechat_Show for the
    /// prompt.
    /// </summary>
    public static string BindWechatPage_Show = "BindWechatPage_Show";
    public static string InGame_HongBao_Show = "InGame_HongBao_Show";
    public static string InGame_HongBao_SingleGet_Click = "InGame_HongBao_SingleGet_Click";
    public static string InGame_HongBao_DoubleGet_Click = "InGame_HongBao_DoubleGet_Click";
    public static string InGame_RewardVideo_Show = "InGame_RewardVideo_Show";
    public static string InGame_RewardVideo_Finish = "InGame_RewardVideo_Finish";
    public static string InGame_HongBao_Get_Success = "InGame_HongBao_Get_Success";
    public static string Share_Click = "Share_Click";
    public static string Share_Success = "Share_Success";
    public static string Share_failure = "Share_failure";
    /// <summary>
    /// Values keep the casing of the field name. So "Ingame_" here and "InGame_" above, and the
    /// lower-case "failure" in Share_failure, are different strings under the default
    /// case-sensitive comparison.
    /// </summary>
    public static string Ingame_HongBao_Get_Success_Double = "Ingame_HongBao_Get_Success_Double";
    public static string Ingame_HongBao_Get_Success_Single = "Ingame_HongBao_Get_Success_Single";
    /// <summary>
    /// Reward video loading names exist for the pass-game and in-game cases, alongside the _Show
    /// and _Finish names declared earlier.
    /// </summary>
    public static string PassGame_RewardVideo_Loading = "PassGame_RewardVideo_Loading";
    public static string PassGame_RewardVideo_Loading_Success = "PassGame_RewardVideo_Loading_Success";
    public static string InGame_RewardVideo_Loading = "InGame_RewardVideo_Loading";
    public static string InGame_RewardVideo_Loading_Success = "InGame_RewardVideo_Loading_Success";
}
