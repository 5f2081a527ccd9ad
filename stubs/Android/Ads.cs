// Stand-in for Google Mobile Ads (Android.Gms.Ads), with no network: an ad loads at once, and a shown
// interstitial prints a line and closes at once.
using System;
using Android.Content;
using Android.Views;

namespace Android.Gms.Ads
{
    public class AdRequest : Java.Lang.Object
    {
        public class Builder : Java.Lang.Object
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdListener : Java.Lang.Object
    {
        public virtual void OnAdClosed()
        {
        }
    }

    public class AdView : View
    {
        internal string AdUnitId;
        internal string State = "not loaded";

        public void LoadAd(AdRequest adRequest) => State = "loaded";

        public void Pause() => State = "paused";

        public void Resume() => State = "loaded";

        public void Destroy() => State = "destroyed";
    }

    public class InterstitialAd : Java.Lang.Object
    {
        public InterstitialAd(Context context)
        {
        }

        public string AdUnitId { get; set; }
        public AdListener AdListener { get; set; }
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Sets IsLoaded even when no AdUnitId has been set, while the real InterstitialAd throws
        /// if the unit id is not set before LoadAd.
        /// </summary>
        public void LoadAd(AdRequest adRequest) => IsLoaded = true;

        public void Show()
        {
            if (IsLoaded)
            {
                IsLoaded = false;
                Console.WriteLine("Interstitial ad " + AdUnitId + " shown, then closed");
                AdListener?.OnAdClosed();
            }
        }
    }
}
