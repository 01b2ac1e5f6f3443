// Stand-in for the TGSDK ad SDK (not to be had here): it serves no ads. Initialising reports done,
// preloading reports loaded, and showing an ad prints one line, then reports it shown and closed.
using System;

namespace Together
{
    public static class TGSDK
    {
        internal static bool loaded;

        public static Action<string> SDKInitFinishedCallback;
        public static Action<string> InterstitialVideoLoadedCallback;
        public static Action<string> InterstitialLoadedCallback;
        public static Action<string> AwardVideoLoadedCallback;
        public static Action<string, string> AdShowSuccessCallback;
        public static Action<string, string, string> AdShowFailedCallback;
        public static Action<string, string, bool> AdCloseCallback;
        public static Action<string, string> AdClickCallback;

        public static void SetDebugModel(bool debug) { }

        public static void Initialize(string appId) => SDKInitFinishedCallback?.Invoke(appId);

        public static void PreloadAd()
        {
            loaded = true;
            InterstitialVideoLoadedCallback?.Invoke("");
            InterstitialLoadedCallback?.Invoke("");
            AwardVideoLoadedCallback?.Invoke("");
        }

        public static bool CouldShowAd(string adUnitId) => loaded;

        public static void ShowAd(string adUnitId)
        {
            Console.WriteLine("[ad] show " + adUnitId);
            AdShowSuccessCallback?.Invoke(adUnitId, "");
            AdCloseCallback?.Invoke(adUnitId, "", true);
        }
    }
}
