using UnityEngine;

namespace TaurusXAdSdk.Api
{
    /**
     * The enums of ad network.
     */
    public enum Network
    {
        /// <summary>
        /// Values are implicit: Unknown is 0 and the default, AdColony 1, AdMob 2, and so on up to
        /// Prebid 41. Adding a member anywhere but the end renumbers every later network. Names
        /// such as _360 and _4399 carry a leading underscore because C# identifiers cannot begin
        /// with a digit.
        /// </summary>
        Unknown = 0,
        /**
     * AdColony ad network.
     */
        AdColony,

        /**
     * AdMob ad network.
     */
        AdMob,

        /**
     * Applovin ad network.
     */
        AppLovin,

        /**
     * ChartBoost ad network.
     */
        Chartboost,

        /**
     * Facebook ad network.
     */
        Facebook,

        /**
     * IronSource ad network.
     */
        IronSource,

        /**
     * Mopub ad network.
     */
        MoPub,

        /**
     * Unity ad network.
     */
        Unity,

        /**
     * Marketplace ad network.
     */
        Marketplace,

        /**
     * Fyber ad network.
     */
        Fyber,

        /**
     * InMobi ad network.
     */
        InMobi,

        /**
     * Vungle ad network.
     */
        Vungle,

        /**
     * Google Dynamic Ads network.
     */
        Dfp,

        /**
     * Cretive Ad network.
     */
        Creative,

        /**
     * DuAdPlatform Ad network.
     */
        DUAdPlatform,

        /**
     * Baidu ad network.
     */
        BaiDu,

        /**
     * Display.io ad network.
     */
        DisplayIo,

        /**
     * Toutiao ad network.
     */
        TouTiao,

        /**
     * GDT ad network.
     */
        GDT,

        /**
     * Amazon ad network.
     */
        Amazon,

        /**
     * Flurry ad network.
     */
        Flurry,

        /**
     * Tapjoy ad network.
     */
        Tapjoy,

        /**
     * 360 ad network.
     */
        _360,

        /**
     * Xiaomi ad network.
     */
        XiaoMi,

        /**
     * 4399 ad network.
     */
        _4399,

        /**
     * The OPPO Mobile.
     */
        OPPO,

        /**
     * The vivo Mobile.
     */
        vivo,

        /**
     * The Mobvista Mobile.
     */
        Mobvista,

        /**
     * The Nend Ads.
     */
        Nend,

        /**
     * The Adgeneration Ads.
     */
        Adgeneration,

        /**
     * The Maio Ads.
     */
        Maio,

        /**
     * The AliGames Ads.
     */
        AliGames,

        /**
     * The Criteo Ads.
     */
        Criteo,

        /**
     * The ZhongHui_Ads Ads.
     */
        ZhongHui_Ads,

        /**
     * The TMS Ads.
     */
        TMS,

        /**
     * The Five Ads.
     */
        Five,

        /**
     * The KuaiShou Ads.
     */
        KuaiShou,

        /**
     * The IMobile Ads.
     */
        IMobile,

        /**
     * The Pangle Ads.
     */
        Pangle,

        /**
     * The Sigmob Ads.
     */
        Sigmob,

        /**
     * The Prebid Ads.
     */
        Prebid,

    }
}
