// Stand-in for the Google Mobile Ads SDK: no ad network is here. A banner only prints which ad
// it would show and where; the event-argument types exist for src/GoogleMobileAds/Common.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int width;
        public readonly int height;

        public AdSize(int _width, int _height)
        {
            width = _width;
            height = _height;
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class BannerView
    {
        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;

        public BannerView(string _adUnitId, AdSize _size, AdPosition _position)
        {
            adUnitId = _adUnitId;
            size = _size;
            position = _position;
        }

        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("ad banner " + size.width + "x" + size.height + " at " + position + " for " + adUnitId);
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
