// Stand-in for the TaurusX ad SDK: a plain ad network. LoadAd answers a moment later from another
// thread; Show prints an "ad:" line and raises the shown, video, reward and closed events.
using System;
using System.Threading.Tasks;
using LitJson;

namespace TaurusXAdSdk.Api
{
    public static class TaurusXAds
    {
        /// <summary>
        /// Only a test sets these: loads fail, or videos close before the reward.
        /// </summary>
        public static bool testFailLoads;
        public static bool testCloseBeforeReward;

        public static void SetGdprConsent(bool consent)
        {
        }

        public static void SetLogEnable(bool enable)
        {
        }

        public static void SetSegment(Segment value)
        {
        }

        public static void Init(string value)
        {
        }
    }

    public class Segment
    {
        public void SetChannel(string value)
        {
        }
    }

    public enum BannerAdPosition
    {
        Top,
        Bottom,
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdError
    {
        private int _code;
        private string _message;

        public AdError(int code, string message)
        {
            _code = code;
            _message = message;
        }

        public int GetCode()
        {
            return _code;
        }

        public override string ToString()
        {
            return _code + " " + _message;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdError AdError { get; set; }
    }

    public class RewardItem
    {
        /// <summary>
        /// The reward is fixed at one "coin" in this stub; the SDK reports the reward set for the
        /// ad unit.
        /// </summary>
        public string GetRewardType()
        {
            return "coin";
        }

        public int GetAmount()
        {
            return 1;
        }
    }

    public class RewardedEventArgs : EventArgs
    {
        public RewardItem RewardItem { get; set; }
    }

    public class ILineItem
    {
        public Network GetNetwork()
        {
            return Network.Marketplace;
        }
    }

    public class TrackerAdUnitInfo
    {
    }

    public class TrackerInfo
    {
    }

    public class JSONNode
    {
        public JsonData data;

        public static JSONNode Parse(string aJSON)
        {
            return new JSONNode { data = JsonMapper.ToObject(aJSON) };
        }
    }

    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdShown;
        public event EventHandler<EventArgs> OnAdClicked;
        public event EventHandler<EventArgs> OnAdClosed;

        protected string _adUnitId;
        private volatile bool _ready;
        protected volatile bool _destroyed;

        public Ad(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void LoadAd()
        {
            Task.Run(async () =>
            {
                await Task.Delay(50);
                if (TaurusXAds.testFailLoads)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { AdError = new AdError(3, "no fill") });
                    return;
                }
                _ready = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
                onLoaded();
            });
        }

        protected virtual void onLoaded()
        {
        }

        public bool IsReady()
        {
            return _ready && !_destroyed;
        }

        public ILineItem GetReadyLineItem()
        {
            return IsReady() ? new ILineItem() : null;
        }

        public void Show()
        {
            _ready = false;
            Console.WriteLine("ad: " + GetType().Name + " " + _adUnitId);
            Task.Run(async () =>
            {
                OnAdShown?.Invoke(this, EventArgs.Empty);
                await Task.Delay(100);
                onPlayed();
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }

        protected void raiseShown()
        {
            OnAdShown?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void onPlayed()
        {
        }

        public void Destroy()
        {
            _destroyed = true;
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId)
        {
        }
    }

    public class RewardedVideoAd : Ad
    {
        public event EventHandler<EventArgs> OnVideoStarted;
        public event EventHandler<EventArgs> OnVideoCompleted;
        public event EventHandler<RewardedEventArgs> OnRewarded;
        public event EventHandler<EventArgs> OnRewardFailed;

        public RewardedVideoAd(string adUnitId) : base(adUnitId)
        {
        }

        protected override void onPlayed()
        {
            OnVideoStarted?.Invoke(this, EventArgs.Empty);
            if (TaurusXAds.testCloseBeforeReward)
            {
                return;
            }
            OnVideoCompleted?.Invoke(this, EventArgs.Empty);
            OnRewarded?.Invoke(this, new RewardedEventArgs { RewardItem = new RewardItem() });
        }
    }

    public class BannerAd : Ad
    {
        private BannerAdPosition _position;
        private BannerAdSize _size;

        public BannerAd(string adUnitId) : base(adUnitId)
        {
        }

        public void SetPosition(BannerAdPosition position)
        {
            _position = position;
        }

        public void SetAdSize(BannerAdSize size)
        {
            _size = size;
        }

        /// <summary>
        /// A banner shows itself once loaded.
        /// </summary>
        protected override void onLoaded()
        {
            if (!_destroyed)
            {
                Console.WriteLine("ad: banner " + _size + " at " + _position + " " + _adUnitId);
                raiseShown();
            }
        }
    }

    public class NativeAdLayout
    {
        public NativeAdLayout(string layout)
        {
        }

        public void SetInteractiveArea(InteractiveArea area)
        {
        }
    }

    public class InteractiveArea
    {
        public static InteractiveArea Builder()
        {
            return new InteractiveArea();
        }

        public InteractiveArea AddBody()
        {
            return this;
        }

        public InteractiveArea AddCallToAction()
        {
            return this;
        }

        public InteractiveArea AddCustomView()
        {
            return this;
        }

        public InteractiveArea AddTitle()
        {
            return this;
        }
    }

    public class MixViewAd : Ad
    {
        public MixViewAd(string adUnitId) : base(adUnitId)
        {
        }

        public void SetNativeAdLayout(NativeAdLayout layout)
        {
        }

        public void SetBannerAdSize(BannerAdSize size)
        {
        }

        public void SetPositionRelative(AdPosition position, int x, int y)
        {
        }
    }

    public class SplashAd : Ad
    {
        public SplashAd(string adUnitId) : base(adUnitId)
        {
        }

        public void Show(SplashOrientation orientation)
        {
            Console.WriteLine("ad: splash " + orientation + " " + _adUnitId);
        }
    }
}
