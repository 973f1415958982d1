// Stand-in for the Chartboost SDK, with only what HintDlgController calls. No ad network is
// here: showing a rewarded video prints one line and completes it. Only a test's own call to
// failNextRewardedVideo makes the next one fail to load.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        private readonly string name;

        private CBLocation(string _name) { name = _name; }

        public override string ToString() { return name; }
    }

    public enum CBImpressionError
    {
        NoAdFound
    }

    public static class Chartboost
    {
        public static event Action<CBLocation, int> didCompleteRewardedVideo;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        private static bool failNext;

        public static void failNextRewardedVideo() { failNext = true; }

        public static void showRewardedVideo(CBLocation location)
        {
            if (failNext)
            {
                failNext = false;
                Console.WriteLine("rewarded video at " + location + ": no ad loaded");
                didFailToLoadRewardedVideo?.Invoke(location, CBImpressionError.NoAdFound);
                return;
            }
            Console.WriteLine("rewarded video at " + location + ": watched to the end");
            didCompleteRewardedVideo?.Invoke(location, 1);
        }
    }
}
