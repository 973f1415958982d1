using UnityEngine;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The numbers are set explicitly, so reordering the members does not change their values.
    /// </summary>
    public enum AdPosition
    {
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5,
        Center = 6
    };

    /// <summary>
    /// CustomTemplate is the only native ad type defined.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Ad where assets are rendered using a GameObject prefab. The
        /// template ID is required and can be found on the AdMob website once
        /// the native ad has been created. In addition, you are required to
        /// register your app bundle identifier with the Native Express ad on
        /// your AdMob account.
        /// </summary>
        CustomTemplate
    }
}
