/*
 * Dialog that displays a red packet amount and the user's current balance, requests a banner ad
 * for the given scene, and reports banner load and show as events. initWithRedbag must run before
 * Start, because Start copies the prepared strings into the texts and builds the banner loader
 * from _scene. Closing notifies the listener, plays the money sound and destroys the banner.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class RedbagInThePocketDialog : BaseDialog, OnBannerAdLoaderListener, OnNativeAdListener
{
    public Image imageClose;
    public Text txtRedbagMoney;
    public Text txtYue;



    private string money;
    private string yue;

    private OnRedbagInThePocketDialogActionListener _listener;

    private BannerAdLoader _bannerAdLoader;

    private NativeAdLoader _nativeAdLoader;

    private string _scene;


    public void initWithRedbag(RB redbag,string scene)
    {
        // Both amounts are in thousandths: a packet point of 800 becomes "0.8元", and a balance of
        // 12000 becomes "当前余额:12元".
        money = (redbag.point / 1000f) + "元";
        User info = Prefmanager.get().getUserInfo();
        yue = "当前余额:" + (info.point / 1000f) + "元";
        _scene = scene;
    }

    public void setOnRedbagTipsActionListener(OnRedbagInThePocketDialogActionListener listener)
    {
        _listener = listener;
    }

    private void initView()
    {
        txtRedbagMoney.text = money;
        txtYue.text = yue; 
    }



    private void initAndRequestBanner()
    {
        _bannerAdLoader = new BannerAdLoader(_scene);
        _bannerAdLoader.InitAdLoader();
        _bannerAdLoader.RequestBanner(this);
    }


    /// <summary>
    /// The loading event is sent once the load has been started, not from a load callback.
    /// </summary>
    private void initNativeAdLoader()
    {
        _nativeAdLoader = new NativeAdLoader(_scene);
        _nativeAdLoader.InitMixViewAd();
        _nativeAdLoader.loadAd(this);
        Player.getPlayer().sendEvent(Event.GetSuccess_NativeAd_Loading);

    }

    // Use this for initialization
    void Start()
    {
        initView();
        initAndRequestBanner();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnCloseClicked(BaseEventData baseEventData)
    {
        Player.getPlayer().playUIClick();

        if(_listener!=null)
        {
            _listener.onCloseClicked(this);
        }
        // The money sound and banner teardown run after the listener is told, whether or not a
        // listener is set.
        Player.getPlayer().playMoneyInThePocket();
        _bannerAdLoader.destroy();
    }

    public void onBannerAdLoaded(BannerAdLoader adLoader)
    {
        Player.getPlayer().sendEvent(Event.GetSuccess_NativeAd_Loading_Success);
    }

    public void onBannerAdLoadFailure(BannerAdLoader adLoader, int errorCode)
    {
      
    }

    public void onBannerAdShown(BannerAdLoader adLoader)
    {
        Player.getPlayer().sendEvent(Event.GetSuccess_NativeAd_Show);
    }

    public void onBannerAdClicked(BannerAdLoader adLoader)
    {
      
    }

    public void onAdLoaded(NativeAdLoader loader)
    {
      
    }

    public void onAdLoadFailure(NativeAdLoader loader, int errorCode)
    {
       
    }

    public void onAdShown(NativeAdLoader loader)
    {
     
    }

    public void onAdClicked(NativeAdLoader loader)
    {
       
    }
}
