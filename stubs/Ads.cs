// Stand-in for Google Mobile Ads (Android.Gms.Ads): there is no ad network here, so a load brings a
// blank ad at once, unless the phone was told that the next load fails (Phone.FailNextAdLoad).
using Android.Content;

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public const int ErrorCodeNoFill = 3;

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdLoaded()
        {
        }

        public virtual void OnAdClosed()
        {
        }

        public virtual void OnAdFailedToLoad(int errorCode)
        {
        }
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        public void LoadAd(AdRequest request)
        {
            IsLoaded = !Phone.Current.FailNextAdLoad;
            Phone.Current.FailNextAdLoad = false;
            if (IsLoaded)
            {
                AdListener?.OnAdLoaded();
            }
            else
            {
                AdListener?.OnAdFailedToLoad(AdRequest.ErrorCodeNoFill);
            }
        }

        // A loaded interstitial is shown once; it must be loaded again to be shown again.
        public void Show()
        {
            if (IsLoaded)
            {
                IsLoaded = false;
                Phone.Current.ShownAd = this;
            }
        }

        internal void Close()
        {
            Phone.Current.ShownAd = null;
            AdListener?.OnAdClosed();
        }
    }
}
