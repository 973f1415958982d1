/*
 * Declares an ad loader: LoadAd takes a request, and two events report either a load failure or a
 * loaded custom native template ad.
 */
using System;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        // Native events
        event EventHandler<Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<Api.CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        void LoadAd(Api.AdRequest request);
    }
}
