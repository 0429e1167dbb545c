// The stand-ins' own state, put back to a fresh start with the player (Engine.Reset).
namespace UnityEngine
{
    internal static partial class Stand
    {
        internal static void Reset()
        {
            ResetSocial();
            ES2.Forget();
            Advertisements.Advertisement.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.Clear();
            Purchasing.UnityPurchasing.bPayNext = false;
            Analytics.Analytics.events.Clear();
            VoxelBusters.NativePlugins.NPBinding.Sharing = new VoxelBusters.NativePlugins.Sharing();
        }
    }
}
